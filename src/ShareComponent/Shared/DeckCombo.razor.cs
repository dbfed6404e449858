/*
 * Renders the combos tied to one deck: the last combo the service returns is shown as the featured
 * "Deck Combo", with a link and an embedded Combo component, and any other combos are listed below
 * it as linked cards. On each parameter set the component first tries to restore both the list and
 * the featured combo from persisted prerender state under DeckId-specific keys, and otherwise
 * calls GetData. Persist writes the same two values back under those keys, and Dispose drops the
 * persisting registration.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class DeckCombo : ComponentBase, IDisposable
    {
        /// <summary>
        /// Used as the service argument in GetData and embedded in both persistence keys, so each
        /// deck's cached state is stored separately.
        /// </summary>
        [Parameter] public int DeckId { get; set; }
        /// <summary>
        /// Holds every fetched combo except the featured one, which GetData removes from this list.
        /// </summary>
        public List<YGOVN2.Shared.Combo> ItemList = new();
        /// <summary>
        /// The featured combo; null when the service returns an empty list, and then the featured
        /// block is skipped.
        /// </summary>
        public YGOVN2.Shared.Combo Combo = new();
        private PersistingComponentStateSubscription persistingSubscription;
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        [Inject] private IComboService comboService { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // An Id of 0 also suppresses the featured block, so the initial new() instance renders
            // nothing before data arrives.
            if (Combo != null && Combo.Id != 0)
            {
                // Sequence numbers are fixed constants so the diff can match frames between
                // renders; the same ones are reused for every loop item below.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col");
                builder.OpenElement(4, "h5");
                builder.AddContent(5, "Deck Combo: ");
                builder.OpenElement(6, "a");
                builder.AddAttribute(7, "target", "_top");
                builder.AddAttribute(8, "href", "/combo/" + Combo.Id.ToString());
                builder.AddContent(9, "#");
                builder.AddContent(10, Combo.Id);
                builder.AddContent(11, " - ");
                builder.AddContent(12, Combo.Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(13, "\n            ");
                // Nests the Combo component for the featured combo's Id, passing HideLinkDeck as
                // true.
                builder.OpenComponent<Combo>(14);
                builder.AddComponentParameter(15, "ComboId", Combo.Id);
                builder.AddComponentParameter(16, "HideLinkDeck", true);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (ItemList != null && ItemList.Count != 0)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "row mt-2");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "col");
                builder.OpenElement(21, "h5");
                // Heading text depends on the IsMetaDuelist parameter.
                builder.AddContent(22, IsMetaDuelist ? "More Combo:" : "Các combo khác:");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                // Each remaining combo becomes one card whose link text reads "#Id : Name |
                // Duelist: CustomUserName".
                foreach (var item in CollectionExtension.SpanLoop(ItemList))
                {
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "row");
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "col");
                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "card");
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "card-body");
                    builder.OpenElement(31, "h6");
                    builder.OpenElement(32, "a");
                    builder.AddAttribute(33, "target", "_top");
                    builder.AddAttribute(34, "href", "/combo/" + item.Id.ToString());
                    builder.AddContent(35, "#");
                    builder.AddContent(36, item.Id);
                    builder.AddContent(37, " : ");
                    builder.AddContent(38, item.Name);
                    builder.AddContent(39, " | Duelist: ");
                    builder.AddContent(40, item.CustomUserName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
        }
        protected override async Task OnParametersSetAsync()
        {
            // Releases any earlier registration before registering again, so repeated parameter
            // sets do not stack Persist callbacks.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // Cached state is used only if both keys are present; if either is missing, both
            // values are reloaded through GetData.
            if (!ApplicationState.TryTakeFromJson<List<YGOVN2.Shared.Combo>>(ItemListKey, out var ItemListLocal) || !ApplicationState.TryTakeFromJson<YGOVN2.Shared.Combo>(ComboKey, out var ComboLocal))
                await GetData();
            else
            {
                ItemList = ItemListLocal;
                Combo = ComboLocal;
            }
        }
        public async Task GetData()
        {
            ItemList = await comboService.GetComboByDeckId(DeckId);

            // The last returned combo becomes featured; for a result [A, B, C], Combo is C and
            // ItemList ends as [A, B].
            Combo = ItemList.LastOrDefault();
            if (Combo != null)
            {
                ItemList.Remove(Combo);
            }
        }
        /// <summary>
        /// Both keys are keyed by DeckId, so the restore in OnParametersSetAsync only matches state
        /// persisted for the same deck.
        /// </summary>
        public string ItemListKey => $"DeckCombo-ItemList-{DeckId}";
        public string ComboKey => $"DeckCombo-Combo-{DeckId}";
        private Task Persist()
        {
            // Saves the list and the featured combo separately, matching the two keys read on
            // restore.
            ApplicationState.PersistAsJson(ItemListKey, ItemList);
            ApplicationState.PersistAsJson(ComboKey, Combo);

            return Task.CompletedTask;
        }
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
        /// <summary>
        /// Switches the "More Combo" heading between English and the other language.
        /// </summary>
        [Parameter] public bool IsMetaDuelist { get; set; }
    }
}
