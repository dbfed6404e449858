/*
 * Shows the sample decks for one character in one gameplay as a paged list. All matching decks are
 * loaded once into AllItem, and pages are cut from it in memory. OnInitializedAsync first tries to
 * restore AllItem from persisted component state under the key "AllItemDeckForCharacter".
 * Otherwise GetData asks IDeckService for the decks, and Persist writes them back under the same
 * key for the next render. GoToPage changes only itemList and CurrentPage, which BuildRenderTree
 * reads to draw DeckView entries and the pager. IsMetaDuelist, taken from the URI, picks English
 * or Vietnamese heading text.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Loading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Radzen;
using Radzen.Blazor;
using ShareComponent.Shared.Skeleton;
using System.Net.Http.Headers;
using System.Text.Json;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using static System.Net.WebRequestMethods;

namespace ShareComponent.Shared
{
    public class ExampleDeckForCharacter : ComponentBase, IDisposable
    {
        /// <summary>
        /// AllItem is the full result, sorted with the highest Id first, while itemList is the
        /// slice for the current page and holds at most PageSize decks.
        /// </summary>
        public List<Deck> AllItem = new List<Deck>();
        public List<Deck> itemList = new List<Deck>();
        /// <summary>
        /// PageSize sets both the slice size in GoToPage and the TotalPage count, so changing it
        /// changes both together.
        /// </summary>
        public int PageSize = 5;
        public int TotalPage;
        /// <summary>
        /// CurrentPage and TotalPage start at zero and are 1-based once initialization has run. The
        /// pager markup depends on both being set.
        /// </summary>
        public int CurrentPage;
        [Parameter]
        public string Character { get; set; }
        [Parameter]
        public string gameplay { get; set; }
        /// <summary>
        /// ApplicationState carries AllItem from the prerender to the later interactive render, so
        /// the deck service is not called a second time.
        /// </summary>
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        [Inject] private IDeckService _deckService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        public bool IsLoading = false;
        public bool IsMetaDuelist = false;
        /// <summary>
        /// The subscription is kept so that Dispose can unregister the Persist callback.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;

        /// <summary>
        /// The sequence numbers are fixed constants tied to each source position, and Blazor's
        /// diffing relies on them. Repeated elements in loops reuse the same numbers, and new
        /// elements need numbers of their own.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid mt-5 mb-5");
            builder.AddMarkupContent(2, "<br>\n    ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row mb-4");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col text-center");
            builder.OpenElement(7, "h3");
            builder.AddContent(8, IsMetaDuelist ? "Deck used by " : "Deck sử dụng nhân vật");
            builder.AddContent(9, " ");
            builder.AddContent(10, Character);
            builder.AddContent(11, " ");
            builder.AddContent(12, IsMetaDuelist ? "in" : "trong");
            builder.AddContent(13, " ");
            // gameplay must not be null here; hyphens become spaces and the text is uppercased, so
            // "a-b" is shown as "A B".
            builder.AddContent(14, gameplay.Replace("-", " ").ToUpper());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "container-fluid deck-view-frame");
            builder.AddAttribute(18, "id", "deck-view-frame");
            // The skeleton appears in addition to the list below it, not in its place, so old
            // content can stay visible while GetData runs.
            if (IsLoading)
            {
                builder.OpenComponent<ExampleDeckSkeleton>(19);
                builder.CloseComponent();
            }
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row mb-5 pb-5 justify-content-center");
            builder.AddAttribute(22, "id", "deck-view-link-frame");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "col-md-12 mb-5 pb-5");
            // A null or empty itemList falls through to the localized "no deck data" message in
            // the else branch.
            if (itemList != null && itemList.Any())
            {
                foreach (var deck in itemList.SpanLoop())
                {
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "row mt-2 mb-2");
                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "col");
                    builder.OpenComponent<DeckView>(29);
                    builder.AddComponentParameter(30, "IsMetaDuelist", IsMetaDuelist);
                    builder.AddComponentParameter(31, "Deck", deck);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                if (itemList.Any())
                {
                    builder.OpenElement(32, "nav");
                    builder.AddAttribute(33, "class", "d-flex justify-content-between pt-5 mt-2");
                    builder.AddAttribute(34, "aria-label", "Page navigation");

                    builder.OpenElement(35, "ul");
                    builder.AddAttribute(36, "class", "pagination");
                    // The double-arrow "first page" link is hidden while page 1 is shown.
                    if (CurrentPage != 1)
                    {
                        builder.OpenElement(37, "li");
                        builder.AddAttribute(38, "class", "page-item");
                        builder.OpenElement(39, "a");
                        builder.AddAttribute(40, "class", "page-link");
                        builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(1)));
                        builder.AddMarkupContent(42, "<i class=\"ci-arrow-left\"></i><i class=\"ci-arrow-left me-2\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    if (TotalPage > 1 && CurrentPage != 1)
                    {
                        builder.OpenElement(43, "li");
                        builder.AddAttribute(44, "class", "page-item");
                        builder.OpenElement(45, "a");
                        builder.AddAttribute(46, "class", "page-link");
                        builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(CurrentPage - 1)));
                        builder.AddMarkupContent(48, "<i class=\"ci-arrow-left me-2\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.AddMarkupContent(49, "\n                        ");

                    builder.OpenElement(50, "ul");
                    builder.AddAttribute(51, "class", "pagination");
                    builder.OpenElement(52, "li");
                    builder.AddAttribute(53, "class", "page-item d-sm-none");
                    builder.OpenElement(54, "span");
                    builder.AddAttribute(55, "class", "page-link page-link-static");
                    // This compact "current / total" label appears only below the sm breakpoint.
                    // The numbered links that follow use d-none d-sm-block and show only from sm
                    // upward.
                    builder.AddContent(56, CurrentPage);
                    builder.AddContent(57, " / ");
                    builder.AddContent(58, TotalPage);
                    builder.CloseElement();
                    builder.CloseElement();
                    // The leading ellipsis needs six or more pages and CurrentPage of at least 4,
                    // so that the ±2 window no longer reaches page 1. With TotalPage 10 and
                    // CurrentPage 5 the window is 3 to 7, and both ellipses appear.
                    if (TotalPage >= 6 && (CurrentPage - 2) > 1)
                    {
                        builder.AddMarkupContent(59, "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>");
                    }
                    for (int i = 1; i <= TotalPage; i++)
                    {
                        // Pages copies i for each pass so each onclick lambda captures its own
                        // page number. The for-loop variable is shared across passes and would
                        // hold TotalPage + 1 when clicked.
                        int Pages = i;
                        // With fewer than six pages every number is rendered, and the current one
                        // is shown as a non-clickable active span.
                        if (TotalPage < 6)
                        {
                            if (i == CurrentPage)
                            {
                                builder.OpenElement(60, "li");
                                builder.AddAttribute(61, "class", "page-item active d-none d-sm-block");
                                builder.AddAttribute(62, "aria-current", "page");
                                builder.OpenElement(63, "span");
                                builder.AddAttribute(64, "class", "page-link");
                                builder.AddContent(65, CurrentPage);
                                builder.AddMarkupContent(66, "<span class=\"visually-hidden\">(current)</span>");
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                            else
                            {
                                builder.OpenElement(67, "li");
                                builder.AddAttribute(68, "class", "page-item d-none d-sm-block");
                                builder.OpenElement(69, "a");
                                builder.AddAttribute(70, "class", "page-link");
                                builder.AddAttribute(71, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(Pages)));
                                builder.AddContent(72, Pages);
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }
                        else
                        {
                            if (i == CurrentPage)
                            {
                                builder.OpenElement(73, "li");
                                builder.AddAttribute(74, "class", "page-item active d-none d-sm-block");
                                builder.AddAttribute(75, "aria-current", "page");
                                builder.OpenElement(76, "span");
                                builder.AddAttribute(77, "class", "page-link");
                                builder.AddContent(78, CurrentPage);
                                builder.AddMarkupContent(79, "<span class=\"visually-hidden\">(current)</span>");
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                            // With six or more pages only the pages within two of CurrentPage are
                            // clickable, and the current page is drawn by the branch above.
                            if (i <= (CurrentPage + 2) && i >= (CurrentPage - 2) && i != CurrentPage)
                            {
                                builder.OpenElement(80, "li");
                                builder.AddAttribute(81, "class", "page-item d-none d-sm-block");
                                builder.OpenElement(82, "a");
                                builder.AddAttribute(83, "class", "page-link");
                                builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(Pages)));
                                builder.AddContent(85, Pages);
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }
                    }
                    // The trailing ellipsis appears when the window ends before the last page,
                    // meaning CurrentPage + 2 is less than TotalPage.
                    if (TotalPage >= 6 && (CurrentPage + 2) < TotalPage)
                    {
                        builder.AddMarkupContent(86, "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>");
                    }
                    builder.CloseElement();
                    builder.AddMarkupContent(87, "\n                        ");

                    builder.OpenElement(88, "ul");
                    builder.AddAttribute(89, "class", "pagination");
                    // The "next" and "last" links share one condition, so both are hidden on the
                    // last page or when there is only one page.
                    if (TotalPage > 1 && CurrentPage < TotalPage)
                    {
                        builder.OpenElement(90, "li");
                        builder.AddAttribute(91, "class", "page-item");
                        builder.OpenElement(92, "a");
                        builder.AddAttribute(93, "class", "page-link");
                        builder.AddAttribute(94, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(CurrentPage + 1)));
                        builder.AddMarkupContent(95, "<i class=\"ci-arrow-right ms-2\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    if (TotalPage > 1 && CurrentPage < TotalPage)
                    {
                        builder.OpenElement(96, "li");
                        builder.AddAttribute(97, "class", "page-item");
                        builder.OpenElement(98, "a");
                        builder.AddAttribute(99, "class", "page-link");
                        builder.AddAttribute(100, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(TotalPage)));
                        builder.AddMarkupContent(101, "<i class=\"ci-arrow-right ms-2\"></i><i class=\"ci-arrow-right\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(102, "div");
                builder.AddAttribute(103, "class", "row");
                builder.OpenElement(104, "div");
                builder.AddAttribute(105, "class", "col text-center");
                builder.OpenElement(106, "h5");
                builder.AddContent(107, IsMetaDuelist ? "No deck data that use" : "Không có dữ liệu Deck Mẫu sử dụng nhân vật");
                builder.AddContent(108, " ");
                builder.AddContent(109, Character);
                builder.AddContent(110, IsMetaDuelist ? " in " : " trong ");
                builder.AddContent(111, gameplay.Replace("-", " "));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The language choice is made once from the URI at initialization and is not
            // re-evaluated if the URI changes later.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // The callback is registered before any data loads, so Persist will save whatever
            // AllItem holds when the framework persists state.
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // A hit means the data came from the prerender, so the service call is skipped and the
            // first page is built the same way GetData builds it.
            if (ApplicationState.TryTakeFromJson<List<Deck>>("AllItemDeckForCharacter", out var restoredData))
            {
                IsLoading = false;
                AllItem = restoredData;
                itemList = AllItem.Take(PageSize).ToList();
                // Fewer decks than PageSize, including zero, gives one page. Otherwise the count
                // is divided by PageSize and rounded up, so 12 decks give 12/5 = 2.4, rounded to 3
                // pages, and exactly 5 decks give 1.
                if (AllItem.Count < PageSize)
                    TotalPage = 1;
                else
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize)));
                CurrentPage = 1;
            }
            else
                await GetData();

        }
        /// <summary>
        /// This runs when the framework persists component state and stores the full list, not just
        /// the current page, so paging still works after restore.
        /// </summary>
        Task Persist()
        {
            ApplicationState.PersistAsJson("AllItemDeckForCharacter", AllItem);
            return Task.CompletedTask;
        }
        /// <summary>
        /// The method only reslices AllItem, with no service call. Because it is invoked through an
        /// EventCallback, Blazor re-renders after it returns, and no StateHasChanged call is
        /// needed.
        /// </summary>
        public async Task GoToPage(int pageNumber)
        {
            if (pageNumber != 1)
            {
                // Page 3 skips (3 - 1) * 5 = 10 decks and takes the next 5, which are items 11 to
                // 15.
                int skipCount = (pageNumber - 1) * PageSize;
                itemList = AllItem.Skip(skipCount).Take(PageSize).ToList();
                CurrentPage = pageNumber;
            }
            else
            {
                // Page 1 takes the first PageSize decks, the same result the skip formula would
                // give with a skip of 0.
                itemList = AllItem.Take(PageSize).ToList();
                CurrentPage = 1;
            }
        }
        /// <summary>
        /// GetData fills AllItem from the service for the current Character and gameplay, then
        /// resets the view to page 1.
        /// </summary>
        public async Task GetData()
        {
            IsLoading = true;
            try
            {
                var response = await _deckService.GetDeckByCharacter(Character, gameplay);
                // Sorting by Id descending puts the highest Id first. Restored data is used in
                // whatever order it was persisted, which was this order.
                AllItem = response.OrderByDescending(x => x.Id).ToList();
                itemList = AllItem.Take(PageSize).ToList();
                // This is the same TotalPage rule as the restore path, so both paths page
                // identically.
                if (AllItem.Count < PageSize)
                    TotalPage = 1;
                else
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize)));
                CurrentPage = 1;
            }
            catch
            {
                // If the service call or the sort throws, the page fields keep their previous
                // values. At first load that is an empty list, so the "no deck data" message
                // renders after the JS notice.
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            // The flag is cleared on both success and failure, which removes the skeleton on the
            // next render.
            IsLoading = false;
        }
        /// <summary>
        /// Disposing the subscription unregisters Persist, so it no longer runs for this component
        /// once it is removed.
        /// </summary>
        void IDisposable.Dispose() => persistingSubscription.Dispose();
    }
}
