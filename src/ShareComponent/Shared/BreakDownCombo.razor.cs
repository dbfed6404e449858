/*
 * Loads the combos for one archetype and gameplay pair and shows the last one returned as the
 * featured Combo, with the rest kept in ItemList. Both values are saved to persistent component
 * state, so a later render can restore them and skip calling the service again.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{

    public partial class BreakDownCombo : IDisposable
    {
        [Parameter]
        public string archetype { get; set; }
        [Parameter]
        public string gameplay { get; set; }
        [Inject] PersistentComponentState ApplicationState { get; set; }
        [Inject] IComboService comboService { get; set; }
        public List<YGOVN2.Shared.Combo> ItemList = new();
        public YGOVN2.Shared.Combo Combo = new();
        PersistingComponentStateSubscription persistingSubscription;
        /// <summary>
        /// The key includes archetype and gameplay, so each parameter pair restores only its own
        /// saved list.
        /// </summary>
        public string ItemListKey => "BreakDownCombo-ItemList-" + archetype + "-" + gameplay;
        public string ComboKey => "BreakDownCombo-Combo-" + archetype + "-" + gameplay;
        [Parameter]
        public bool IsMetaDuelist { get; set; } = false;

        protected override async Task OnParametersSetAsync()
        {
            // Disposing before registering again keeps a single persisting callback when
            // parameters are set more than once.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // Both keys must be present; if either is missing, the list and the featured combo are
            // fetched again together.
            if (!ApplicationState.TryTakeFromJson(ItemListKey, out List<YGOVN2.Shared.Combo> _itemList)
                || !ApplicationState.TryTakeFromJson(ComboKey, out YGOVN2.Shared.Combo _combo))
            {
                await GetData();
            }
            else
            {
                ItemList = _itemList;
                Combo = _combo;
            }
        }

        private Task Persist()
        {
            ApplicationState.PersistAsJson(ItemListKey, ItemList);
            ApplicationState.PersistAsJson(ComboKey, Combo);
            return Task.CompletedTask;
        }
        public async Task GetData()
        {
            ItemList = await comboService.GetComboByArchetypeGameplay(archetype, gameplay);
            // Example: if the service returns [A, B, C], Combo becomes C and ItemList becomes [A,
            // B]; if it returns an empty list, Combo is null and ItemList stays empty.
            Combo = ItemList.LastOrDefault();
            if (Combo != null)
            {
                ItemList.Remove(Combo);
            }
        }
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
