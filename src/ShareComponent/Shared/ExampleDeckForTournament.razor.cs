/*
 * Shows a tournament's decks five at a time, paging through a list that is held fully in memory.
 * When parameters are set, the component reuses a list carried over in persisted component state
 * if one exists; otherwise it fetches the list from the deck service. A persisting callback writes
 * the current list back under the same key, so a later render can restore it instead of fetching
 * again.
 */
using YGOVN2.Shared;
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared.Extension;
using Microsoft.JSInterop;

namespace ShareComponent.Shared
{
    public partial class ExampleDeckForTournament : IDisposable
    {
        private PersistingComponentStateSubscription persistingSubscription;
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }
        [Inject]
        private InterfaceService.Services.IDeckService _deckService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        public int TotalPage;
        public int CurrentPage;

        public bool IsLoading;

        public List<Deck> AllItem = new List<Deck>();
        public List<Deck> itemList = new List<Deck>();

        public int PageSize = 5;
        public bool IsMetaDuelist;

        [Parameter]
        public int tournamentId { get; set; }
        [Parameter]
        public string gameplay { get; set; }

        /// <summary>
        /// The key includes both parameters, so each tournament and gameplay pair keeps its own
        /// stored list.
        /// </summary>
        public string Key => $"ExampleDeckForTournament-{tournamentId}-{gameplay}";

        private Task Persist()
        {
            ApplicationState.PersistAsJson(Key, AllItem);
            return Task.CompletedTask;
        }

        protected override async Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // The previous registration is released first, so repeated parameter sets leave only
            // one Persist callback.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            if (ApplicationState.TryTakeFromJson<List<Deck>>(Key, out var restored))
            {
                AllItem = restored;
                itemList = AllItem.Take(PageSize).ToList();
                // Fewer than PageSize items, including zero, still gives one page.
                if (AllItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    // For example, 12 items / 5 = 2.4, which rounds up to 3 pages.
                    TotalPage = Convert.ToInt32(
                        Math.Ceiling(Convert.ToDecimal(AllItem.Count) /
                                     Convert.ToDecimal(PageSize)));
                }

                CurrentPage = 1;
                IsLoading = false;
            }
            else
            {
                await GetData();
            }
        }

        public async Task GoToPage(int pageNumber)
        {
            if (pageNumber != 1)
            {
                // For page 3, this skips (3 - 1) * 5 = 10 items and takes the next five. A page
                // past the end yields an empty list.
                var itemSkip = (pageNumber - 1) * PageSize;
                itemList = AllItem.Skip(itemSkip).Take(PageSize).ToList();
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
                AllItem = await _deckService.GetStatisticDeckByTournament(tournamentId);
                itemList = AllItem.Take(PageSize).ToList();
                if (AllItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    TotalPage = Convert.ToInt32(
                        Math.Ceiling(Convert.ToDecimal(AllItem.Count) /
                                     Convert.ToDecimal(PageSize)));
                }

                CurrentPage = 1;
            } catch
            {
                // On failure, the JavaScript function is called and AllItem keeps its earlier
                // value.
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            
            // Loading is cleared whether the fetch succeeded or failed.
            IsLoading = false;
        }

        public void Dispose()
        {
            // Removes the persisting callback so it no longer runs after the component is gone.
            persistingSubscription.Dispose();
        }
    }
}
