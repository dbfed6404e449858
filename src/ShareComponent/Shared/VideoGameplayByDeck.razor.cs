/*
 * Loads the gameplay videos for one deck and builds a link to that deck's video listing, reusing
 * persisted data when present. On initialization it registers Persist to save the list under a
 * deck-specific key. It then either restores the list from persisted state or fetches it through
 * GetData. The subscription is released on disposal.
 */
using ShareComponent.Shared.Skeleton;
using InterfaceService.Services;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using Microsoft.AspNetCore.Components;
using ShareLoading;
using Majorsoft.Blazor.Components.Loading;
using System.Text.Json;

namespace ShareComponent.Shared;
public partial class VideoGameplayByDeck : ComponentBase, IDisposable
{
    [Parameter] public int DeckId { get; set; }

    [Parameter] public bool IsMetaDuelist { get; set; }

    [Inject] PersistentComponentState ApplicationState { get; set; }

    [Inject] IVideoGameplayService _videoGameplayService { get; set; }

    public List<VideoGameplay> VideoList = new List<VideoGameplay>();

    /// <summary>
    /// Including DeckId keeps the saved lists of different decks apart: deck 12 uses
    /// "VideoList-12".
    /// </summary>
    public string Key => $"VideoList-{DeckId}";

    public bool IsLoadding;

    public string videoUrl;

    private PersistingComponentStateSubscription persistingSubscription;

    public bool IsDownloading;

    private Task Persist()
    {
        ApplicationState.PersistAsJson(Key, VideoList);
        return Task.CompletedTask;
    }

    protected override async Task OnInitializedAsync()
    {
        // This is registered before the restore check, so the list is written out again whether it
        // was restored or fetched.
        persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

        if (ApplicationState.TryTakeFromJson<List<VideoGameplay>>(Key, out var restoredData))
        {
            IsLoadding = false;
            VideoList = restoredData;

            return;
        }

        await GetData();
    }

    public void Navigate()
    {
        // Toggles IsDownloading. GetData sets it back to false after every load.
        if (IsDownloading)
        {
            IsDownloading = false;
        }
        else
        {
            IsDownloading = true;
        }
    }

    public async Task GetData()
    {
        IsLoadding = true;
        // Renders the loading state before the service call is awaited.
        StateHasChanged();

        VideoList = new List<VideoGameplay>();
        VideoList = await _videoGameplayService.GetVideoGameplayByDeckId(DeckId);

        if (VideoList is not null && VideoList.Any())
        {
            var archetypeName = VideoList.First()?.DeckArchetype?.Name;
            // The link is taken from the first video only. A null archetype name or slug
            // concatenates as empty, leaving for example "/gameplay/{slug}/video/".
            videoUrl = "/gameplay/" + VideoList.First()?.GameplayType?.Slug + "/video/" + (archetypeName is null ? null : NameUltilities.FixName(archetypeName));
        }

        IsLoadding = false;
        IsDownloading = false;
        StateHasChanged();
    }

    void IDisposable.Dispose()
    {
        persistingSubscription.Dispose();
    }
}
