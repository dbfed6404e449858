/*
 * Loads every deck for one archetype and gameplay from the deck service, orders them by descending
 * id, and pages them in memory. OnInitializedAsync first sets the language flag from the current
 * URI and then calls GetData. GetData fills AllItem, puts the first page into itemList and sets
 * the page counters. GoToPage later re-slices AllItem into itemList without calling the service
 * again. DisplayTitle chooses Vietnamese or English wording from the same flag.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using static System.Net.Mime.MediaTypeNames;

namespace ShareComponent.Shared
{
    public partial class ExampleDeckForArchetypeGameplay : ComponentBase
    {
        [Inject]
        private IDeckService _deckService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Parameter]
        public string archetype { get; set; }
        [Parameter]
        public string gameplay { get; set; }
        /// <summary>
        /// AllItem holds the full sorted result, and itemList holds only the slice currently shown.
        /// </summary>
        public List<Deck> AllItem = new List<Deck>();
        public List<Deck> itemList = new List<Deck>();
        public bool IsMetaDuelist = false;
        public int PageSize = 5;
        public int TotalPage = 0;
        public int CurrentPage = 0;
        public bool IsLoading = false;
        public bool IsMobile = false;

        public string DisplayTitle
        {
            get
            {
                if (IsMetaDuelist == false)
                {
                    // Hyphens in gameplay become spaces, and a null gameplay adds nothing to the
                    // concatenated title.
                    return "Deck của " + NameUltilities.RevertFixName(archetype).ToUpper() + " trong " + gameplay?.Replace("-", " ").ToUpper();
                }
                else
                {
                    return NameUltilities.RevertFixName(archetype).ToUpper() + " Decks in " + gameplay?.Replace("-", " ").ToUpper();
                }
            }
        }

        protected async override Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            await GetData();
        }

        public async Task GoToPage(int pageNumber)
        {
            if (pageNumber != 1)
            {
                // For example, page 3 with PageSize 5 skips 10 decks and takes decks 11 to 15. A
                // page past the end gives an empty list.
                int NumberToSkip = (pageNumber - 1) * PageSize;
                itemList = AllItem
                .Skip(NumberToSkip)
                .Take(PageSize).ToList();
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
                List<Deck> decks = await _deckService.GetDeckByArchetype(archetype, gameplay);
                // When the service returns null, the lists and page counters keep their earlier
                // values, which are empty and zero on first load.
                if (decks != null)
                {
                    AllItem = decks.OrderByDescending(c => c.Id).ToList();
                    itemList = AllItem.Take(PageSize).ToList();

                    //Paging
                    if (AllItem.Count < PageSize)
                    {
                        TotalPage = 1;
                    }
                    else
                    {
                        // For example, 12 decks give 12 / 5 = 2.4, which rounds up to 3 pages.
                        TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllItem.Count) / (Convert.ToDecimal(PageSize))));
                    }
                    CurrentPage = 1;
                }
            }
            catch
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            // IsMobile is the negation of IsNotMobile applied to the base URI.
            IsMobile = NavigationManager.BaseUri.IsNotMobile() == false;
            IsLoading = false;
        }
    }
}
