/*
 * Lists the decks that use one skill in one gameplay mode, five decks per page, with all paging
 * done in memory. On initialization the component restores the full deck list from persisted
 * component state if it is there; otherwise it loads the list from the deck service and sorts it.
 * It registers a callback that saves the full list for a later render to restore. The render tree
 * draws a heading, a skeleton while loading, one DeckView per deck on the current page, and a
 * pager. Every pager button calls GoToPage, which takes a new slice of the full list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Majorsoft.Blazor.Components.Modal;
using System.Text.Json;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using Radzen;
using Radzen.Blazor;
using Microsoft.AspNetCore.Components.Authorization;
using InterfaceService.Services;
using ShareComponent.Shared.Skeleton;
using ShareLoading;
namespace ShareComponent.Shared;
public class ExampleDeckForSkill : ComponentBase, IDisposable
{
    #region[Query Data]
    /// <summary>
    /// Shown in the heading and passed to the deck service as the skill to search for.
    /// </summary>
    [Parameter] public string Skill { get; set; }
    /// <summary>
    /// Must not be null, because both headings call Replace on it. Hyphens become spaces in the
    /// headings, so "a-b" shows as "A B" in the title.
    /// </summary>
    [Parameter] public string gameplay { get; set; }
    #endregion
    #region[Pagging Data]
    /// <summary>
    /// AllItem holds the whole sorted result, while itemList holds only the decks for the current
    /// page. Only AllItem is persisted; itemList is always rebuilt from it.
    /// </summary>
    public List<Deck> AllItem = new List<Deck>();
    public List<Deck> itemList = new List<Deck>();
    /// <summary>
    /// Both values are 1-based and are set together whenever AllItem is loaded or restored.
    /// </summary>
    public int TotalPage;
    public int CurrentPage;
    public int PageSize = 5;
    #endregion
    /// <summary>
    /// Set to true only while GetData is waiting on the service.
    /// </summary>
    public bool IsLoading = false;
    /// <summary>
    /// Read from the current URL. It picks English or Vietnamese text and is passed on to each
    /// DeckView.
    /// </summary>
    public bool IsMetaDuelist = false;
    #region[DI]
    [Inject] private PersistentComponentState ApplicationState { get; set; }

    [Inject] private IDeckService _deckService { get; set; }

    [Inject] private NavigationManager NavigationManager { get; set; }

    [Inject] private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Kept so that Dispose can unregister the Persist callback.
    /// </summary>
    private PersistingComponentStateSubscription persistingSubscription;
    #endregion
    #region[Render]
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
        builder.AddContent(8, IsMetaDuelist ? "Decks used" : "Deck sử dụng Skill");
        builder.AddContent(9, " ");
        builder.AddContent(10, Skill);
        builder.AddContent(11, " ");
        builder.AddContent(12, IsMetaDuelist ? "in" : "trong");
        builder.AddContent(13, " ");
        builder.AddContent(14, gameplay.Replace("-", " ").ToUpper());
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "container-fluid deck-view-frame");
        builder.AddAttribute(18, "id", "deck-view-frame");
        // The skeleton is drawn above the deck list, not in its place, so any decks already loaded
        // still show while loading.
        if (IsLoading)
        {
            builder.OpenComponent<ExampleDeckSkeleton>(19);
            builder.CloseComponent();
        }
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "row mb-5 pb-5 justify-content-center");
        builder.AddAttribute(22, "id", "deck-view-frame");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "col-md-12 mb-5 pb-5");
        // A null or empty page falls through to the "no data" message, so a list with no decks
        // draws no pager.
        if (itemList != null && CollectionExtension.Any(itemList))
        {
            var decks = CollectionExtension.SpanLoop(itemList);
            foreach (var deck in decks)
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
            if (CollectionExtension.Any(itemList))
            {
                builder.OpenElement(32, "nav");
                builder.AddAttribute(33, "class", "d-flex justify-content-between pt-5 mt-2");
                builder.AddAttribute(34, "aria-label", "Page navigation");
                builder.OpenElement(35, "ul");
                builder.AddAttribute(36, "class", "pagination");
                // The jump-to-first button is hidden on page 1.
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
                // The previous-page button shows only when there is more than one page and the
                // current page is not the first.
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
                // On small screens only the static "current / total" text shows (d-sm-none). The
                // numbered links below carry d-none d-sm-block, so they show only on wider
                // screens.
                builder.OpenElement(50, "ul");
                builder.AddAttribute(51, "class", "pagination");
                builder.OpenElement(52, "li");
                builder.AddAttribute(53, "class", "page-item d-sm-none");
                builder.OpenElement(54, "span");
                builder.AddAttribute(55, "class", "page-link page-link-static");
                builder.AddContent(56, CurrentPage);
                builder.AddContent(57, " / ");
                builder.AddContent(58, TotalPage);
                builder.CloseElement();
                builder.CloseElement();
                // The leading ellipsis appears only when page 1 lies outside the two-page window
                // before the current page. For example, with 10 pages and current page 5, the
                // window is 3 to 7, so ellipses appear on both sides.
                if (TotalPage >= 6 && CurrentPage - 2 > 1)
                {
                    builder.AddMarkupContent(59, "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>");
                }
                for (int page = 1; page <= TotalPage; page++)
                {
                    // Copies the loop variable for the click lambdas. A C# for-loop variable is
                    // shared across iterations, so capturing page directly would make every link
                    // call GoToPage with TotalPage + 1.
                    int Pages = page;
                    // With fewer than six pages, every page number is drawn, and the current page
                    // is drawn as a non-clickable active item.
                    if (TotalPage < 6)
                    {
                        if (page == CurrentPage)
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
                        // With six or more pages, only the current page and up to two pages on
                        // each side are drawn. For example, with 8 pages and current page 1, pages
                        // 1 to 3 show, followed by the trailing ellipsis.
                        if (page == CurrentPage)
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
                        if (page <= CurrentPage + 2 && page >= CurrentPage - 2 && page != CurrentPage)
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
                // The trailing ellipsis appears when the last page lies beyond the window. With 10
                // pages this holds for current pages 1 through 7.
                if (TotalPage >= 6 && CurrentPage + 2 < TotalPage)
                {
                    builder.AddMarkupContent(86, "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>");
                }
                builder.CloseElement();
                builder.AddMarkupContent(87, "\n                        ");
                builder.OpenElement(88, "ul");
                builder.AddAttribute(89, "class", "pagination");
                // The next-page and last-page buttons share this condition, so both disappear on
                // the final page.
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
            // Shown when there are no decks for this skill and gameplay. Unlike the title, it does
            // not upper-case the gameplay text.
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "row");
            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "col text-center");
            builder.OpenElement(106, "h5");
            builder.AddContent(107, IsMetaDuelist ? "No recent deck data use" : "Không có dữ liệu Deck Mẫu được sử dụng Skill");
            builder.AddContent(108, " ");
            builder.AddContent(109, Skill);
            builder.AddContent(110, " trong ");
            builder.AddContent(111, gameplay.Replace("-", " "));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
    #endregion
    #region[Handle Persistance]
    /// <summary>
    /// Saves the full list, not just the current page, under the key that OnInitializedAsync reads
    /// back. A restored component can therefore page through every deck without calling the service
    /// again.
    /// </summary>
    private Task Persist()
    {
        ApplicationState.PersistAsJson("AllItemDeckForSkill", AllItem);
        return Task.CompletedTask;
    }
    #endregion
    #region Init
    protected override async Task OnInitializedAsync()
    {
        IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        // Registered before any data loads. The callback runs later, when the framework persists
        // state, and reads whatever AllItem holds at that time.
        persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

        // When restored state is found, the service is not called. Paging is then reset to page 1
        // with the same TotalPage rule that GetData uses.
        if (ApplicationState.TryTakeFromJson<List<Deck>>("AllItemDeckForSkill", out var restored))
        {
            IsLoading = false;
            AllItem = restored;
            itemList = AllItem.Take(PageSize).ToList();
            // Fewer than five decks, including none, gives one page. Otherwise the count is
            // divided by five and rounded up: 12 decks give 2.4, so 3 pages; exactly 5 decks give
            // 1 page.
            if (AllItem.Count < PageSize)
            {
                TotalPage = 1;
            }
            else
            {
                TotalPage = Convert.ToInt32(Math.Ceiling((Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize))));
            }
            CurrentPage = 1;
        }
        else
        {
            await this.GetData();
        }
    }

    /// <summary>
    /// Takes a new slice of AllItem for the requested page, with no range check. Page 3 of 12 decks
    /// skips 10 and takes the last 2, while a page past the end yields an empty slice. Because it
    /// runs through an EventCallback, the component re-renders after it returns. The page-1 branch
    /// gives the same result as skipping zero.
    /// </summary>
    public async Task GoToPage(int pageNumber)
    {
        if (pageNumber != 1)
        {
            int skipCount = (pageNumber - 1) * PageSize;
            itemList = AllItem.Skip(skipCount).Take(PageSize).ToList();
            CurrentPage = pageNumber;
        }
        else
        {
            itemList = AllItem.Take(PageSize).ToList();
            CurrentPage = 1;
        }
    }

    /// <summary>
    /// Fetches all decks for Skill and gameplay, orders them by descending Id so the highest Id
    /// comes first, and shows the first page. It also sets TotalPage and resets CurrentPage to 1.
    /// </summary>
    public async Task GetData()
    {
        IsLoading = true;
        try
        {
            var Result = await _deckService.GetDeckBySkill(Skill, gameplay);
            AllItem = Result.OrderByDescending(c => c.Id).ToList();
            itemList = AllItem.Take(PageSize).ToList();
            if (AllItem.Count < PageSize)
            {
                TotalPage = 1;
            }
            else
            {
                TotalPage = Convert.ToInt32(Math.Ceiling((Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize))));
            }
            CurrentPage = 1;
        }
        catch (Exception)
        {
            await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
        }
        // Runs after both success and failure, so the skeleton is removed either way.
        IsLoading = false;
    }
    #endregion 
    /// <summary>
    /// Unregisters the Persist callback so it is no longer called once the component is disposed.
    /// </summary>
    void IDisposable.Dispose()
    {
        persistingSubscription.Dispose();
    }
}
