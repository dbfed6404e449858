/*
 * Shows the packs and boxes a deck uses as linked thumbnail cards, each listing how many UR and SR
 * cards from that pack or box the deck contains. OnParametersSetAsync reads the site variant from
 * the current URL, then restores the full list from persisted prerender state or loads it through
 * GetData. The list is kept in AllItem, sorted by UR count and then SR count in descending order,
 * and ItemList holds the first six entries or, once ShowAll expands the view, the whole of
 * AllItem. A skeleton is rendered while IsLoading is set, and a toggle button appears only when
 * there are more than six entries.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ShareComponent.Shared.Skeleton;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class DeckPackBox : ComponentBase, IDisposable
    {
        [Parameter] public int DeckId { get; set; }
        /// <summary>
        /// The entries actually rendered: either the first six of AllItem or the same list instance
        /// as AllItem after expanding.
        /// </summary>
        public List<DeckPackBoxModel> ItemList = new();
        /// <summary>
        /// The full sorted result; this is what gets persisted and what the show-more threshold is
        /// checked against.
        /// </summary>
        public List<DeckPackBoxModel> AllItem = new();
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        private PersistingComponentStateSubscription persistingSubscription;
        [Inject] private IBoxService _boxService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Set for the duration of GetData so the skeleton renders while the service call is
        /// pending.
        /// </summary>
        public bool IsLoading = false;
        /// <summary>
        /// Records whether the list is expanded. It is not persisted, so a restored component
        /// always starts with six items.
        /// </summary>
        public bool IsShowAll = false;
        /// <summary>
        /// Taken from the URL in OnParametersSetAsync rather than from a parameter; it selects
        /// English or the other language for every visible string.
        /// </summary>
        public bool IsMetaDuelist = false;
        public string DisplayTitle
        {
            get
            {
                if (!IsMetaDuelist)
                    return $"Những Pack và Box được sử dụng";
                else
                    return $"Top Secret & Selection Packs used";
            }

        }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns right after the skeleton, so no list markup is produced during loading.
            if (IsLoading)
            {
                builder.OpenComponent<DeckPackBoxSkeleton>(0);
                builder.CloseComponent();
                return;
            }
            // Null-conditional comparisons are false when ItemList is null, so a null or empty
            // list renders nothing.
            if (ItemList?.Count > 0 || ItemList?.Count < 0)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "row");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "col-12");
                builder.OpenElement(5, "h2");
                builder.AddAttribute(6, "class", "mb-2");
                builder.AddContent(7, DisplayTitle);
                builder.CloseElement();
                builder.AddMarkupContent(8, "\n\n            ");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row mb-4");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "col-12");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "row");
                foreach (var item in CollectionExtension.SpanLoop(ItemList))
                {
                    // The link combines the box's gameplay type slug with the box name passed
                    // through NameUltilities.FixName.
                    string link = "/gameplay/" + item.Box.GameplayType.Slug + "/box/" + NameUltilities.FixName(item.Box.Name);
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "col-xl-6 col-lg-12 col-md-6 col-12");
                    builder.OpenElement(17, "a");
                    builder.AddAttribute(18, "href", link);
                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "class", "thumbnail text-center mt-3 zoom");
                    builder.OpenElement(21, "img");
                    // Image path is resolved through ImageExtension.GetCDNLink; the image loads
                    // lazily.
                    builder.AddAttribute(22, "src", ImageExtension.GetCDNLink(item.Box.Image));
                    builder.AddAttribute(23, "style", "width:100%;");
                    builder.AddAttribute(24, "alt", item.Box.Name);
                    builder.AddAttribute(25, "class", "img-responsive");
                    builder.AddAttribute(26, "loading", "lazy");
                    builder.CloseElement();
                    builder.AddMarkupContent(27, "\n                                        ");
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "caption");
                    builder.AddAttribute(30, "style", "text-align:left;border-bottom-left-radius: unset;border-bottom-right-radius: unset;");
                    builder.OpenElement(31, "h6");
                    builder.AddAttribute(32, "class", "menu-game-note");
                    builder.AddAttribute(33, "style", "margin-top:0.5vw");
                    builder.AddAttribute(34, "itemprop", "name");
                    builder.AddContent(35, item.Box.BoxType.Name);
                    builder.AddContent(36, " - ");
                    builder.AddContent(37, item.Box.Name);
                    builder.CloseElement();
                    builder.AddMarkupContent(38, "\n                                            ");
                    builder.OpenElement(39, "h6");
                    builder.AddAttribute(40, "class", "menu-game-note");
                    builder.AddAttribute(41, "style", "margin-top:0.5vw");
                    builder.AddAttribute(42, "itemprop", "name");
                    // Builds a line such as "Has 2 UR & 1 SR in this deck"; each rarity count
                    // appears only when it is nonzero.
                    builder.AddContent(43, IsMetaDuelist ? "Has " : "Có chứa ");
                    if (item.NumberOfUR != 0)
                    {
                        builder.OpenElement(44, "span");
                        builder.AddAttribute(45, "style", "color: #06f;");
                        builder.AddContent(46, item.NumberOfUR);
                        builder.AddContent(47, " UR");
                        builder.CloseElement();
                    }
                    // The separator appears only when both counts are nonzero, so a pack with only
                    // SR reads "Has 1 SR in this deck".
                    if (item.NumberOfUR != 0 && item.NumberOfSR != 0)
                    {
                        builder.OpenElement(48, "span");
                        builder.AddContent(49, IsMetaDuelist ? " & " : " và ");
                        builder.CloseElement();
                    }
                    if (item.NumberOfSR != 0)
                    {
                        builder.OpenElement(50, "span");
                        builder.AddAttribute(51, "style", "color: #06c96f;");
                        builder.AddContent(52, item.NumberOfSR);
                        builder.AddContent(53, " SR");
                        builder.CloseElement();
                    }
                    builder.AddContent(54, IsMetaDuelist ? " in this deck" : " trong Deck này");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // Closes the inner row that holds the cards, so the toggle button sits below the
                // grid but inside the same column.
                builder.CloseElement();
                // Threshold matches the Take(6) used elsewhere: with 8 entries, six are shown and
                // the button offers the rest, while with exactly 6 no button is needed.
                if (AllItem.Count > 6)
                {
                    // Both branches bind the same ShowAll toggle; only the label differs by
                    // current state.
                    if (IsShowAll)
                    {
                        builder.OpenElement(55, "div");
                        builder.AddAttribute(56, "class", "row mt-4");
                        builder.OpenElement(57, "div");
                        builder.AddAttribute(58, "class", "col text-center");
                        builder.OpenElement(59, "button");
                        builder.AddAttribute(60, "class", "btn btn-primary");
                        builder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAll));
                        builder.AddContent(62, IsMetaDuelist ? "Hide" : "Ẩn bớt Pack và Box");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(63, "div");
                        builder.AddAttribute(64, "class", "row mt-4");
                        builder.OpenElement(65, "div");
                        builder.AddAttribute(66, "class", "col text-center");
                        builder.OpenElement(67, "button");
                        builder.AddAttribute(68, "class", "btn btn-primary");
                        builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAll));
                        builder.AddContent(70, IsMetaDuelist ? "Show more" : "Hiện tất cả Pack và Box được sử dụng");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        protected override async Task OnParametersSetAsync()
        {
            // Recomputed on every parameter set because navigation can change the URL while the
            // component instance is reused.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            // Releases the previous registration before adding one, so Persist runs only once per
            // persisting pass.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // Only AllItem is cached, so the restore path sorts and trims it to six itself,
            // matching what GetData produces.
            if (ApplicationState.TryTakeFromJson<List<DeckPackBoxModel>>($"DeckPackBox-{DeckId}", out var itemCache))
            {
                AllItem = itemCache.OrderByDescending(c => c.NumberOfUR).ThenByDescending(c => c.NumberOfSR).ToList();
                ItemList = AllItem.Take(6).ToList();
                IsLoading = false;
            }
            else
                await GetData();
        }
        private Task Persist()
        {
            // Persists the full list rather than ItemList, so the show-more option still works
            // after a restore.
            ApplicationState.PersistAsJson($"DeckPackBox-{DeckId}", AllItem);

            return Task.CompletedTask;
        }
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
        /// <summary>
        /// Toggles between collapsed and expanded; the EventCallback from the button re-renders the
        /// component after this runs.
        /// </summary>
        public void ShowAll()
        {
            if (IsShowAll)
            {
                IsShowAll = false;
                AllItem = AllItem.OrderByDescending(c => c.NumberOfUR).ThenByDescending(c => c.NumberOfSR).ToList();
                // Collapsing re-sorts and takes the top six again, giving the same view as the
                // initial load.
                ItemList = AllItem.Take(6).ToList();
            }
            else
            {
                IsShowAll = true;
                AllItem = AllItem.OrderByDescending(c => c.NumberOfUR).ThenByDescending(c => c.NumberOfSR).ToList();
                // Expanding shares the AllItem instance instead of copying it, so both fields
                // refer to one list until the next collapse.
                ItemList = AllItem;
            }
        }
        public async Task GetData()
        {
            // Because the service call awaits, the framework renders with this flag set before the
            // result arrives, which shows the skeleton.
            IsLoading = true;

            AllItem = await _boxService.GetPackBoxModelByDeckId(DeckId);
            // Sorting by UR descending, then SR descending: entries (UR 1, SR 3), (UR 2, SR 0),
            // (UR 1, SR 5) end up ordered (2,0), (1,5), (1,3).
            AllItem = AllItem.OrderByDescending(c => c.NumberOfUR).ThenByDescending(c => c.NumberOfSR).ToList();
            ItemList = AllItem.Take(6).ToList();

            // Cleared after ItemList is filled, so the next render goes straight to the list.
            IsLoading = false;
        }
    }
}
