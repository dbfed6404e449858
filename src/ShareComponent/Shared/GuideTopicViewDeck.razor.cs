/*
 * Renders the guides linked to one deck, restoring them from persisted component state when
 * possible and fetching them by DeckId otherwise. The restore-or-fetch flow matches the archetype
 * view, but there is no collapsing: GuideList is both what is rendered and what Persist saves.
 * Clicking a guide link calls Navigate, which flips IsDownloading. While that flag is set, a
 * Preloader is drawn after the list. GetData clears the flag when fresh data arrives.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ShareComponent.Shared.Skeleton;
using ShareLoading;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class GuideTopicViewDeck : ComponentBase, IDisposable
    {
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }

        [Inject] private IGuideService _guideService { get; set; } = default!;

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Parameter]
        public int DeckId { get; set; }

        public bool IsLoadding = false;

        public List<GuideTopic> GuideList = new List<GuideTopic>();

        public bool IsSelroRel;

        public string DisplayTitle => IsSelroRel ? "Guides" : "Hướng Dẫn Chơi";

        /// <summary>
        /// One persisted entry per deck, e.g. DeckId 5 gives "GuideListDeck-5".
        /// </summary>
        public string Key => $"GuideListDeck-{DeckId}";

        PersistingComponentStateSubscription persistingSubscription;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // There is no early return here, unlike the archetype view, so the Preloader check at
            // the end runs whether the skeleton, the list or nothing was drawn.
            if (IsLoadding)
            {
                builder.OpenComponent<GuideTopicViewSkeleton>(0);
                builder.CloseComponent();
            }
            else if (GuideList != null && GuideList.Count != 0)
            {
                builder.OpenElement(1, "h2");
                builder.AddAttribute(2, "class", "mb-3");
                builder.AddContent(3, DisplayTitle);
                builder.CloseElement();

                foreach (var guide in CollectionExtension.SpanLoop(GuideList))
                {
                    var now = DateTime.UtcNow;

                    builder.OpenElement(4, "div");
                    builder.AddAttribute(5, "class", "row mb-4");
                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "col-md");
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "card");
                    builder.AddAttribute(10, "style", "border:none");

                    var timePass = DateTimeExtension.GetTimePass(now, guide.Updated, IsSelroRel);

                    builder.OpenElement(11, "a");
                    // Each link uses the guide's own GameplayType slug, so guides from different
                    // gameplays link under their own path.
                    builder.AddAttribute(12, "href", $"/gameplay/{guide.GameplayType.Slug}/guide/{guide.Id}/{guide.Slug}");
                    // No default action is prevented, so the click still follows the href while
                    // Navigate flips IsDownloading and the re-render shows the Preloader.
                    builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
                    builder.OpenElement(14, "div");
                    builder.AddAttribute(15, "class", "card-img-caption zoom shining-img");

                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "card-text-note-guide");
                    builder.AddAttribute(18, "style", " color: white; background-color: #0b09089e;margin-top:unset;bottom:0");
                    builder.OpenElement(19, "h5");
                    builder.AddAttribute(20, "class", "text-white card-text-note-guide-title");
                    builder.AddContent(21, guide.Name);
                    builder.CloseElement();
                    builder.AddMarkupContent(22, "\n                                ");
                    builder.OpenElement(23, "p");
                    builder.AddAttribute(24, "class", "mb-0");
                    builder.AddContent(25, IsSelroRel ? "Last updated on" : "Cập nhật lần cuối vào");
                    builder.AddContent(26, " ");
                    builder.AddContent(27, timePass);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent(28, "\n                            ");
                    builder.OpenElement(29, "img");
                    builder.AddAttribute(30, "class", "card-img-top");
                    builder.AddAttribute(31, "style", "border-radius: 8px;");
                    builder.AddAttribute(32, "src", ImageExtension.GetCDNLink(guide.Image));
                    builder.AddAttribute(33, "alt", guide.Name);
                    builder.AddAttribute(34, "loading", "lazy");
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(35, "\n                <hr class=\"d-sm-none\">");
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // The Preloader uses sequence 36, after every number used by the cards.
            if (IsDownloading)
            {
                builder.OpenComponent<Preloader>(36);
                builder.CloseComponent();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            IsSelroRel = NavigationManager.Uri.IsSelroRel();
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // The restored entry is taken out of the state, so only the first parameter set can
            // use it.
            if (!ApplicationState.TryTakeFromJson<List<GuideTopic>>(Key, out var restored))
            {
                await GetData();
            }
            else
            {
                IsLoadding = false;
                GuideList = restored;
            }
        }

        private Task Persist()
        {
            ApplicationState.PersistAsJson(Key, GuideList);

            return Task.CompletedTask;
        }

        public bool IsDownloading = false;

        /// <summary>
        /// Each call flips the flag, so a second click hides the Preloader again.
        /// </summary>
        public void Navigate()
        {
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
            GuideList = new List<GuideTopic>();

            GuideList = await _guideService.GetGuideByDeckId(DeckId);

            IsLoadding = false;
            // A fresh load also clears IsDownloading, so a leftover Preloader from an earlier
            // click disappears.
            IsDownloading = false;
        }

        #region Dispose
        void IDisposable.Dispose() => persistingSubscription.Dispose();
        #endregion
    }
}
