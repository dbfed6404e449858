/*
 * Fetches a deck's bytes from the deck service by DeckId and passes them as a stream to the
 * JavaScript "DownloadFile" function, which receives the file name and content type. IsLoading
 * brackets the fetch and JavaScript call, with re-renders at each change.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Loading;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public partial class DownloadYDKButton : ComponentBase
    {
        [Inject]
        private IJSRuntime? JSRuntime { get; set; }

        [Inject]
        private IDeckService? _deckService { get; set; }

        [Parameter]
        public int DeckId { get; set; }
        [Parameter]
        public bool IsMetaDuelist { get; set; }

        public bool IsLoading = false;

        public async Task DownloadFile()
        {
            IsLoading = true;
            // Forces a render so the loading state shows before awaiting the fetch.
            StateHasChanged();
            byte[] bytes = await _deckService.DownloadYDKDeck(DeckId);

            DownloadPDF downloadPDF = new DownloadPDF();
            // With DeckId 5 this yields "Deck #5 " plus the current local time and ".ydk".
            downloadPDF.FileName = "Deck #" + DeckId + " " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ".ydk";
            downloadPDF.Data = bytes;
            downloadPDF.ContentType = "text/*";
            var stream = new MemoryStream(downloadPDF.Data);
            // Disposed when the method exits, after the awaited JavaScript call returns.
            using var streamRef = new DotNetStreamReference(stream: stream);

            await JSRuntime.InvokeVoidAsync("DownloadFile", downloadPDF.FileName, streamRef, downloadPDF.ContentType);
            IsLoading = false;
            StateHasChanged();
        }
    }
}
