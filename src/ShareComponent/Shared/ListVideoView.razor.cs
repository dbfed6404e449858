/*
 * Loads gameplay videos for the Archetype and Gameplay filter into ItemList, and registers Persist
 * so the list is saved during prerendering. On initialization it reuses a saved list if one
 * exists, or else calls GetData on the injected service. Disposal ends the persisting
 * registration.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class ListVideoView : ComponentBase, IDisposable
    {
        #region constructor
        [Inject] PersistentComponentState? ApplicationState { get; set; }
        [Inject] IVideoGameplayService? _videoGameplayService { get; set; }
        [Inject] IJSRuntime? JSRuntime { get; set; }
        #endregion
        #region Parameter
        public List<VideoGameplay> ItemList = new();
        public bool IsLoading = false;
        #endregion
        #region Parameter Funcs

        [Parameter]
        public string? Archetype { get; set; }
        [Parameter]
        public string? Gameplay { get; set; }

        /// <summary>
        /// lƯU LAI ITEAMLIST
        /// </summary>
        Task Persist()
        {
            // The key must match the one read in OnInitializedAsync, so a later render can restore
            // the list instead of calling the service again.
            ApplicationState.PersistAsJson("VideoItemList", ItemList);
            return Task.CompletedTask;
        }


        protected override async Task OnInitializedAsync()
        {
            // Registering before the restore check means the list is saved whether it was restored
            // or fetched.
            persistingSubscription =
            ApplicationState.RegisterOnPersisting(Persist);

            if (ApplicationState.TryTakeFromJson<List<VideoGameplay>>("VideoItemList", out var restored))
            {
                IsLoading = false;
                ItemList = restored;
            }
            else
                await GetData();
        }

        public async Task GetData()
        {
            IsLoading = true;
            try
            {
                // Archetype and Gameplay may be null and are passed on unchanged.
                ItemList = await _videoGameplayService.GetAllVideoGameplayByArchetypeGameplay(Archetype, Gameplay);

            }
            catch { await JSRuntime.InvokeVoidAsync("SomethingWentWrong"); }
            // On failure ItemList keeps its earlier value, and loading is still cleared.
            IsLoading = false;
        }



        #endregion
        #region Privatefunc

        private PersistingComponentStateSubscription persistingSubscription;

        void IDisposable.Dispose()
        {
            // Stops Persist from being called after the component is gone.
            persistingSubscription.Dispose();

        }
        #endregion

    }
}
