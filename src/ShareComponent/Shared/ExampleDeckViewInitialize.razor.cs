/*
 * Shows a deck's main, extra and side cards as a grid of card tiles, plus a modal with one card's
 * details. After the first render, GetData fetches the deck's cards through the card service and
 * groups them into DeckCard. DeckCard's counts then decide which sections appear, and whether each
 * card is drawn once with a count badge or repeated once per copy. Clicking a tile calls
 * OpenModal, which asks the browser for its screen width; only on narrow screens does it store the
 * card in currentCard and open the dialog captured during rendering. The dialog's close button
 * calls CloseModal.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ShareLoading;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class ExampleDeckViewInitialize : ComponentBase
    {
        [Inject]
        private IDeckService _deckService { get; set; }
        [Inject]
        private ICardService _cardService { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Parameter]
        public Deck Deck { get; set; } = new Deck();
        /// <summary>
        /// Modal settings below are passed to the ModalDialog as attributes when the tree is built,
        /// so changing them only takes effect on the next render.
        /// </summary>
        private double _overlayOpacity = 0.3;
        private bool _modalAnimate = false;
        private double _modalWitdth = 800;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalCentered = true;
        private bool _modalShowClose = true;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so OpenModal and CloseModal depend on
        /// the component having rendered at least once.
        /// </summary>
        private ModalDialog _dialog;

        [Parameter]
        public int DeckId { get; set; }
        [Parameter]

        public bool LeftAlign { get; set; }
        [Parameter]
        public string GameplayRarity { get; set; }

        /// <summary>
        /// Card shown inside the modal; OpenModal assigns it before opening, and RenderModalContent
        /// passes it to CardModal.
        /// </summary>
        public Card currentCard = new Card();

        public string DeckCountOverview
        {
            get
            {
                // Each part is added only for a non-zero count, so counts of 40, 0 and 15 give
                // "Main: 40 Side: 15". When main is zero the text starts with a space, as in "
                // Extra: 15". All zero gives an empty string, which hides the count line in
                // BuildRenderTree.
                StringBuilder countNumber = new StringBuilder(string.Empty);
                if (DeckCard.MainDeckCount != 0)
                {
                    countNumber.Append($"Main: {DeckCard.MainDeckCount}");
                }

                if (DeckCard.ExtraDeckCount != 0)
                {
                    countNumber.Append($" Extra: {DeckCard.ExtraDeckCount}");
                }

                if (DeckCard.SideDeckCount != 0)
                {
                    countNumber.Append($" Side: {DeckCard.SideDeckCount}");
                }

                return countNumber.ToString();
            }
        }
        public async Task OpenModal(Card card)
        {
            // Depends on a JavaScript function named GetScreenWidth being defined on the page.
            var screenWidth = await JSRuntime.InvokeAsync<double>("GetScreenWidth");
            // Only screens narrower than 768 open the modal: a width of 375 opens it, while 1024
            // leaves the click with no effect here.
            if (screenWidth < 768)
            {
                currentCard = card;
                await _dialog.Open();
            }
        }
        /// <summary>
        /// Replaced by GetData once the cards are loaded; its counts and lists drive the layout
        /// below.
        /// </summary>
        public DeckCardModel DeckCard = new DeckCardModel();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (IsLoadding)
            {
                __builder.OpenComponent<Loadding>(0);
                __builder.CloseComponent();
            }
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "row mb-4");
            __builder.AddAttribute(3, "style", "padding:4px;");
            // The card area needs both the main and extra lists plus a deck with a non-zero Id,
            // the same Id condition GetData uses before fetching.
            if (DeckCard?.MainCards != null && DeckCard?.ExtraCards != null && Deck != null && Deck.Id != 0)
            {
                __builder.OpenElement(4, "div");
                __builder.AddAttribute(5, "class", "col-md");
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "class", "row");
                __builder.OpenElement(8, "div");
                __builder.AddAttribute(9, "class", "col-md");
                if (!string.IsNullOrEmpty(DeckCountOverview))
                {
                    __builder.OpenElement(10, "div");
                    __builder.AddAttribute(11, "class", "row pt-0");
                    __builder.OpenElement(12, "div");
                    __builder.AddAttribute(13, "class", "col p-0 m-0");
                    __builder.AddAttribute(14, "style", "text-align: right;");
                    __builder.OpenElement(15, "p");
                    __builder.AddAttribute(16, "class", "m-0");
                    __builder.AddAttribute(17, "style", "font-size: small;");
                    __builder.AddContent(18, DeckCountOverview);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                if (DeckCard.MainDeckCount > 0)
                {
                    // Regions give the helper its own sequence-number space, so the numbers inside
                    // RenderCardGroup and RenderCard don't clash with the ones used here.
                    __builder.OpenRegion(19);
                    // Compact mode is used for large main decks (over 30 cards) or Rush Duel
                    // decks: each distinct card appears once with a count badge instead of once
                    // per copy.
                    RenderCardGroup(__builder, DeckCard.MainCards, DeckCard.MainDeckCount > 30 || Deck.GameplayType.Slug.isRushDuel());
                    __builder.CloseRegion();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                if (DeckCard.ExtraDeckCount > 0)
                {
                    __builder.OpenElement(20, "div");
                    __builder.AddAttribute(21, "class", "row mt-1");
                    __builder.OpenElement(22, "div");
                    __builder.AddAttribute(23, "class", "col-md");
                    __builder.OpenRegion(24);
                    // The extra group reuses the main deck's condition, so its display mode always
                    // matches the main group's.
                    RenderCardGroup(__builder, DeckCard.ExtraCards, DeckCard.MainDeckCount > 30 || Deck.GameplayType.Slug.isRushDuel());
                    __builder.CloseRegion();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                if (DeckCard.SideCards?.Any() == true)
                {
                    __builder.OpenElement(25, "div");
                    __builder.AddAttribute(26, "class", "row mt-1");
                    __builder.OpenElement(27, "div");
                    __builder.AddAttribute(28, "class", "col-md");
                    __builder.AddAttribute(29, "style", "padding: 15px;padding-top:0;");
                    // If SideDeckCardIDList is null, the side row's wrapper divs still render but
                    // stay empty.
                    if (Deck.SideDeckCardIDList != null && DeckCard.SideCards != null && DeckCard.SideCards.Count > 0)
                    {
                        __builder.OpenRegion(30);
                        // The side deck switches to count badges on its own threshold of more than
                        // 12 cards.
                        RenderCardGroup(__builder, DeckCard.SideCards, DeckCard.SideDeckCount > 12);
                        __builder.CloseRegion();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();

            // modal
            __builder.OpenComponent<ModalDialog>(31);
            __builder.AddAttribute(32, "OverlayOpacity", _overlayOpacity);
            __builder.AddAttribute(33, "Width", _modalWitdth);
            __builder.AddAttribute(34, "CloseOnOverlayClick", _modalCloseOnClick);
            __builder.AddAttribute(35, "CloseOnEscapeKey", _modalCloseOnEsc);
            __builder.AddAttribute(36, "Focus", _modalFocus);
            __builder.AddAttribute(37, "Animate", _modalAnimate);
            __builder.AddAttribute(38, "Centered", _modalCentered);
            __builder.AddAttribute(39, "ShowCloseButton", _modalShowClose);
            // The modal header text is fixed markup; the body comes from RenderModalContent.
            __builder.AddAttribute(40, "Header", (RenderFragment)(header => header.AddMarkupContent(0, "<h4>Thông tin lá bài</h4>")));
            __builder.AddAttribute(41, "Content", (RenderFragment)RenderModalContent);
            __builder.AddComponentReferenceCapture(42, value => _dialog = (ModalDialog)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// With showCount false, a card whose Count is 3 yields three identical tiles; with true,
        /// it yields one tile carrying the number 3.
        /// </summary>
        private void RenderCardGroup(RenderTreeBuilder __builder, List<YGOVN2.Shared.DeckCard> cards, bool showCount)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "row pb-lg-0 pb-2 pt-2");
            __builder.AddAttribute(2, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;");
            foreach (var card in cards)
            {
                if (showCount)
                {
                    RenderCard(__builder, card, true);
                }
                else
                {
                    for (int i = 0; i < card.Count; i++)
                    {
                        RenderCard(__builder, card, false);
                    }
                }
            }
            __builder.CloseElement();
        }

        private void RenderCard(RenderTreeBuilder __builder, YGOVN2.Shared.DeckCard card, bool showCount)
        {
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "col-2");
            __builder.AddAttribute(5, "style", "padding-left: 2px; padding-right: 2px;margin-bottom:2px;");
            // The lambda captures this card, so each tile opens the modal for its own card.
            __builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(card.Card)));
            __builder.OpenComponent<CardView>(7);
            // A non-empty GameplayRarity parameter overrides the deck's gameplay slug; otherwise
            // the slug is used, or null if Deck or GameplayType is missing.
            __builder.AddAttribute(8, "GameplayRarity", string.IsNullOrEmpty(GameplayRarity) ? Deck?.GameplayType?.Slug : GameplayRarity);
            // The Styling string is handed to CardView as its TextAligh attribute.
            __builder.AddAttribute(9, "TextAligh", Styling);
            __builder.AddAttribute(10, "Card", card.Card);
            if (showCount)
            {
                __builder.AddAttribute(11, "NumberOfCard", card.Count);
            }
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        private void RenderModalContent(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "container-fluid");
            __builder.AddAttribute(2, "style", "padding:4px");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "row pb-2");
            __builder.AddAttribute(5, "style", "height: 78vh;overflow-y:scroll;overflow-x:hidden;");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "col");
            __builder.AddAttribute(8, "style", "padding: 5px;");
            __builder.OpenComponent<CardModal>(9);
            __builder.AddAttribute(10, "GameplayRarity", string.IsNullOrEmpty(GameplayRarity) ? Deck?.GameplayType?.Slug : GameplayRarity);
            __builder.AddAttribute(11, "Card", currentCard);
            __builder.CloseComponent();
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "class", "row");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "col");
            __builder.OpenElement(16, "button");
            __builder.AddAttribute(17, "class", "btn btn-secondary btn-block");
            // The button closes the dialog through CloseModal, as well as the overlay click and
            // Escape key enabled by the fields above.
            __builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
            __builder.AddMarkupContent(19, "Đóng");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        public string Styling
        {
            get
            {
                // With LeftAlign, the styling anchors from the right, using a larger offset (120%
                // instead of 112%) in the same compact mode used for the main group.
                if (LeftAlign)
                {
                    if (DeckCard.MainDeckCount > 30 || Deck.GameplayType.Slug.isRushDuel())
                    {
                        return "width: 48vw;bottom: -55%;right: 120%;left: unset;";
                    }
                    return "width: 48vw;bottom: -55%;right: 112%;left: unset;";
                }
                return "width: 48vw;bottom: -55%;left: 180%;";
            }
        }

        /// <summary>
        /// Data loads only once, after the first render, so later changes to the Deck parameter are
        /// not fetched again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await GetData();
            }
        }

        public bool IsLoadding;
        public async Task GetData()
        {
            IsLoadding = true;
            if (Deck != null && Deck.Id != 0)
            {
                var cards = await _cardService.GetListCardByDeckId(Deck.Id);
                // GetDeckCard combines the fetched cards with the deck's main and side ID lists
                // into grouped counts and lists.
                DeckCard = cards.GetDeckCard(Deck.CardIDList, Deck.SideDeckCardIDList);
            }
            IsLoadding = false;
            // Needed because the data arrives after the first render; without it the fetched cards
            // would not appear until something else caused a rerender.
            StateHasChanged();
        }

        public async Task CloseModal()
        {
            await _dialog.Close();
        }
    }
}
