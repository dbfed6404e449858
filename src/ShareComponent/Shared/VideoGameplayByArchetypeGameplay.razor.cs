/*
 * Lists gameplay videos for an archetype and gameplay pair. Each time parameters are set, it
 * re-registers a persisting callback. It then reuses a list saved under a key built from both
 * parameters, or fetches the list from the video service. Fetched videos are sorted newest first,
 * and the first one supplies the link stored in videoUrl.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using ShareComponent.Shared.Skeleton;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class VideoGameplayByArchetypeGameplay : ComponentBase, IDisposable
    {
        [Parameter]
        public string Archetype { get; set; }
        [Parameter]
        public string Gameplay { get; set; }
        [Parameter]
        public bool IsMetaDuelist { get; set; }
        public bool IsLoadding = false;
        public List<VideoGameplay> VideoList = new List<VideoGameplay>();
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }
        public string videoUrl;
        [Inject]
        private IVideoGameplayService _videoGameplayService { get; set; }
        private PersistingComponentStateSubscription persistingSubscription;
        private Task Persist()
        {
            // This key must match the one read in OnParametersSetAsync, or the saved list is never
            // reused.
            ApplicationState.PersistAsJson("VideoList-" + Archetype + "-" + Gameplay, VideoList);

            return Task.CompletedTask;
        }

        protected override async Task OnParametersSetAsync()
        {
            // Replaces the earlier registration, so only one persisting callback stays active when
            // parameters change.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // A restored list is used as is. It is not re-sorted, and videoUrl is not rebuilt.
            if (ApplicationState.TryTakeFromJson<List<VideoGameplay>>("VideoList-" + Archetype + "-" + Gameplay, out var videoList))
            {
                IsLoadding = false;
                VideoList = videoList;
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
            IsLoadding = true;
            VideoList = new List<VideoGameplay>();
            VideoList = await _videoGameplayService.GetVideoGameplayByArchetypeGameplay(Archetype, Gameplay);
            
            // Sorts by Created so the most recent video comes first.
            VideoList = VideoList.OrderByDescending(c => c.Created).ToList();
            // Builds the link from the first video's gameplay type slug and its archetype name
            // passed through FixName. It is set only when the list has items.
            if (VideoList != null && VideoList.Any())
                videoUrl = "/gameplay/" + VideoList.FirstOrDefault()?.GameplayType?.Slug + "/video/" + VideoList.FirstOrDefault()?.DeckArchetype?.Name?.FixName();
            IsLoadding = false;
        }
    }
}
