/*
 * Renders a deck's cards as a Blazor component whose markup is built by hand in BuildRenderTree.
 * The data is either restored from persisted component state or loaded through the card service.
 * OnInitializedAsync registers Persist, then tries to take the deck, the DeckCardModel and the
 * distinct card list from PersistentComponentState under DeckId-based keys, and calls GetData only
 * when any of the three is missing. BuildRenderTree shows a skeleton while IsLoadding is set.
 * Otherwise it shows the main, extra and side boxes, then one hidden quick-view modal per distinct
 * card and, when the deck has UR entries, a UR modal. The modals are opened and closed by browser
 * functions named in plain onclick attribute strings, keyed by card or deck id.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using ShareComponent.Shared.Skeleton;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class ExampleDeckView : ComponentBase, IDisposable
    {
        /// <summary>
        /// Border and background shared by every card box in BuildCardBox and by the card grid in
        /// the UR modal, so changing it restyles both.
        /// </summary>
        private const string CardBoxStyle = "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;";
        /// <summary>
        /// Fixed-height vertical scroll area used by both the card quick view and the UR quick
        /// view; each container also gets an id built from the card or deck id.
        /// </summary>
        private const string ScrollContainerStyle = "height: 78vh;overflow-y: scroll; overflow-x: hidden;";

        [Inject]
        private PersistentComponentState ApplicationState { get; set; }
        [Inject] private IDeckService _deckService { get; set; }
        [Inject] private ICardService _cardService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Used only to build the persisted-state keys. GetData loads by Deck.Id instead, so
        /// restored state is matched by DeckId while fresh loads follow the Deck parameter.
        /// </summary>
        [Parameter] public int DeckId { get; set; }
        [Parameter]
        public bool LeftAlign { get; set; }
        /// <summary>
        /// Rarity slug passed to card views. BuildCardBox falls back to the deck's gameplay slug
        /// when it is null or empty, while the card quick view passes it through as given.
        /// </summary>
        [Parameter] public string GameplayRarity { get; set; }
        /// <summary>
        /// Set in OnInitializedAsync from the current URI. It picks English or Vietnamese labels
        /// and is passed on to the modal components.
        /// </summary>
        public bool IsMetaDuelist;

        /// <summary>
        /// Label placed before the UR count: the Vietnamese word unless IsMetaDuelist is set, then
        /// "Need".
        /// </summary>
        public string DisplayURNeed
        {
            get
            {
                if (!IsMetaDuelist)
                {
                    return "Cần";
                }
                return "Need";
            }
        }

        /// <summary>
        /// Joins the non-zero section counts; for example, main 40, extra 15 and side 0 give "Main:
        /// 40 Extra: 15". With main at 0 the text starts with a space, and with all three at 0 it
        /// is empty, which makes BuildRenderTree skip the overview row.
        /// </summary>
        public string DeckCountOverview
        {
            get
            {
                string stringval;
                stringval = string.Empty;
                if (DeckCard.MainDeckCount != 0)
                {
                    stringval = $"Main: {DeckCard.MainDeckCount}";
                }
                if (DeckCard.ExtraDeckCount != 0)
                {
                    stringval += $" Extra: {DeckCard.ExtraDeckCount}";
                }
                if (DeckCard.SideDeckCount != 0)
                {
                    stringval += $" Side: {DeckCard.SideDeckCount}";
                }
                return stringval;
            }
        }

        /// <summary>
        /// The parent's value is replaced by the restored deck when persisted state is found, so
        /// after initialization this may not be the instance the parent passed.
        /// </summary>
        [Parameter] public Deck Deck { get; set; } = new Deck();
        /// <summary>
        /// Starts as an empty model so that render-time reads of counts and lists have an object to
        /// read before any data arrives.
        /// </summary>
        public DeckCardModel DeckCard { get; set; } = new DeckCardModel();
        /// <summary>
        /// Distinct cards of the deck; BuildRenderTree gives each one its own quick-view modal.
        /// </summary>
        public List<Card> DistinctCard { get; set; }
        /// <summary>
        /// True only while GetData awaits the card service; BuildRenderTree renders the skeleton
        /// during that window.
        /// </summary>
        public bool IsLoadding;
        /// <summary>
        /// Fetches the deck's distinct cards by Deck.Id and derives the section grouping from the
        /// deck's id lists and gameplay slug. With a null deck or an Id of zero nothing is fetched,
        /// and both properties keep their current values.
        /// </summary>
        public async Task GetData()
        {
            // Set before the await so that the render Blazor performs when OnInitializedAsync
            // first yields shows the skeleton instead of empty boxes.
            IsLoadding = true;
            if (Deck != null && Deck.Id != default)
            {
                //Card
                DistinctCard = await _cardService.GetListCardByDeckId(Deck.Id);
                // GetDeckCard receives the main and side id lists and the gameplay slug. Its
                // result supplies every count and card list the render methods read.
                DeckCard = DistinctCard.GetDeckCard(Deck.CardIDList, Deck.SideDeckCardIDList, Deck.GameplayType.Slug);
            }
            IsLoadding = false;
        }

        protected override async Task OnInitializedAsync()
        {
            // Read only here, so later URI changes within the same component instance do not
            // change the labels.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // Registers Persist so the three values are written when the framework persists
            // component state, for example at the end of prerendering. The subscription is
            // released in Dispose.
            persistingSubscription =
                ApplicationState.RegisterOnPersisting(Persist);

            // The single & evaluates all three TryTakeFromJson calls, so every key is taken even
            // when an earlier one is missing. The restored values are used only when all three
            // succeed. For DeckId 5 the keys are "ExampleDeckView-5", "DeckCard-5" and
            // "DistinctCard-5", and they must match those written in Persist.
            if (ApplicationState.TryTakeFromJson<Deck>(
                         $"{nameof(ExampleDeckView)}-{DeckId}", out var restoredData) &
                        ApplicationState.TryTakeFromJson<DeckCardModel>(
                         $"{nameof(DeckCard)}-{DeckId}", out var restoredDeckCard) &
                        ApplicationState.TryTakeFromJson<List<Card>>(
                         $"{nameof(DistinctCard)}-{DeckId}", out var restoredDistinctCard))
            {
                IsLoadding = false;
                Deck = restoredData;
                DeckCard = restoredDeckCard;
                DistinctCard = restoredDistinctCard;
                // Returns without calling GetData, so a restored render needs no service call.
                return;
            }

            // Reached when any of the three keys was missing, as on a render with no persisted
            // state to restore.
            await GetData();
        }

        /// <summary>
        /// Writes the same three keys that OnInitializedAsync reads. PersistAsJson is synchronous,
        /// so a completed task is returned.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson($"{nameof(ExampleDeckView)}-{DeckId}", Deck);

            ApplicationState.PersistAsJson($"{nameof(DeckCard)}-{DeckId}", DeckCard);

            ApplicationState.PersistAsJson($"{nameof(DistinctCard)}-{DeckId}", DistinctCard);

            return Task.CompletedTask;
        }

        /// <summary>
        /// CSS passed to each CardView as TextAligh. With LeftAlign it positions to the left, with
        /// a larger right offset when the box is grouped (the same test BuildCardBox uses); without
        /// it, it positions to the right.
        /// </summary>
        public string Styling
        {
            get
            {
                if (LeftAlign)
                {
                    if (DeckCard.MainDeckCount > 30 || Deck.GameplayType.Slug.isRushDuel())
                    {
                        return "width: 48vw;bottom: -55%;right: 120%;left: unset;";
                    }
                    else
                    {
                        return "width: 48vw;bottom: -55%;right: 112%;left: unset;";
                    }
                }
                else
                {
                    return "width: 48vw;bottom: -55%;left: 200%;";
                }
            }
        }

        /// <summary>
        /// Sequence numbers are literal constants per call site so Blazor's diff can match frames
        /// across renders; the helper methods and loops reuse their own numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // While loading, only the skeleton is emitted; no deck row and no modals are rendered.
            if (IsLoadding)
            {
                builder.OpenComponent<ExampleDeckViewSkeleton>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row mb-4");
            builder.AddAttribute(3, "style", "padding:4px;padding-top:0;");
            // Card boxes are emitted only when the main and extra lists exist and the deck has an
            // id; otherwise the outer row is rendered empty.
            if (DeckCard.MainCards != null && DeckCard.ExtraCards != null && Deck != null && Deck.Id != 0)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "col-md");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "col-md");
                if (!string.IsNullOrEmpty(DeckCountOverview))
                {
                    BuildOverview(builder);
                }
                // The main box is skipped when the main count is zero, but the overview row above
                // it can still render.
                if (DeckCard.MainDeckCount > 0)
                {
                    BuildCardBox(builder, DeckCard.MainCards);
                }
                builder.CloseElement();
                builder.CloseElement();

                // The extra box gets its own row, and only when extra cards are counted.
                if (DeckCard.ExtraDeckCount > 0)
                {
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "row mt-1");
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "col-md");
                    BuildCardBox(builder, DeckCard.ExtraCards);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // The outer side row needs side entries. The inner box additionally needs the
                // deck's side id list, so the row can render without a box.
                if (DeckCard.SideCards != null && DeckCard.SideCards.Any())
                {
                    builder.OpenElement(14, "div");
                    builder.AddAttribute(15, "class", "row mt-1");
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "col-md");
                    builder.AddAttribute(18, "style", "padding: 15px;padding-top:0;");
                    if (Deck.SideDeckCardIDList != null && DeckCard.SideCards != null && DeckCard.SideCards.Count > 0)
                    {
                        BuildCardBox(builder, DeckCard.SideCards);
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }
            builder.CloseElement();

            // The modals sit outside the deck row, one per distinct card, hidden with d-none. The
            // card box tiles open them through openCardQuickView with the card id.
            foreach (var card in DistinctCard.SpanLoop())
            {
                BuildCardQuickView(builder, card);
            }

            // The UR modal and one CardModalDialog per UR entry render only when UR entries exist,
            // which is the same condition that shows the UR link in BuildOverview.
            if (DeckCard.URCards != null && DeckCard.URCards.Any())
            {
                BuildURQuickView(builder);
                foreach (var urCard in DeckCard.URCards.SpanLoop())
                {
                    builder.OpenComponent<CardModalDialog>(19);
                    builder.AddComponentParameter(20, "Card", urCard.Card);
                    builder.AddComponentParameter(21, "Gameplay", Deck.GameplayType.Slug);
                    builder.AddComponentParameter(22, "IsMetaDuelist", IsMetaDuelist);
                    builder.CloseComponent();
                }
            }
        }

        /// <summary>
        /// The left column shows the UR need count only when UR entries exist. Below the lg
        /// breakpoint it is a link calling openURQuickView with the deck id; from lg up it is text
        /// with a tooltip card grid. The right column always shows DeckCountOverview.
        /// </summary>
        private void BuildOverview(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row pt-0");
            if (DeckCard.URCards != null && DeckCard.URCards.Any())
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col p-0 m-0");
                builder.AddAttribute(4, "style", "text-align: left;");

                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "d-lg-none");
                builder.OpenElement(7, "a");
                builder.AddAttribute(8, "class", "d-lg-none nav-link-style m-0");
                builder.AddAttribute(9, "style", "font-size: small;");
                // A plain onclick string, not a Blazor event callback, so the browser runs the
                // named script function directly and no .NET handler is involved.
                builder.AddAttribute(10, "onclick", $"openURQuickView({Deck.Id})");
                builder.AddContent(11, DisplayURNeed);
                builder.AddContent(12, " ");
                builder.AddContent(13, DeckCard.URCardsCount);
                builder.AddContent(14, " UR");
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "d-none d-lg-block");
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "tooltip-special");
                builder.AddAttribute(19, "style", "border-bottom:none;");
                builder.OpenElement(20, "p");
                builder.AddAttribute(21, "class", "m-0");
                builder.AddAttribute(22, "style", "font-size: small;");
                builder.AddContent(23, DisplayURNeed);
                builder.AddContent(24, " ");
                builder.AddContent(25, DeckCard.URCardsCount);
                builder.AddContent(26, " UR");
                builder.CloseElement();

                builder.OpenElement(27, "span");
                builder.AddAttribute(28, "class", "tooltiptext-special-deck tooltip-right text-center");
                builder.AddAttribute(29, "style", "top:-23vh;left: 130px;width: 26vw;");
                if (DeckCard.URCards != null)
                {
                    BuildURTooltipCards(builder);
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "col p-0 m-0");
            builder.AddAttribute(32, "style", "text-align: right;");
            builder.OpenElement(33, "p");
            builder.AddAttribute(34, "class", "m-0");
            builder.AddAttribute(35, "style", "font-size: small;");
            builder.AddContent(36, DeckCountOverview);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the UR card grid inside the large-screen tooltip. With more than six UR entries,
        /// each entry becomes one tile carrying NumberOfCard; with six or fewer, each copy gets its
        /// own tile. For example, entries with counts 3, 2 and 1 give six plain tiles, while seven
        /// single-copy entries give seven badged tiles.
        /// </summary>
        private void BuildURTooltipCards(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-md");
            builder.AddAttribute(4, "style", "padding:0px 20px;padding-bottom:0;");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-2");
            builder.AddAttribute(7, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;");
            foreach (var urCard in DeckCard.URCards.SpanLoop())
            {
                if (DeckCard.URCards.Count > 6)
                {
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "col-2");
                    builder.AddAttribute(10, "style", "margin-bottom: -5%; padding-left: 2px; padding-right: 2px;");
                    builder.OpenComponent<CardViewDeckView>(11);
                    builder.AddComponentParameter(12, "GameplayRarity", Deck.GameplayType.Slug);
                    builder.AddComponentParameter(13, "Card", urCard.Card);
                    builder.AddComponentParameter(14, "NumberOfCard", urCard.Count);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                else
                {
                    for (int copy = 0; copy < urCard.Count; copy++)
                    {
                        builder.OpenElement(15, "div");
                        builder.AddAttribute(16, "class", "col-2");
                        builder.AddAttribute(17, "style", "margin-bottom: 1%; padding-left: 2px; padding-right: 2px;");
                        builder.OpenComponent<CardViewDeckView>(18);
                        builder.AddComponentParameter(19, "GameplayRarity", Deck.GameplayType.Slug);
                        builder.AddComponentParameter(20, "Card", urCard.Card);
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The box is grouped when the main deck exceeds 30 cards or isRushDuel() is true for the
        /// slug; the test uses the main count even for the extra and side boxes. When grouped, a
        /// card with Count 3 is one tile with NumberOfCard 3; otherwise it is three identical tiles
        /// without a count.
        /// </summary>
        private void BuildCardBox(RenderTreeBuilder builder, List<YGOVN2.Shared.DeckCard> cards)
        {
            bool grouped = DeckCard.MainDeckCount > 30 || Deck.GameplayType.Slug.isRushDuel();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row pb-lg-0 pb-2 pt-2");
            builder.AddAttribute(2, "style", CardBoxStyle);
            foreach (var deckCard in cards.SpanLoop())
            {
                int copies = grouped ? 1 : deckCard.Count;
                for (int copy = 0; copy < copies; copy++)
                {
                    builder.OpenElement(3, "div");
                    builder.AddAttribute(4, "class", "col-2");
                    builder.AddAttribute(5, "style", "padding-left: 2px; padding-right: 2px;margin-bottom:2px;");
                    // Opens the modal with the id "quick-view-card-" plus this card id, which
                    // BuildCardQuickView renders for each distinct card.
                    builder.AddAttribute(6, "onclick", "openCardQuickView(" + deckCard.Card.CardId.ToString() + ")");
                    builder.OpenComponent<CardView>(7);
                    // A null or empty GameplayRarity falls back to the deck's slug, with
                    // null-conditionals guarding a missing deck or gameplay type on this path.
                    builder.AddComponentParameter(8, "GameplayRarity", string.IsNullOrEmpty(GameplayRarity) ? Deck?.GameplayType?.Slug : GameplayRarity);
                    builder.AddComponentParameter(9, "TextAligh", Styling);
                    builder.AddComponentParameter(10, "Card", deckCard.Card);
                    if (grouped)
                    {
                        builder.AddComponentParameter(11, "NumberOfCard", deckCard.Count);
                    }
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Hidden modal for one card, with the id "quick-view-card-{CardId}" and a scroll container
        /// "quick-view-card-scroll-container-{CardId}". Both close controls call closeCardQuickView
        /// with the same id.
        /// </summary>
        private void BuildCardQuickView(RenderTreeBuilder builder, Card card)
        {
            string cardId = card.CardId.ToString();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-quick-view modal d-none");
            builder.AddAttribute(2, "style", "padding-left: 0;");
            builder.AddAttribute(3, "id", "quick-view-card-" + cardId);
            builder.AddAttribute(4, "tabindex", "-1");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "modal-dialog modal-xl");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "modal-content");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "modal-header");
            builder.OpenElement(11, "button");
            builder.AddAttribute(12, "class", "btn-close");
            builder.AddAttribute(13, "style", "background-color: white;");
            builder.AddAttribute(14, "type", "button");
            builder.AddAttribute(15, "onclick", "closeCardQuickView(" + cardId + ")");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "modal-body");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "container-fluid");
            builder.AddAttribute(20, "style", "padding: 0;");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row pb-2");
            builder.AddAttribute(23, "id", "quick-view-card-scroll-container-" + cardId);
            builder.AddAttribute(24, "style", ScrollContainerStyle);
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col");
            builder.AddAttribute(27, "style", "padding: 3px;");

            builder.OpenComponent<CardModal>(28);
            builder.AddComponentParameter(29, "Card", card);
            // Passes GameplayRarity as given, without the deck-slug fallback that BuildCardBox
            // applies.
            builder.AddComponentParameter(30, "GameplayRarity", GameplayRarity);
            builder.AddComponentParameter(31, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "row");
            // An empty column that pushes the close button to the right on medium and wider
            // screens.
            builder.AddMarkupContent(34, "<div class=\"col-md-5\"></div>");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "col-md");
            builder.OpenElement(37, "button");
            builder.AddAttribute(38, "class", "btn btn-secondary btn-block");
            builder.AddAttribute(39, "onclick", "closeCardQuickView(" + cardId + ")");
            builder.AddContent(40, IsMetaDuelist ? "Close" : "Đóng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Seven closes unwind the column, scroll row, container, body, content, dialog and
            // modal opened above; the count must stay equal to the opens.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Hidden modal "quick-view-ur-{DeckId}" that lists each UR entry once with its copy count.
        /// Clicking a tile calls openCardQuickViewTop with the card id, and both close controls
        /// call closeURQuickView with the deck id.
        /// </summary>
        private void BuildURQuickView(RenderTreeBuilder builder)
        {
            string deckId = Deck.Id.ToString();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-quick-view modal d-none");
            builder.AddAttribute(2, "style", "padding-left: 0;");
            builder.AddAttribute(3, "id", "quick-view-ur-" + deckId);
            builder.AddAttribute(4, "tabindex", "-1");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "modal-dialog modal-xl");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "modal-content");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "modal-header");
            builder.OpenElement(11, "h4");
            builder.AddAttribute(12, "class", "modal-title product-title");
            builder.OpenElement(13, "a");
            builder.AddAttribute(14, "data-bs-toggle", "tooltip");
            builder.AddAttribute(15, "data-bs-placement", "right");
            builder.AddContent(16, DisplayURNeed);
            builder.AddContent(17, " ");
            builder.AddContent(18, DeckCard.URCardsCount);
            // Added as markup so the arrow icon is emitted as HTML rather than as escaped text.
            builder.AddMarkupContent(19, " UR<i class=\"ci-arrow-right fs-lg ms-2\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "class", "btn-close");
            builder.AddAttribute(22, "style", "background-color: white;");
            builder.AddAttribute(23, "type", "button");
            builder.AddAttribute(24, "onclick", "closeURQuickView(" + deckId + ")");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "modal-body");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "container-fluid");
            builder.AddAttribute(29, "style", "padding: 0;");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row pb-2");
            builder.AddAttribute(32, "id", "quick-view-ur-scroll-container-" + deckId);
            builder.AddAttribute(33, "style", ScrollContainerStyle);
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "col");
            builder.AddAttribute(36, "style", "padding: 3px;");

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "row");
            builder.AddAttribute(39, "style", "margin:0 -2px;");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col-md");
            builder.AddAttribute(42, "style", "padding:0 4%;");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "row pt-2 pb-2");
            builder.AddAttribute(45, "style", CardBoxStyle);
            foreach (var urCard in DeckCard.URCards.SpanLoop())
            {
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "col-2");
                builder.AddAttribute(48, "onclick", "openCardQuickViewTop(" + urCard.Card.CardId.ToString() + ")");
                builder.AddAttribute(49, "style", "padding-left: 2px; padding-right: 2px;padding-bottom: 2px;");
                builder.OpenComponent<CardView>(50);
                builder.AddComponentParameter(51, "GameplayRarity", Deck.GameplayType.Slug);
                builder.AddComponentParameter(52, "Card", urCard.Card);
                builder.AddComponentParameter(53, "NumberOfCard", urCard.Count);
                builder.CloseComponent();
                builder.CloseElement();
            }
            // Closes the card grid row, its col-md and the wrapping row, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "row mt-2 justify-content-center");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "col-12 text-center");
            builder.OpenElement(58, "button");
            builder.AddAttribute(59, "class", "btn btn-secondary btn-block");
            builder.AddAttribute(60, "type", "button");
            builder.AddAttribute(61, "onclick", "closeURQuickView(" + deckId + ")");
            builder.AddContent(62, IsMetaDuelist ? "Close" : "Đóng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Seven closes for the column, scroll row, container, body, content, dialog and modal
            // opened above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Handle returned by RegisterOnPersisting; Dispose disposes it so that Persist is no
        /// longer called for this instance.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;
        void IDisposable.Dispose() => persistingSubscription.Dispose();
    }
}
