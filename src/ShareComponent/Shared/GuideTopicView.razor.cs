/*
 * Renders a list of guide cards for one archetype and gameplay pair and lets the user expand it
 * from two guides to all of them. OnParametersSetAsync picks where the data comes from. If the
 * persisted component state holds a list under Key, that list is used; otherwise GetData asks the
 * guide service. Either way AllGuideList keeps the full set and GuideList keeps the first two.
 * Persist writes AllGuideList back under the same key, and Toggle switches GuideList between the
 * short and the full list.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Loading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ShareComponent.Shared.Skeleton;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class GuideTopicView:ComponentBase, IDisposable
    {
        [Inject] NavigationManager NavigationManager { get; set; }

        [Inject] private IGuideService _guideService { get; set; } = default!;

        [Inject]
        private PersistentComponentState ApplicationState { get; set; }

        [Parameter]
        public string Archetype { get; set; }

        [Parameter]
        public string Gameplay { get; set; }

        /// <summary>
        /// GuideList is what gets rendered and AllGuideList is the full set; after Toggle expands,
        /// both refer to the same list instance.
        /// </summary>
        public List<GuideTopic> GuideList = new List<GuideTopic>();
        public List<GuideTopic> AllGuideList = new List<GuideTopic>();

        public bool IsLoadding = false;
        public bool IsShow = false;
        /// <summary>
        /// Recomputed from the current URI on each parameter set; true selects the English labels
        /// and the English time text, false the Vietnamese ones.
        /// </summary>
        public bool IsSelroRel;
        public string DisplayTitle => IsSelroRel ? "Guides": "Hướng Dẫn Chơi";

        /// <summary>
        /// Both parameters are part of the key, so each archetype and gameplay pair is persisted
        /// separately, e.g. Archetype "A" and Gameplay "B" give "GuideTopicViewBreakDown-A-B".
        /// </summary>
        public string Key => $"GuideTopicViewBreakDown-{Archetype}-{Gameplay}";

        /// <summary>
        /// Holds the current persisting registration; it is replaced on each parameter set and
        /// released on dispose.
        /// </summary>
        PersistingComponentStateSubscription persistingSubscription;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The early return makes the skeleton the only output while loading, so no heading or
            // toggle button shows.
            if (IsLoadding)
            {
                builder.OpenComponent<GuideTopicViewSkeleton>(0);
                builder.CloseComponent();
                return;
            }

            // An empty or null list renders nothing at all, not even the heading.
            if (GuideList == null || GuideList.Count == 0)
            {
                return;
            }

            builder.OpenElement(1, "h4");
            builder.AddAttribute(2, "class", "mb-4 pb-3");
            builder.AddContent(3, DisplayTitle);
            builder.CloseElement();

            // Sequence numbers inside the loop are fixed literals repeated for every guide, so the
            // diff sees each card at the same source positions.
            foreach (var guide in CollectionExtension.SpanLoop(GuideList))
            {
                // The time-passed text is measured against the clock at render time, so it only
                // changes when the component renders again.
                var now = DateTime.UtcNow;

                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row mb-4");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "col-md");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "card zoom shining-img");
                builder.AddAttribute(10, "style", "border:none");

                var timePass = DateTimeExtension.GetTimePass(now, guide.Updated, IsSelroRel);

                builder.OpenElement(11, "a");
                // The link combines the Gameplay parameter with the guide's own id and slug.
                builder.AddAttribute(12, "href", $"/gameplay/{Gameplay}/guide/{guide.Id}/{guide.Slug}");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "card-img-caption");

                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "card-text-note-guide");
                builder.AddAttribute(17, "style", " color: white; background-color: #0b09089e;margin-top:unset;bottom:0");
                builder.OpenElement(18, "h5");
                builder.AddAttribute(19, "class", "text-white card-text-note-guide-title");
                builder.AddContent(20, guide.Name);
                builder.CloseElement();
                builder.AddMarkupContent(21, "\n                                ");
                builder.OpenElement(22, "p");
                builder.AddAttribute(23, "class", "mb-0");
                builder.AddContent(24, IsSelroRel ? "Last updated on" : "Cập nhật lần cuối vào");
                builder.AddContent(25, " ");
                builder.AddContent(26, timePass);
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(27, "\n                            ");
                builder.OpenElement(28, "img");
                builder.AddAttribute(29, "class", "card-img-top");
                builder.AddAttribute(30, "style", "border-radius: 8px;");
                builder.AddAttribute(31, "src", ImageExtension.GetCDNLink(guide.Image));
                builder.AddAttribute(32, "alt", guide.Name);
                builder.AddAttribute(33, "loading", "lazy");
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(34, "\n                <hr class=\"d-sm-none\">");
                builder.CloseElement();
                builder.CloseElement();
            }

            // GuideList starts with at most two items, so the button appears only when there are
            // more guides to reveal. The label says hide when IsShow is true and show all
            // otherwise.
            if (AllGuideList.Count > 2)
            {
                RenderToggleButton(builder, IsShow
                    ? (IsSelroRel ? "Hide" : "Ẩn bớt")
                    : (IsSelroRel ? "Show all" : "Hiện tất cả"));
            }
        }

        /// <summary>
        /// Sequence numbers 35 to 42 follow those used in BuildRenderTree, so they do not clash
        /// with the cards in the same builder.
        /// </summary>
        private void RenderToggleButton(RenderTreeBuilder builder, string text)
        {
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "row mb-4");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col text-center");
            builder.OpenElement(39, "button");
            builder.AddAttribute(40, "class", "btn btn-primary btn-block");
            // The callback is bound to this component, so after Toggle runs Blazor re-renders it
            // without an explicit StateHasChanged.
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
            builder.AddContent(42, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnParametersSetAsync()
        {
            IsSelroRel = NavigationManager.Uri.IsSelroRel();
            // The old registration is disposed before the new one is made, so Persist is not
            // registered twice when parameters change.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // TryTakeFromJson removes the entry it returns, so a persisted list is used at most
            // once; later parameter sets fall through to GetData.
            if (!ApplicationState.TryTakeFromJson<List<GuideTopic>>(Key, out var breakDown))
            {
                await GetData();
            }
            else
            {
                IsLoadding = false;
                AllGuideList = breakDown;
                GuideList = AllGuideList.Take(2).ToList();
            }
        }

        private Task Persist()
        {
            // The full list is saved rather than the collapsed view, so a restore can rebuild both
            // lists.
            ApplicationState.PersistAsJson(Key, AllGuideList);

            return Task.CompletedTask;
        }

        public void Toggle()
        {
            if (IsShow)
            {
                GuideList = AllGuideList.Take(2).ToList();
                IsShow = false;
            }
            else
            {
                GuideList = AllGuideList;
                IsShow = true;
            }
        }

        public async Task GetData()
        {
            // While the service call is pending, the framework renders with IsLoadding true, which
            // shows the skeleton.
            IsLoadding = true;
            GuideList = new List<GuideTopic>();

            AllGuideList = await _guideService.GetGuideByArchetypeGameplay(Archetype, Gameplay);

            // Take(2) returns every item when there are fewer than two, e.g. one guide gives a
            // one-item GuideList.
            GuideList = AllGuideList.Take(2).ToList();

            IsLoadding = false;
        }

        #region Dispose
        void IDisposable.Dispose() => persistingSubscription.Dispose();
        #endregion
    }
}
