/*
 * Loads a user's decks from the deck service when the component initializes, orders them by
 * descending Id, and pages them in memory. GetData fills AllItem, the first page in itemList,
 * TotalPage and CurrentPage; GoToPage only re-slices AllItem, so it depends on GetData having run.
 * The title wording follows whether the current URI counts as meta-duelist.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ShareLoading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class ExampleDeckForUser
    {
        [Inject]
        IDeckService _deckService { get; set; }
        [Parameter]
        public Guid UserId { get; set; }
        [Parameter]
        public string Name { get; set; }
        [Inject]
        NavigationManager NavigationManager { get; set; }
        [Inject]
        IJSRuntime JSRuntime { get; set; }
        public string DisplayTitle
        {
            get
            {
                if (!IsMetaDuelist)
                {
                    return "Deck của " + Name;
                }
                return "Decks of " + Name;
            }
        }
        public bool IsMetaDuelist = false;
        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            await GetData();
        }
        public List<Deck> AllItem = new List<Deck>();
        public List<Deck> itemList = new List<Deck>();
        public int TotalPage = 0;
        public int CurrentPage = 0;
        public int PageSize = 5;
        public bool IsLoading = false;
        public async Task GoToPage(int pageNumber)
        {
            if (pageNumber != 1)
            {
                // Page 3 with PageSize 5 skips 10 and shows items 11 to 15; a page beyond the end
                // yields an empty list.
                var skip = ((pageNumber - 1) * PageSize);
                itemList = AllItem.Skip(skip).Take(PageSize).ToList();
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
                var decks = await _deckService.GetDeckUserProfile(UserId);
                AllItem = decks.OrderByDescending(x => x.Id).ToList();
                itemList = AllItem.Take(PageSize).ToList();
                // Fewer decks than PageSize, including none, still gives one page; otherwise the
                // count is rounded up, e.g. 12 decks make 2.4, so 3 pages.
                if (AllItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize)));
                }
                CurrentPage = 1;
            }
            catch
            {
                // On failure AllItem, itemList and the page counters keep their earlier values,
                // and only a JavaScript notice is shown.
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            // Runs whether loading succeeded or failed, so IsMobile and IsLoading are always
            // updated.
            IsMobile = !NavigationManager.BaseUri.IsNotMobile();
            IsLoading = false;
        }
        public bool IsMobile = false;
    }
}
