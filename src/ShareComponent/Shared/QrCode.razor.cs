/*
 * Draws a QR code for Content at Size pixels by calling the page's createQrCode JavaScript
 * function. It runs when parameters are set and again on the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace ShareComponent.Shared
{
    public partial class QrCode : ComponentBase
    {
        /// <summary>
        /// Nội dung cần hiện thị mã Qr
        /// </summary>
        [Parameter]
        public string? Content { get; set; }
        /// <summary>
        ///  Kích thước của mã Qr
        /// </summary>
        [Parameter]
        public int Size { get; set; }=256;
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Any exception here is written to the console rather than propagated, such as
                // interop that is not yet available before rendering.
                await ShowQrCode();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
           
        }
        public async Task ShowQrCode()
        {
            Console.WriteLine(Content);
            await JSRuntime.InvokeVoidAsync("createQrCode", Content, Size);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Unlike the parameter path, a failure here is not caught.
                await ShowQrCode();
            }
        }
    }
}
