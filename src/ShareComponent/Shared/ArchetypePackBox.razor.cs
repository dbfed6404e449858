/*
 * Loads the packs and boxes linked to one archetype and gameplay, and renders them as a grid of
 * linked cards that show how many UR and SR cards each one holds. On initialization it registers a
 * persisting callback and looks for a cached list under Key. If the list is found, it is sorted
 * and used; otherwise the box service is called. Persist writes ItemList back under the same Key,
 * so the next start with the same parameters can skip the service. Rendering is built by hand with
 * RenderTreeBuilder, and Dispose releases the subscription.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ShareComponent.Shared.Skeleton;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class ArchetypePackBox: ComponentBase , IDisposable
    {
        [Parameter]
        public string Archetype { get; set; }

        [Parameter]
        public string Gameplay { get; set; }

        [Inject] PersistentComponentState ApplicationState { get; set; }
        [Inject] IBoxService _boxService { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }

        
        /// <summary>
        /// Replaced as a whole by GetData or by the cached copy; BuildRenderTree uses a
        /// null-conditional check, so a null list renders nothing.
        /// </summary>
        public List<DeckPackBoxModel> ItemList = new List<DeckPackBoxModel>();

        public bool IsLoading = false;
        public bool IsShowAll = false;

        private PersistingComponentStateSubscription persistingSubscription;


        public bool IsMetaDuelist = false;
        public string DisplayTitle
        {
            get
            {
                return IsMetaDuelist ? "Top Secret & Selection Packs used" : "Những Pack và Box được sử dụng";
            }
        }
        /// <summary>
        /// Cache key that ties persisted data to both parameters, e.g. Archetype "Dragon" and
        /// Gameplay "Rush" give "ArchetypePackBox-Dragon-Rush".
        /// </summary>
        public string Key
        {
            get
            {
                return $"ArchetypePackBox-{Archetype}-{Gameplay}";
            }
        }
        /// <summary>
        /// Invoked by the framework when state is persisted; it serializes whatever ItemList holds
        /// at that moment, and as the work is synchronous it returns a completed task.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(Key, ItemList);

            return Task.CompletedTask;
        }
        protected override async Task OnInitializedAsync()
        {
            // Chooses between the English and Vietnamese texts used throughout the render, based
            // on the current URI.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            // The returned subscription must be kept so Dispose can unregister the callback.
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // When an entry exists under Key, the service call is skipped entirely.
            if (ApplicationState.TryTakeFromJson<List<DeckPackBoxModel>>(Key, out var cachedModel))
            {
                // Orders by UR count, then SR count, both descending: (UR 1, SR 5), (UR 2, SR 0),
                // (UR 1, SR 3) becomes (2,0), (1,5), (1,3).
                ItemList = cachedModel.OrderByDescending(c => c.NumberOfUR).ThenByDescending(c => c.NumberOfSR).ToList();

                IsLoading = false;

            }
            else
            {

                await GetData();
            }



        }

        void IDisposable.Dispose()
        {
            // Unregisters Persist so it is not called for a component that has been removed.
            persistingSubscription.Dispose();
        }

        public async Task GetData()
        {
            // Set before the await so any render during the fetch shows the skeleton instead of
            // stale or empty content.
            IsLoading = true;
            ItemList = await _boxService.GetPackBoxModelByArchetypeGameplay(Archetype, Gameplay);

            IsLoading = false;

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The skeleton replaces all other output, so nothing below runs while loading.
            if (IsLoading)
            {
                builder.OpenComponent<DeckPackBoxSkeleton>(0);
                builder.CloseComponent();
                return;
            }

            // A null or empty list produces no markup at all, not even the heading.
            if (ItemList?.Count > 0)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "container-fluid mt-5 mb-5 ");
                builder.OpenElement(3, "h2");
                builder.AddAttribute(4, "class", "mb-2");
                builder.AddContent(5, IsMetaDuelist ? "Top Packs & Boxes used" : "Những Pack và Box được sử dụng");
                builder.CloseElement();
                builder.AddMarkupContent(6, "\n");
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "row mb-4");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col mt-5 mb-5");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "row");

                foreach (var item in ItemList.SpanLoop())
                {
                    // The link is built from the gameplay slug and the box name after it passes
                    // through NameUltilities.FixName.
                    string link = "/gameplay/" + item.Box.GameplayType.Slug + "/box/" + NameUltilities.FixName(item.Box.Name);

                    // Sequence numbers are fixed per source position and repeat on each iteration,
                    // which is what the render-tree diff expects for a loop.
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "col-md-6");
                    builder.OpenElement(15, "a");
                    builder.AddAttribute(16, "href", link);
                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "thumbnail text-center mt-3 zoom");
                    builder.OpenElement(19, "img");
                    builder.AddAttribute(20, "src", item.Box.Image.GetCDNLink());
                    builder.AddAttribute(21, "style", "width:100%;");
                    builder.AddAttribute(22, "alt", item.Box.Name);
                    builder.AddAttribute(23, "class", "img-responsive");
                    builder.AddAttribute(24, "loading", "lazy");
                    builder.CloseElement();
                    builder.AddMarkupContent(25, "\n");
                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "caption");
                    builder.AddAttribute(28, "style", "text-align:left;border-bottom-left-radius: unset;border-bottom-right-radius: unset;");
                    builder.OpenElement(29, "h6");
                    builder.AddAttribute(30, "class", "menu-game-note");
                    builder.AddAttribute(31, "style", "margin-top:0.5vw");
                    builder.AddAttribute(32, "itemprop", "name");
                    builder.AddContent(33, item.Box.BoxType.Name);
                    builder.AddContent(34, " - ");
                    builder.AddContent(35, item.Box.Name);
                    builder.CloseElement();
                    builder.AddMarkupContent(36, "\n");
                    builder.OpenElement(37, "h6");
                    builder.AddAttribute(38, "class", "menu-game-note");
                    builder.AddAttribute(39, "style", "margin-top:0.5vw");
                    builder.AddAttribute(40, "itemprop", "name");
                    builder.AddContent(41, IsMetaDuelist ? "Has " : "Có chứa ");
                    // UR and SR counts each appear only when nonzero; with UR 2 and SR 0 the
                    // English text reads "Has 2 UR from this deck-type". When both are zero, only
                    // the prefix and the suffix are written.
                    if (item.NumberOfUR != 0)
                    {
                        builder.OpenElement(42, "span");
                        builder.AddAttribute(43, "style", "color: #06f;");
                        builder.AddContent(44, item.NumberOfUR);
                        builder.AddContent(45, " UR");
                        builder.CloseElement();
                    }
                    // The joining word is added only when both counts will be shown.
                    if (item.NumberOfUR != 0 && item.NumberOfSR != 0)
                    {
                        builder.OpenElement(46, "span");
                        builder.AddContent(47, IsMetaDuelist ? " & " : " và ");
                        builder.CloseElement();
                    }
                    if (item.NumberOfSR != 0)
                    {
                        builder.OpenElement(48, "span");
                        builder.AddAttribute(49, "style", "color: #06c96f;");
                        builder.AddContent(50, item.NumberOfSR);
                        builder.AddContent(51, " SR");
                        builder.CloseElement();
                    }
                    builder.AddContent(52, IsMetaDuelist ? " from this deck-type" : " trong Archetype này");
                    // These five calls close, in order, the second h6, the caption div, the
                    // thumbnail div, the anchor and the col-md-6 div opened in this iteration.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // These four calls close the inner row, the column, the row mb-4 div and the outer
                // container, in reverse order of opening.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
