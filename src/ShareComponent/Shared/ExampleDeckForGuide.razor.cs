/*
 * Fetches the decks for one guide and gameplay from the deck service after the first render, then
 * pages them in memory. GetData sorts them newest first by Id into AllItem, fills itemList with
 * the first page and sets TotalPage. GoToPage re-slices AllItem without calling the service again.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ShareComponent.Shared.Skeleton;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class ExampleDeckForGuide 
    {
        [Parameter]
        public int guideId { get; set; }
        [Parameter]
        public string gameplay { get; set; }

        [Inject] private IDeckService _deckService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        public List<Deck> AllItem = new List<Deck>();
        public List<Deck> itemList = new List<Deck>();
        /// <summary>
        /// Both GetData and GoToPage slice with this size.
        /// </summary>
        public int PageSize = 5;
        public int TotalPage;
        public int CurrentPage;
        public bool IsLoading = false;
        public bool IsMetaDuelist = false;

        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading only on the first render stops later re-renders from fetching again.
            if (firstRender == true)
            {
                await GetData();
            }
        }

        public async Task GoToPage(int pageNumber)
        {
            if (pageNumber != 1)
            {
                // Page 3 skips 10 decks and shows decks 11 to 15.
                var skipCount = (pageNumber - 1) * PageSize;
                itemList = AllItem.Skip(skipCount).Take(PageSize).ToList();
                CurrentPage = pageNumber;
            }
            else
            {
                itemList = AllItem.Take(PageSize).ToList();
                CurrentPage = 1;
            }
        }

        public async Task GetData()
        {
            IsLoading = true;
            try
            {
                var TotalList = await _deckService.GetDeckByGuide(guideId, gameplay);
                AllItem = TotalList.OrderByDescending(c => c.Id).ToList();
                itemList = AllItem.Take(PageSize).ToList();
                // Fewer decks than one page, including none, still count as one page.
                if (AllItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    // 12 decks give 12/5 = 2.4, which rounds up to 3 pages.
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize)));
                }
                CurrentPage = 1;
            }
            catch { await JSRuntime.InvokeVoidAsync("SomethingWentWrong"); }
            // The catch swallows errors, so loading ends after both success and failure.
            IsLoading = false;
            // The fetch runs after rendering, so the view must be told to refresh.
            StateHasChanged();
        }
    }
}
