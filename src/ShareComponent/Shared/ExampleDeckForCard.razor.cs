/*
 * Fetches the decks that use a given card in a given gameplay mode from the injected deck service
 * and shows them four per page with a pager, in English or another language. OnInitializedAsync
 * sets the language flag from the current URI and then calls GetData, which fills AllItem, sorts
 * it, cuts the first page into itemList and sets TotalPage and CurrentPage. BuildRenderTree draws
 * a title, a loading indicator while fetching, and then either the deck list with the pager or a
 * no-data message. Pager links call GoToPage, which re-slices AllItem into itemList.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ShareLoading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
namespace ShareComponent.Shared
{
    public class ExampleDeckForCard : ComponentBase
    {
        [Inject] IDeckService _deckService { get; set; }

        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        //DeckList Pagination
        public List<Deck> AllItem = new List<Deck>();
        /// <summary>
        /// Only the decks in this slice of AllItem are rendered; GoToPage replaces the list rather
        /// than changing it in place.
        /// </summary>
        public List<Deck> itemList = new List<Deck>();
        /// <summary>
        /// Set only in GetData, from AllItem's count and PageSize.
        /// </summary>
        public int TotalPage;
        public int CurrentPage;
        /// <summary>
        /// Drives both slicing and the page count: with 9 decks there are 3 pages, holding 4, 4 and
        /// 1 decks.
        /// </summary>
        public int PageSize = 4;
        public bool IsLoading; //Is genrating data
        /// <summary>
        /// Picks the English text over the other-language text in the title, the no-data message
        /// and each DeckView.
        /// </summary>
        public bool IsMetaDuelist;
        /// <summary>
        /// Shown through NameUltilities.RevertFixName, but passed to the deck service as given.
        /// </summary>
        [Parameter] public string CardName { get; set; }
        /// <summary>
        /// Hyphens become spaces for display, so "master-duel" shows as "MASTER DUEL" in the title;
        /// the no-data message does not uppercase it.
        /// </summary>
        [Parameter] public string gameplay { get; set; }

        /// <summary>
        /// Added after the current page number as visually hidden text for screen readers.
        /// </summary>
        private const string CurrentMarker = "<span class=\"visually-hidden\">(current)</span>";
        /// <summary>
        /// Carries d-none d-sm-block like the number links, so it hides on extra-small screens,
        /// where the static "x / y" item shows instead.
        /// </summary>
        private const string Ellipsis = "<li class=\"page-item d-none d-sm-block\"><a class=\"page-link\">...</a></li>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderTitle(builder);

            // The loading indicator is independent of the branch below, so during a fetch with an
            // empty itemList both it and the no-data wrapper render; RenderNoData leaves out its
            // message while IsLoading.
            if (IsLoading)
            {
                builder.OpenComponent<Loadding>(15);
                builder.CloseComponent();
            }

            // The null check comes first so the extension is never called on a null list.
            if (itemList != null && CollectionExtension.Any(itemList))
            {
                RenderDeckList(builder);
                RenderPagination(builder);
            }
            else
            {
                RenderNoData(builder);
            }
        }

        private void RenderTitle(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid mt-5 mb-5");
            builder.AddMarkupContent(2, "<br>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row mb-4");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col text-center");
            builder.OpenElement(7, "h3");
            // With the English flag the heading reads, for example, "Some Deck use <card> in
            // <GAMEPLAY>".
            builder.AddContent(8, IsMetaDuelist ? "Some Deck use" : "Một số Deck sử dụng");
            builder.AddContent(9, " ");
            builder.AddContent(10, NameUltilities.RevertFixName(CardName));
            builder.AddContent(11, " ");
            builder.AddContent(12, IsMetaDuelist ? "in" : "trong");
            builder.AddContent(13, " ");
            // The null-conditional cuts off the whole chain, so a null gameplay adds no text
            // instead of throwing in ToUpper.
            builder.AddContent(14, gameplay?.Replace("-", " ").ToUpper());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderDeckList(RenderTreeBuilder builder)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "container-fluid deck-view-frame");
            builder.AddAttribute(18, "id", "deck-view-frame");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "row mt-2 justify-content-center");
            builder.AddAttribute(21, "id", "deck-view-link-frame");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-12");
            // Sequence numbers 24 to 30 repeat on each pass, which is how the render tree expects
            // a loop body.
            foreach (var deck in itemList)
            {
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "row mt-2 mb-2");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "col");
                builder.OpenComponent<DeckView>(28);
                builder.AddComponentParameter(29, "IsMetaDuelist", IsMetaDuelist);
                builder.AddComponentParameter(30, "Deck", deck);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "container-fluid");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "row");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-md-6");
            builder.OpenElement(47, "nav");
            builder.AddAttribute(48, "class", "d-flex justify-content-between pt-5 mt-2");
            builder.AddAttribute(49, "aria-label", "Page navigation");

            // The first list holds the back arrows, the second the page numbers and the third the
            // forward arrows.
            builder.OpenElement(50, "ul");
            builder.AddAttribute(51, "class", "pagination");
            // First-page jump, shown on every page except page 1.
            if (CurrentPage != 1)
            {
                RenderArrowLink(builder, 52, 1, "<i class=\"ci-arrow-left\"></i><i class=\"ci-arrow-left me-2\"></i>");
            }
            if (TotalPage > 1 && CurrentPage != 1)
            {
                RenderArrowLink(builder, 58, CurrentPage - 1, "<i class=\"ci-arrow-left me-2\"></i>");
            }
            builder.CloseElement();

            builder.OpenElement(65, "ul");
            builder.AddAttribute(66, "class", "pagination");
            // This "current / total" item shows only on extra-small screens, where the number
            // links and ellipses are hidden.
            builder.OpenElement(67, "li");
            builder.AddAttribute(68, "class", "page-item d-sm-none");
            builder.OpenElement(69, "span");
            builder.AddAttribute(70, "class", "page-link page-link-static");
            builder.AddContent(71, CurrentPage);
            builder.AddContent(72, " / ");
            builder.AddContent(73, TotalPage);
            builder.CloseElement();
            builder.CloseElement();
            // With 6 or more pages, only pages within 2 of the current one get links. For example,
            // 10 pages on page 5 show "... 3 4 5 6 7 ...". On page 3, 3 - 2 is not above 1, so
            // pages 1 to 5 show with only a trailing ellipsis.
            if (TotalPage >= 6 && CurrentPage - 2 > 1)
            {
                builder.AddMarkupContent(74, Ellipsis);
            }
            for (int d = 1; d <= TotalPage; d++)
            {
                int page = d;
                if (page == CurrentPage)
                {
                    RenderCurrentPage(builder, 75);
                }
                else if (TotalPage < 6 || (page <= CurrentPage + 2 && page >= CurrentPage - 2))
                {
                    RenderNumberLink(builder, 82, page);
                }
            }
            if (TotalPage >= 6 && CurrentPage + 2 < TotalPage)
            {
                builder.AddMarkupContent(101, Ellipsis);
            }
            builder.CloseElement();

            builder.OpenElement(103, "ul");
            builder.AddAttribute(104, "class", "pagination");
            // Next and last links appear only when a later page exists.
            if (TotalPage > 1 && CurrentPage < TotalPage)
            {
                RenderArrowLink(builder, 105, CurrentPage + 1, "<i class=\"ci-arrow-right ms-2\"></i>");
            }
            if (TotalPage > 1 && CurrentPage < TotalPage)
            {
                RenderArrowLink(builder, 111, TotalPage, "<i class=\"ci-arrow-right ms-2\"></i><i class=\"ci-arrow-right\"></i>");
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence numbers from sequence to sequence+5. The callers' bases (52, 58, 105, 111)
        /// are six apart so their ranges never overlap.
        /// </summary>
        private void RenderArrowLink(RenderTreeBuilder builder, int sequence, int targetPage, string iconMarkup)
        {
            builder.OpenElement(sequence, "li");
            builder.AddAttribute(sequence + 1, "class", "page-item");
            builder.OpenElement(sequence + 2, "a");
            builder.AddAttribute(sequence + 3, "class", "page-link");
            // With this component as the receiver, the callback re-renders it after GoToPage
            // finishes. The lambda captures targetPage, so each link keeps its own target.
            builder.AddAttribute(sequence + 4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(targetPage)));
            builder.AddMarkupContent(sequence + 5, iconMarkup);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderNumberLink(RenderTreeBuilder builder, int sequence, int page)
        {
            builder.OpenElement(sequence, "li");
            builder.AddAttribute(sequence + 1, "class", "page-item d-none d-sm-block");
            builder.OpenElement(sequence + 2, "a");
            builder.AddAttribute(sequence + 3, "class", "page-link");
            builder.AddAttribute(sequence + 4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(page)));
            builder.AddContent(sequence + 5, page);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a span rather than a link, so the current page is not clickable; it uses
        /// sequence numbers sequence to sequence+6.
        /// </summary>
        private void RenderCurrentPage(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "li");
            builder.AddAttribute(sequence + 1, "class", "page-item active d-none d-sm-block");
            builder.AddAttribute(sequence + 2, "aria-current", "page");
            builder.OpenElement(sequence + 3, "span");
            builder.AddAttribute(sequence + 4, "class", "page-link");
            builder.AddContent(sequence + 5, CurrentPage);
            builder.AddMarkupContent(sequence + 6, CurrentMarker);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderNoData(RenderTreeBuilder builder)
        {
            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "row");
            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "class", "col text-center");
            // The wrapper is always emitted, but the message waits until loading ends, so "no
            // data" never shows while the fetch is still running.
            if (!IsLoading)
            {
                builder.OpenElement(121, "h5");
                builder.AddContent(122, IsMetaDuelist ? "No deck data that use" : "Không có dữ liệu Deck Mẫu sử dụng lá bài");
                builder.AddContent(123, " ");
                builder.AddContent(124, NameUltilities.RevertFixName(CardName));
                builder.AddContent(125, IsMetaDuelist ? " in " : " trong ");
                builder.AddContent(126, gameplay?.Replace("-", " "));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Set before the await, so any render that happens while GetData is pending already
            // uses the right language.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            await GetData();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
         
        }

        public async Task GoToPage(int pageNumber)
        {
            // Page n skips (n - 1) * PageSize decks: page 3 skips 8 and takes the 9th to 12th.
            // There is no range check, so a page past the end yields an empty itemList and the
            // no-data message.
            if (pageNumber != 1)
            {
                var skipCount = (pageNumber - 1) * PageSize;
                itemList = AllItem.Skip(skipCount).Take(PageSize).ToList();
                CurrentPage = pageNumber;
            }
            else
            {
                itemList = AllItem.Take(PageSize).ToList();
                CurrentPage = 1;
            }
        }

        public async Task GetData()
        {
            // Any exception from the service call or the sort is swallowed and reported through
            // the JavaScript function SomethingWentWrong. AllItem and itemList then keep their
            // earlier values, empty on first load, so the no-data message appears.
            IsLoading = true;
            try
            {
                var list = await _deckService.GetDeckByCardName(CardName, gameplay);
                // Ordered with the highest Id first, so page 1 holds the highest Ids.
                AllItem =list.OrderByDescending(c=>c.Id)
                    
                    .ToList();



                itemList = AllItem.Take(PageSize).ToList();

                // This branch also covers zero decks, so an empty result still reports one page.
                if (AllItem.Count < PageSize)
                {
                    TotalPage = 1;
                }
                else
                {
                    // Decimal division keeps the fraction for the ceiling: 9 / 4 = 2.25 gives 3
                    // pages, while 8 / 4 gives exactly 2.
                    TotalPage = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(AllItem.Count) / Convert.ToDecimal(PageSize)));
                }

                // Matches the first-page slice taken above.
                CurrentPage = 1;
            }
            catch
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }

            // Runs whether or not the fetch failed, so the loading indicator always clears and the
            // component redraws with the new data or the no-data message.
            IsLoading = false;
            StateHasChanged();
        }
    }
}
