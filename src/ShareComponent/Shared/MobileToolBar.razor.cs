/*
 * Shows a toolbar that can prompt the user to download a newer app version. On initialization it
 * records from the current URI whether the site is in Meta Duelist mode. After the first render it
 * calls the page's JavaScript to remove the preloader and enable scroll navigation, then asks the
 * app service whether the installed version matches. On a mismatch it opens the download dialog
 * and stores the download URL. The underscore-prefixed bool and opacity fields hold the dialog's
 * settings.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Modal;

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using static YGOVN2.Shared.StringExtension;

namespace ShareComponent.Shared
{
    public partial class MobileToolBar : ComponentBase
    {
        [Inject] private IAppService _appService { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        public bool IsMetaDuelist = false;
        public string AppUpdateUrl;
        private double _overlayOpacity = 0.3;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalAnimate;
        private bool _modalCentered = true;
        private bool _modalShowClose = true;
        /// <summary>
        /// Null until assigned; GetData dereferences it and is only called here after the first
        /// render.
        /// </summary>
        private ModalDialog? _downloadAppModal;
        public async Task GetData()
        {

            if (!await _appService.IsTheSameVersion())
            {
                await _downloadAppModal.Open();
                // The URL is set after the dialog opens, so the StateHasChanged call that follows
                // GetData re-renders it into view.
                AppUpdateUrl = _appService.GetAppDownloadUrl();
            }
        }
        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            StateHasChanged();

        }
        /// <summary>
        /// Loading ban đầu
        /// </summary>
        /// <param name="firstRender"></param>
        /// <returns></returns>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await JSRuntime.InvokeVoidAsync("removePreloader");
                await JSRuntime.InvokeVoidAsync("activateScrollNav");
                await GetData();
                StateHasChanged();
            }
        }
    }
}
