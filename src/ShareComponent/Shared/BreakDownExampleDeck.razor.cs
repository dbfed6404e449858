/*
 * Fetches one example deck for an archetype and gameplay pair and saves it to persistent component
 * state, so a later render restores it instead of fetching again. The title text is English when
 * the current URI passes IsMetaDuelist and Vietnamese otherwise.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Radzen;
using Radzen.Blazor.Rendering;
using ShareComponent;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class BreakDownExampleDeck : IDisposable
    {
        [Parameter]
        public string gameplay { get; set; }
        [Parameter]
        public string archetype { get; set; }
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IDeckService _deckService { get; set; }
        public Deck ExampleDeck = new();
        public bool _isLoading;
        /// <summary>
        /// The deck-number title is shown only when the deck has an Id other than zero.
        /// </summary>
        public bool IsShowDeckIdTitle => ExampleDeck?.Id is not null && ExampleDeck?.Id != 0;
        public bool IsMetaDuelist = false;
        public string DisplayTitle =>IsMetaDuelist  ? "Sample Deck" : "Deck Mẫu";
        public string DisplayTitleWithDeckId => IsMetaDuelist  ? "Sample Deck #" + ExampleDeck?.Id : "Deck Mẫu #" + ExampleDeck?.Id;
        PersistingComponentStateSubscription persistingSubscription;
        private Task Persist()
        {
            // The key is fixed, so it does not include archetype or gameplay.
            ApplicationState.PersistAsJson("BreakDownExampleDeckView", ExampleDeck);
            return Task.CompletedTask;
        }
        /// <summary>
        /// This runs on initialization only, so changing the parameters afterward does not fetch a
        /// new deck.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            if (ApplicationState.TryTakeFromJson<Deck>("BreakDownExampleDeckView", out var restored))
            {
                ExampleDeck = restored;
                _isLoading = false;
            }
            else
            {
                await GetData();
            }
        }
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
        public async Task GetData()
        {
            _isLoading = true;
            // If gameplay or archetype is empty, ExampleDeck stays unchanged, which on first load
            // is the empty Deck from the field initializer.
            if (!string.IsNullOrEmpty(gameplay) && !string.IsNullOrEmpty(archetype))
            {
                ExampleDeck = await _deckService.GetExampleBreakDownDeck(archetype, gameplay);
            }
            _isLoading = false;
            // A re-render is requested so the page shows the loaded deck and the cleared loading
            // flag.
            StateHasChanged();
        }
    }
}
