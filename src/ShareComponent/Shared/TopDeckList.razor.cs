/*
 * Fetches the newest decks for a gameplay value, sorts them by Id with the highest first, and
 * shows them six per page, with paging done in memory on the client. OnParametersSetAsync takes a
 * list persisted during prerendering if one is there; otherwise it calls GetData. AllNewItem holds
 * the full sorted list, and itemList is the slice for the current page that BuildRenderTree draws
 * as DeckView components. GoToPage recomputes that slice from AllNewItem, and the pager links call
 * GoToPage. Persist writes AllNewItem into the persisted state, and its registration is disposed
 * with the component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class TopDeckList : ComponentBase, IDisposable
    {
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Passed unchanged to ITopDeckService.GetTopDeckNew to choose which decks are fetched.
        /// </summary>
        [Parameter] public string gameplay { get; set; }

        [Inject] private ITopDeckService _topDeckService { get; set; }
        [Inject] private IArchetypeService _archetypeService { get; set; }
        [Inject] private IImageService _imageService { get; set; }
        [Inject] private IGameplayService _gameplayService { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// Only toggled by Navigate and reset to false after loading; nothing in this class reads
        /// it while rendering.
        /// </summary>
        public bool IsDownloading;
        public bool IsMetaDuelist;
        /// <summary>
        /// The full sorted result that every page slice is cut from. It is also the value persisted
        /// under the key "AllNewItem".
        /// </summary>
        public List<Deck> AllNewItem = new List<Deck>();
        /// <summary>
        /// The slice for the current page: at most PageSize entries of AllNewItem.
        /// </summary>
        public List<Deck> itemList = new List<Deck>();
        public int PageSize = 6;
        /// <summary>
        /// Always at least 1 once data has been set. Both the cached path and GetData set it to 1
        /// for an empty list as well.
        /// </summary>
        public int TotalPage;
        public int CurrentPage;
        public bool IsLoading;
        /// <summary>
        /// Registration of Persist with PersistentComponentState. It is replaced on each parameter
        /// set and released in Dispose.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;

        /// <summary>
        /// Flips IsDownloading: true becomes false and false becomes true.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading)
            {
                IsDownloading = false; return;
            }
            IsDownloading = true;
        }

        /// <summary>
        /// Called by the framework when component state is persisted, for example at the end of
        /// prerendering. The interactive render can then read the same list back instead of
        /// fetching it again.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson("AllNewItem", AllNewItem);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs on every parameter change. It re-reads the URI flag, re-registers persistence, and
        /// then either restores the cached list or fetches a new one.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // Disposes the earlier registration before adding a new one, so repeated parameter
            // sets do not stack several Persist callbacks.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // TryTakeFromJson removes the entry once it has been read, so only the first parameter
            // set after prerendering uses the cache. Later calls fall through to GetData.
            if (ApplicationState.TryTakeFromJson("AllNewItem", out List<Deck> cacheAllItem))
            {
                IsLoading = false; IsDownloading = false;
                AllNewItem = cacheAllItem;
                itemList = AllNewItem.Take(PageSize).ToList();
                // Fewer than six decks fit on one page, and this includes an empty list, which
                // also gets TotalPage 1.
                if (AllNewItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    // Uses decimal division so the ceiling counts a partial last page. For 14
                    // decks: 14 / 6 = 2.33, which rounds up to 3 pages.
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllNewItem.Count) / Convert.ToDecimal(PageSize)));
                }
                CurrentPage = 1;
            }
            else
            {
                await GetData();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The skeleton is drawn in addition to any current items. A refetch therefore shows it
            // above the previous list rather than in its place.
            if (IsLoading)
            {
                __builder.OpenComponent<Skeleton.ExampleDeckSkeleton>(0);
                __builder.CloseComponent();
            }

            // Computed once here and reused for the heading and the deck list below.
            bool hasItems = itemList != null && CollectionExtension.Any(itemList);

            if (hasItems)
            {
                __builder.OpenElement(1, "article");
                __builder.AddAttribute(2, "itemscope");
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "container-fluid mt-5");
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "row justify-content-center");
                __builder.OpenElement(7, "div");
                __builder.AddAttribute(8, "class", "col-sm-8 col-12 text-center");
                __builder.OpenElement(9, "h4");
                // When IsMetaDuelist is true the heading is English text; otherwise it is the
                // Vietnamese text.
                __builder.AddContent(10, IsMetaDuelist ? "A few new decks" : "Một số Deck mới");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "container-fluid deck-view-frame");
            __builder.AddAttribute(13, "id", "deck-view-frame");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "row justify-content-center");
            __builder.AddAttribute(16, "id", "deck-view-link-frame");
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "col-12");
            if (hasItems)
            {
                // A hidden logo image whose DOM onload attribute calls the page's
                // showFirstDeckView script after the image loads. This happens only when decks
                // were rendered.
                __builder.OpenElement(19, "img");
                __builder.AddAttribute(20, "class", "d-none");
                __builder.AddAttribute(21, "src", StringExtension.GetLogo(NavigationManager.BaseUri));
                // A plain string attribute, not a Blazor event callback, so the browser runs it as
                // inline script.
                __builder.AddAttribute(22, "onload", "showFirstDeckView()");
                __builder.CloseElement();
                // Emits one DeckView per item the loop yields from the current page slice. Each
                // item is wrapped in its own row.
                foreach (var item in itemList.SpanLoop())
                {
                    __builder.OpenElement(23, "div");
                    __builder.AddAttribute(24, "class", "row mt-2 mb-2");
                    __builder.OpenElement(25, "div");
                    __builder.AddAttribute(26, "class", "col");
                    __builder.OpenComponent<DeckView>(27);
                    __builder.AddComponentParameter(28, "IsMetaDuelist", IsMetaDuelist);
                    __builder.AddComponentParameter(29, "Deck", item);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(30, "\n\n");

            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "container-fluid");
            __builder.OpenElement(33, "div");
            __builder.AddAttribute(34, "class", "row");
            __builder.OpenElement(35, "div");
            __builder.AddAttribute(36, "class", "col-md-6");
            if (CollectionExtension.Any(itemList))
            {
                __builder.OpenElement(37, "nav");
                __builder.AddAttribute(38, "class", "d-flex justify-content-between");
                __builder.AddAttribute(39, "aria-label", "Page navigation");

                __builder.OpenElement(40, "ul");
                __builder.AddAttribute(41, "class", "pagination");
                // The first-page (double left arrow) link appears only when the user is off page
                // 1.
                if (CurrentPage != 1)
                {
                    __builder.OpenElement(42, "li");
                    __builder.AddAttribute(43, "class", "page-item");
                    __builder.OpenElement(44, "a");
                    __builder.AddAttribute(45, "class", "page-link");
                    __builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(1)));
                    __builder.AddMarkupContent(47, "<i class=\"ci-arrow-left\"></i><i class=\"ci-arrow-left me-2\"></i>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                // The previous-page link. Because TotalPage > 1 must hold whenever CurrentPage is
                // not 1, it appears under the same condition as the first-page link.
                if (TotalPage > 1 && CurrentPage != 1)
                {
                    __builder.OpenElement(48, "li");
                    __builder.AddAttribute(49, "class", "page-item");
                    __builder.OpenElement(50, "a");
                    __builder.AddAttribute(51, "class", "page-link");
                    __builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(CurrentPage - 1)));
                    __builder.AddMarkupContent(53, "<i class=\"ci-arrow-left me-2\"></i>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(54, "\n                    ");

                __builder.OpenElement(55, "ul");
                __builder.AddAttribute(56, "class", "pagination");
                __builder.OpenElement(57, "li");
                __builder.AddAttribute(58, "class", "page-item d-sm-none");
                __builder.OpenElement(59, "span");
                __builder.AddAttribute(60, "class", "page-link page-link-static");
                // This compact "current / total" label is shown only on extra-small screens
                // (d-sm-none). The numbered links below are hidden there.
                __builder.AddContent(61, CurrentPage);
                __builder.AddContent(62, " / ");
                __builder.AddContent(63, TotalPage);
                __builder.CloseElement();
                __builder.CloseElement();
                // The leading ellipsis appears only in windowed mode, when pages before the window
                // exist. For example, with CurrentPage 5 the window starts at page 3, and 3 > 1.
                if (TotalPage >= 6 && CurrentPage - 2 > 1)
                {
                    __builder.AddMarkupContent(64, "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>");
                }
                // Below six pages, every page number is listed. From six pages on, only a window
                // of CurrentPage ± 2 is listed: with 10 pages on page 5 that is 3–7, and on page 1
                // it is 1–3.
                for (int i = 1; i <= TotalPage; i++)
                {
                    // Copies the loop variable because a for loop shares one variable across
                    // iterations. Without the copy, each onclick lambda would see TotalPage + 1
                    // when clicked.
                    var page = i;
                    // The active page is drawn as a span with no click handler, so it cannot be
                    // re-selected. Every other page is drawn as a link.
                    if (TotalPage < 6)
                    {
                        if (i == CurrentPage)
                        {
                            __builder.OpenElement(65, "li");
                            __builder.AddAttribute(66, "class", "page-item active d-none d-sm-block");
                            __builder.AddAttribute(67, "aria-current", "page");
                            __builder.OpenElement(68, "span");
                            __builder.AddAttribute(69, "class", "page-link");
                            __builder.AddContent(70, CurrentPage);
                            __builder.AddMarkupContent(71, "<span class=\"visually-hidden\">(current)</span>");
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        else
                        {
                            __builder.OpenElement(72, "li");
                            __builder.AddAttribute(73, "class", "page-item d-none d-sm-block");
                            __builder.OpenElement(74, "a");
                            __builder.AddAttribute(75, "class", "page-link");
                            __builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(page)));
                            __builder.AddContent(77, page);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                    }
                    else
                    {
                        if (i == CurrentPage)
                        {
                            __builder.OpenElement(78, "li");
                            __builder.AddAttribute(79, "class", "page-item active d-none d-sm-block");
                            __builder.AddAttribute(80, "aria-current", "page");
                            __builder.OpenElement(81, "span");
                            __builder.AddAttribute(82, "class", "page-link");
                            __builder.AddContent(83, CurrentPage);
                            __builder.AddMarkupContent(84, "<span class=\"visually-hidden\">(current)</span>");
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }

                        // Excludes the current page, which the branch above has already drawn.
                        if (i <= CurrentPage + 2 && i >= CurrentPage - 2 && i != CurrentPage)
                        {
                            __builder.OpenElement(85, "li");
                            __builder.AddAttribute(86, "class", "page-item d-none d-sm-block");
                            __builder.OpenElement(87, "a");
                            __builder.AddAttribute(88, "class", "page-link");
                            __builder.AddAttribute(89, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(page)));
                            __builder.AddContent(90, page);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                    }
                }
                // The trailing ellipsis marks pages after the window. With 10 pages on page 7, 7 +
                // 2 = 9 < 10, so it shows; on page 8, 10 < 10 is false, so it does not.
                if (TotalPage >= 6 && CurrentPage + 2 < TotalPage)
                {
                    __builder.AddMarkupContent(91, "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>");
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(92, "\n                    ");

                __builder.OpenElement(93, "ul");
                __builder.AddAttribute(94, "class", "pagination");
                // The next-page and last-page links appear only when a later page exists.
                if (TotalPage > 1 && CurrentPage < TotalPage)
                {
                    __builder.OpenElement(95, "li");
                    __builder.AddAttribute(96, "class", "page-item");
                    __builder.OpenElement(97, "a");
                    __builder.AddAttribute(98, "class", "page-link");
                    __builder.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(CurrentPage + 1)));
                    __builder.AddMarkupContent(100, "<i class=\"ci-arrow-right ms-2\"></i>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                if (TotalPage > 1 && CurrentPage < TotalPage)
                {
                    __builder.OpenElement(101, "li");
                    __builder.AddAttribute(102, "class", "page-item");
                    __builder.OpenElement(103, "a");
                    __builder.AddAttribute(104, "class", "page-link");
                    __builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(TotalPage)));
                    __builder.AddMarkupContent(106, "<i class=\"ci-arrow-right ms-2\"></i><i class=\"ci-arrow-right\"></i>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(107, "\n<br>\n<br>");
        }

        /// <summary>
        /// Rebuilds itemList from AllNewItem on each call. For page 3 of 14 decks it skips 12 and
        /// takes the last 2. The number is not checked against TotalPage; a page past the end
        /// yields an empty slice.
        /// </summary>
        public async Task GoToPage(int pageNumber)
        {
            if (pageNumber != 1)
            {
                itemList = AllNewItem.Skip((pageNumber - 1) * PageSize).Take(PageSize).ToList();
                CurrentPage = pageNumber;
            }
            else
            {
                itemList = AllNewItem.Take(PageSize).ToList();
                CurrentPage = 1;
            }
        }

        /// <summary>
        /// Shows the skeleton while fetching, then builds the sorted list, the first page slice and
        /// the page count in the same way as the cached path.
        /// </summary>
        public async Task GetData()
        {
            IsLoading = true;
            try
            {
                List<Deck> Items = await _topDeckService.GetTopDeckNew(gameplay);

                // Sorting by Id descending puts the highest Ids first. This order is what the
                // fetch path stores in AllNewItem and what Persist saves.
                AllNewItem = Items.OrderByDescending(c => c.Id).ToList();
                itemList = AllNewItem.Take(PageSize).ToList();

                if (AllNewItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllNewItem.Count) / Convert.ToDecimal(PageSize)));
                }
                CurrentPage = 1;
            }
            catch
            {
                //its ok!
            }
            // The catch swallows any fetch failure, so the earlier AllNewItem, itemList and paging
            // values stay as they were. The loading flags are cleared on both success and failure.
            IsLoading = false;
            IsDownloading = false;
        }

        /// <summary>
        /// Calls the page's activateScrollNav script once, after the first render has put the
        /// markup in the DOM.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await JSRuntime.InvokeVoidAsync("activateScrollNav");
            }
        }

        /// <summary>
        /// Unregisters Persist so the framework no longer calls back into a disposed component.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
