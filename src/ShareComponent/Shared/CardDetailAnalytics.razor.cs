/*
 * Loads usage statistics for one card name and gameplay, and reuses a list carried over through
 * persistent component state when one exists instead of calling the statistics service again. A
 * persisting callback saves ItemList under the same key, and disposing the component ends that
 * subscription.
 */
using InterfaceService.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ShareLoading;
using YGOVN2.Shared;
using System.Net.Http;
namespace ShareComponent.Shared
{
    public partial class CardDetailAnalytics : IDisposable
    {
        [Inject] private PersistentComponentState ApplicationState { get; set; } = default!;
        [Inject] private InterfaceService.Services.IStatisticsService _statisticsService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Parameter] public string CardName { get; set; }
        [Parameter] public string Gameplay { get; set; }
        public bool IsLoading;
        public bool Show { get; set; } = false;
        public List<YGOVN2.Shared.StatisticsCard> ItemList = new List<YGOVN2.Shared.StatisticsCard>();
        public bool IsMetaDuelist;
        private PersistingComponentStateSubscription persistingSubscription;
        /// <summary>
        /// Both parameters go into the key, e.g. CardName "X" with Gameplay "tcg" gives
        /// "CardDetailsAnalytics-X-tcg", so different cards or modes don't share a stored list.
        /// </summary>
        public string Key => "CardDetailsAnalytics-" + CardName + "-" + Gameplay;

        private Task Persist()
        {
            ApplicationState.PersistAsJson(Key, ItemList);
            return Task.CompletedTask;
        }

        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // The callback is registered before the lookup, so the list is saved at persist time
            // whether it was restored or fetched.
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // A successful take returns the list saved earlier under this key and skips the
            // service call.
            if (ApplicationState.TryTakeFromJson<List<YGOVN2.Shared.StatisticsCard>>(Key, out var restored))
            {
                ItemList = restored;
                IsLoading = false;
            }
            else
            {
                // Get current data from service
                await GetData();
            }
            StateHasChanged();
        }

        public async Task GetData()
        {
            // IsLoading stays true while the service call is awaited.
            IsLoading = true;

            this.ItemList = await _statisticsService.GetStatisticsCardDetail(CardName, Gameplay);

            IsLoading = false;
        }

        void IDisposable.Dispose()
        {
            // Disposing the subscription stops Persist from being called for this instance.
            persistingSubscription.Dispose();
        }
    }
}
