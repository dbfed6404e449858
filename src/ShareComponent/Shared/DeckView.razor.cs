/*
 * Renders one deck as a Blazor component whose markup is built by hand through RenderTreeBuilder
 * calls. Each time parameters are set, GetData copies the player, archetype, skill and gameplay
 * out of the Deck parameter. It then fetches the deck's cards through ICardService and sorts them
 * into main, extra, side and UR lists held in DeckCard. BuildRenderTree emits a compact
 * small-screen row, a hidden quick-view modal, a large-screen row with a card panel, one
 * CardModalDialog per fetched card, and a Preloader while IsDownloading is set. Opening and
 * closing the modal and panel is left to page JavaScript functions named in plain onclick and
 * onmouseover attributes, which receive Deck.Id or find elements through ids that embed it.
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
using ShareComponent.Shared.Skeleton;
using ShareLoading;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared;

/// <summary>
/// Each render helper below owns a fixed block of sequence numbers, and the card helpers take a
/// base and add offsets. Pick numbers for new frames outside the existing blocks so Blazor's diff
/// keeps matching frames as it does now.
/// </summary>
public class DeckView : ComponentBase
{
    /// <summary>
    /// GetData overwrites PlayerName, Archetype, Skill and Gameplay from Deck on every parameter
    /// update, so values a parent passes for them do not reach the rendered output.
    /// </summary>
    [Parameter]
    public string PlayerName { get; set; }
    [Parameter]
    public DeckArchetype Archetype { get; set; } = new DeckArchetype();
    [Parameter]
    public CharacterSkill Skill { get; set; } = new CharacterSkill();
    [Parameter]
    public GameplayType Gameplay { get; set; } = new GameplayType();
    [Parameter]
    public Deck Deck { get; set; } = new Deck();

    /// <summary>
    /// GetData replaces this value from the current URI before its first await, so the value passed
    /// by a parent is already gone when the first render happens.
    /// </summary>
    [Parameter]
    public bool IsMetaDuelist { get; set; }

    /// <summary>
    /// Label placed before the UR count in the desktop overview: the first string is used when
    /// IsMetaDuelist is false, the English one otherwise.
    /// </summary>
    public string DisplayURNeed =>
        IsMetaDuelist == false
            ? "Cần"
            : "Need";

    [Inject]
    private NavigationManager NavigationManager { get; set; }
    [Inject]
    private ICardService _cardService { get; set; }
    [Inject]
    private IJSRuntime JSRuntime { get; set; }
    [Inject]
    private IImageService _imageService { get; set; }
    /// <summary>
    /// Click handler for the desktop deck link. It flips IsDownloading, so the first click shows
    /// the Preloader while the browser follows the href, and a second click hides it again; GetData
    /// also clears the flag.
    /// </summary>
    public void Navigate()
    {
        if(IsDownloading)
        {
            IsDownloading = false;
            return;
        }
        IsDownloading = true;

    }
    public bool IsDownloading = false;
    public string containerPadding;

    /// <summary>
    /// Cards returned by the card service for this deck. They feed GetDeckCard, and each entry gets
    /// its own CardModalDialog at the end of the render.
    /// </summary>
    public List<Card> CardListDistinct { get; set; } = new List<Card>();

    /// <summary>
    /// Grouped view of the deck from CardExtension.GetDeckCard. Its counts and lists decide which
    /// sections, count text and layout modes render.
    /// </summary>
    public DeckCardModel DeckCard { get; set; } = new DeckCardModel();

    /// <summary>
    /// Builds a summary such as "Main: 40 Extra: 15 Side: 15", leaving out any section whose count
    /// is zero. Main 40 with the rest zero gives "Main: 40", and Main 0 with Extra 5 gives " Extra:
    /// 5" with a leading space. All zero gives an empty string, which both views test to hide the
    /// count row.
    /// </summary>
    public string DeckCountOverview
    {
        get
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder(string.Empty);
            if (DeckCard.MainDeckCount != 0)
            {
                text.Append($"Main: {DeckCard.MainDeckCount}");
            }

            if (DeckCard.ExtraDeckCount != 0)
            {
                text.Append($" Extra: {DeckCard.ExtraDeckCount}");
            }

            if (DeckCard.SideDeckCount != 0)
            {
                text.Append($" Side: {DeckCard.SideDeckCount}");
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// True while GetData awaits the card fetch; during that time both views show DeckViewSkeleton
    /// in place of the cards.
    /// </summary>
    public bool IsLoadding { get; set; } = false;
    /// <summary>
    /// Loads all render state from the Deck parameter. ComponentBase renders once when
    /// OnParametersSetAsync yields an unfinished task, so the skeleton for IsLoadding = true shows
    /// during the fetch, and the render after completion shows the cards. Members of
    /// Deck.CustomUser and Deck.GameplayType are read directly, so the Deck passed in needs both
    /// set.
    /// </summary>
    public async Task GetData()
    {
        IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        IsLoadding = true;
        PlayerName = Deck.CustomUser.ShowName;
        Archetype = Deck.DeckArchetype;
        Skill = Deck.CharacterSkill;
        Gameplay = Deck.GameplayType;
        // The only await; every step after it waits until the card list has arrived.
        CardListDistinct = await _cardService.GetListCardByDeckId(Deck.Id);
        // Combines the fetched cards with the deck's main and side id lists and the gameplay slug
        // to count copies and sort them into sections. Both views draw cards only when MainCards
        // and ExtraCards come back non-null.
        DeckCard = CardExtension.GetDeckCard(CardListDistinct, Deck.CardIDList, Deck.SideDeckCardIDList, Deck.GameplayType.Slug);
        containerPadding = "0";
        // The gameplay name is compared ignoring case, and the main deck must hold 25 to 30 cards.
        // With 30 the padding becomes "0 27px"; with 24 or 31 it stays "0".
        if (Gameplay.Name.Equals("duel links", StringComparison.OrdinalIgnoreCase) && DeckCard.MainDeckCount <= 30 && DeckCard.MainDeckCount > 24)
        {
            containerPadding = "0 27px";
        }
        IsLoadding = false;
        // Clearing the flag here removes any Preloader started by Navigate once new parameters
        // have been loaded.
        IsDownloading = false;
    }

    /// <summary>
    /// Runs before the first render and whenever the parent passes parameters again, so a changed
    /// Deck refetches its cards each time.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await GetData();
    }

    public bool IsShow = false;

    public Card currentCard = new Card();

    /// <summary>
    /// Entry point for callers holding a reference to the component; it invokes the page's
    /// removeBackDrop JavaScript function and awaits it.
    /// </summary>
    public async Task removeBackDrop()
    {
        await JSRuntime.InvokeVoidAsync("removeBackDrop");
    }

    /// <summary>
    /// Inline style passed to every desktop CardView as its TextAligh parameter. A main deck over
    /// 30 cards, or a slug that CardExtension.isRushDuel accepts, gets right: 120%; every other
    /// deck gets right: 112%. Width and bottom are the same in both cases.
    /// </summary>
    public string Styling
    {
        get
        {
            if (DeckCard.MainDeckCount > 30 || CardExtension.isRushDuel(Deck.GameplayType.Slug))
            {
                return "width: 48vw;bottom: -55%;right: 120%;left: unset;";
            }
            return "width: 48vw;bottom: -55%;right: 112%;left: unset;";

        }
    }

    /// <summary>
    /// A skill counts only when it is present, its name is non-empty, and StringExtension.IsNone
    /// rejects that name. This gates the skill name in both summary rows and the SkillView in the
    /// quick view.
    /// </summary>
    private bool HasSkill => Skill != null && !string.IsNullOrEmpty(Skill.Name) && !StringExtension.IsNone(Skill.Name);

    /// <summary>
    /// Chooses between two card layouts: true shows each card entry once with its copy count, false
    /// repeats a tile per copy. A 40-card main deck is grouped, so three copies become one tile
    /// with NumberOfCard 3. A 20-card deck whose slug isRushDuel rejects shows three tiles instead.
    /// </summary>
    private bool ShowGroupedCards => DeckCard.MainDeckCount > 30 || CardExtension.isRushDuel(Deck.GameplayType.Slug);

    /// <summary>
    /// Emits the top-level blocks in a fixed order, each with its own sequence range: 0–23 for the
    /// small-screen row, 24–193 for the quick view, 194–393 for the desktop row and 394–398 here.
    /// The whitespace-only markup frames between them carry the spacing a template would emit.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        BuildMobileSummary(builder);
        builder.AddMarkupContent(23, "\n\n    \n\n");
        BuildQuickViewModal(builder);
        builder.AddMarkupContent(193, "\n    \n    \n    \n\n    \n");
        BuildDesktopView(builder);

        // Adds one dialog per entry of CardListDistinct rather than per copy. Every dialog shares
        // sequence 394, which Blazor accepts for frames emitted inside a loop.
        foreach (var card in CollectionExtension.SpanLoop(CardListDistinct))
        {
            builder.OpenComponent<CardModalDialog>(394);
            builder.AddComponentParameter(395, "Card", card);
            builder.AddComponentParameter(396, "Gameplay", Deck.GameplayType.Slug);
            builder.AddComponentParameter(397, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();
        }
        // Appears only between a Navigate click and either a second click or the next GetData.
        if (IsDownloading)
        {
            builder.OpenComponent<Preloader>(398);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Small-screen row, hidden from the lg breakpoint up by d-lg-none, showing the archetype
    /// image, the optional skill name and the player name. Tapping it calls openDeckQuickView with
    /// the deck id, the same id that is embedded in the modal's element id below.
    /// </summary>
    private void BuildMobileSummary(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-lg-none");
        builder.OpenElement(2, "a");
        builder.AddAttribute(3, "class", "d-lg-none nav-link-style");
        // The handler is given as a string, so it renders as a plain HTML attribute run by page
        // JavaScript instead of a Blazor event callback.
        builder.AddAttribute(4, "onclick", $"openDeckQuickView({Deck.Id})");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row");
        builder.AddAttribute(7, "style", "border-bottom: 1px solid; padding-bottom: 10px;");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "col-sm-3 col-md-2 col-lg-1 col-4");
        builder.OpenElement(10, "img");
        builder.AddAttribute(11, "class", "img-fluid");
        builder.AddAttribute(12, "style", "width:100%;border-radius:8px;");
        // A null Archetype gives a null src, and Blazor then leaves the attribute out.
        builder.AddAttribute(13, "src", Archetype == null ? null : ImageExtension.GetCDNLink(Archetype.Image));
        builder.CloseElement();
        builder.CloseElement();

        if (HasSkill)
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col");
            builder.OpenElement(16, "h6");
            builder.AddAttribute(17, "style", "margin-top:2%;");
            builder.AddContent(18, Skill?.Name);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "col");
        builder.OpenElement(21, "h6");
        builder.AddContent(22, PlayerName);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The modal markup is always rendered but starts hidden by d-none; page scripts reach it
    /// through the id quick-view-deck-{Id}, and its scroll container uses the same suffix. Seven
    /// elements stay open until the closes at the end of the method, so anything added inside must
    /// be closed before them.
    /// </summary>
    private void BuildQuickViewModal(RenderTreeBuilder builder)
    {
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "modal-quick-view modal d-none");
        builder.AddAttribute(26, "style", "padding-left: 0;");
        builder.AddAttribute(27, "id", $"quick-view-deck-{Deck.Id}");
        builder.AddAttribute(28, "tabindex", "-1");
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "modal-dialog modal-xl");
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "modal-content");

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "modal-header");
        builder.OpenElement(35, "h4");
        builder.AddAttribute(36, "class", "modal-title product-title");
        builder.OpenElement(37, "a");
        builder.AddAttribute(38, "href", $"/deck/details/{Deck.Id}");
        builder.AddAttribute(39, "data-bs-toggle", "tooltip");
        builder.AddAttribute(40, "data-bs-placement", "right");
        builder.AddAttribute(41, "title", $"Xem Deck #{Deck.Id}");
        builder.AddMarkupContent(42, "\n                        Xem Deck #");
        builder.AddContent(43, Deck.Id);
        builder.AddMarkupContent(44, "<i class=\"ci-arrow-right fs-lg ms-2\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(45, "\n                ");
        builder.OpenElement(46, "button");
        builder.AddAttribute(47, "class", "btn-close");
        builder.AddAttribute(48, "style", "background-color: white;");
        builder.AddAttribute(49, "type", "button");
        builder.AddAttribute(50, "onclick", $"closeDeckQuickView({Deck.Id})");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(51, "\n            ");

        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "modal-body");
        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "container-fluid");
        builder.AddAttribute(56, "style", "padding: 0;");
        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "row pb-2");
        builder.AddAttribute(59, "id", $"quick-view-deck-scroll-container-{Deck.Id}");
        builder.AddAttribute(60, "style", "height: 78vh;overflow-y: scroll; overflow-x: hidden;");
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "col");
        builder.AddAttribute(63, "style", "padding: 3px;");

        // The title block appears only when the deck has a title; DeckTitle also receives the
        // tournament id.
        if (!string.IsNullOrEmpty(Deck.Title))
        {
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "row justify-content-center");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-md text-center");
            builder.OpenComponent<DeckTitle>(68);
            builder.AddComponentParameter(69, "Gameplay", Deck.GameplayType.Slug);
            builder.AddComponentParameter(70, "Title", Deck.Title);
            builder.AddComponentParameter(71, "TournamentId", Deck.TournamentId);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(72, "div");
        builder.AddAttribute(73, "class", "row");
        builder.OpenElement(74, "div");
        builder.AddAttribute(75, "class", "col-md");
        builder.AddAttribute(76, "style", "text-align: center");
        builder.OpenElement(77, "a");
        builder.OpenElement(78, "h6");
        builder.AddAttribute(79, "style", "color: white; cursor: pointer;margin:0");
        builder.AddMarkupContent(80, "Được tạo bởi: ");
        builder.AddContent(81, PlayerName);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // The quick view gates its SkillView on HasSkill, so a skill whose name fails that check
        // is not shown here.
        if (HasSkill)
        {
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "col-md-7");
            builder.AddAttribute(84, "style", "text-align:center;");
            builder.OpenComponent<SkillView>(85);
            builder.AddComponentParameter(86, "GameplayRarity", Gameplay.Slug);
            builder.AddComponentParameter(87, "Name", Skill.Name);
            builder.AddComponentParameter(88, "Description", Skill.Description);
            builder.AddComponentParameter(89, "CardList", Skill.CardList);
            builder.AddComponentParameter(90, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();

        // Loading takes precedence. When loading is done, nothing is drawn unless both MainCards
        // and ExtraCards exist, even if side cards are present.
        if (IsLoadding)
        {
            builder.OpenComponent<DeckViewSkeleton>(91);
            builder.CloseComponent();
        }
        else if (DeckCard.MainCards != null && DeckCard.ExtraCards != null)
        {
            BuildQuickViewDeck(builder);
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Quick-view body: count line, bordered main, extra and side blocks, then a details link and a
    /// close button. Each section's base number leaves room for both layouts of
    /// BuildQuickViewCards; for example, main uses 110 to 124 and extra starts at 125.
    /// </summary>
    private void BuildQuickViewDeck(RenderTreeBuilder builder)
    {
        if (!string.IsNullOrEmpty(DeckCountOverview))
        {
            builder.OpenElement(92, "div");
            builder.AddAttribute(93, "class", "row pt-0");
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "col m-0");
            builder.AddAttribute(96, "style", "text-align: right;");
            builder.OpenElement(97, "p");
            builder.AddAttribute(98, "class", "m-0");
            builder.AddAttribute(99, "style", "font-size: small;");
            builder.AddContent(100, DeckCountOverview);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(101, "div");
        builder.AddAttribute(102, "class", "row");
        builder.AddAttribute(103, "style", "margin:0 -2px;");
        builder.OpenElement(104, "div");
        builder.AddAttribute(105, "class", "col-md");
        builder.AddAttribute(106, "style", "padding:0 4%;");
        builder.OpenElement(107, "div");
        builder.AddAttribute(108, "class", "row pt-2 pb-2");
        builder.AddAttribute(109, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;");
        BuildQuickViewCards(builder, 110, DeckCard.MainCards, ShowGroupedCards);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // The extra block is skipped when its list is empty. It is grouped once ExtraDeckCount
        // passes 8, so a count of 9 gives one tile per entry while a count of 8 gives a tile per
        // copy.
        if (CollectionExtension.Any(DeckCard.ExtraCards))
        {
            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "row");
            builder.AddAttribute(127, "style", "margin: 5px -2px;");
            builder.OpenElement(128, "div");
            builder.AddAttribute(129, "class", "col-md");
            builder.AddAttribute(130, "style", "padding: 0 4%;padding-top:0;");
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "row pt-2 pb-2");
            builder.AddAttribute(133, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;");
            BuildQuickViewCards(builder, 134, DeckCard.ExtraCards, DeckCard.ExtraDeckCount > 8);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // SideCards is checked for null before Any because the caller only required MainCards and
        // ExtraCards.
        if (DeckCard.SideCards != null && CollectionExtension.Any(DeckCard.SideCards))
        {
            builder.OpenElement(149, "div");
            builder.AddAttribute(150, "class", "row");
            builder.AddAttribute(151, "style", "margin: 5px -2px;");
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", "col-md");
            builder.AddAttribute(154, "style", "padding: 0 4%; padding-top: 0;");
            builder.OpenElement(155, "div");
            builder.AddAttribute(156, "class", "row pt-2 pb-2");
            builder.AddAttribute(157, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;");
            BuildQuickViewCards(builder, 158, DeckCard.SideCards, ShowGroupedCards);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(173, "div");
        builder.AddAttribute(174, "class", "row mt-4 justify-content-center");
        builder.OpenElement(175, "div");
        builder.AddAttribute(176, "class", "col-12 text-center");
        builder.OpenElement(177, "a");
        builder.AddAttribute(178, "class", "btn btn-primary btn-block");
        builder.AddAttribute(179, "href", $"/deck/details/{Deck.Id}");
        // The link navigates to the details page and also asks the page script to close the modal.
        builder.AddAttribute(180, "onclick", $"closeDeckQuickView({Deck.Id})");
        builder.AddMarkupContent(181, "Xem chi tiết thông tin Deck #");
        builder.AddContent(182, Deck.Id);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(183, "\n                                    ");

        builder.OpenElement(184, "div");
        builder.AddAttribute(185, "class", "row mt-2 justify-content-center");
        builder.OpenElement(186, "div");
        builder.AddAttribute(187, "class", "col-12 text-center");
        builder.OpenElement(188, "button");
        builder.AddAttribute(189, "class", "btn btn-secondary btn-block");
        builder.AddAttribute(190, "type", "button");
        builder.AddAttribute(191, "onclick", $"closeDeckQuickView({Deck.Id})");
        builder.AddMarkupContent(192, "Đóng");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits quick-view tiles for a list. Grouped tiles use sequence to sequence+7, and ungrouped
    /// tiles start at sequence+8 and, without NumberOfCard, reach sequence+14. The two layouts
    /// therefore never share numbers, and each caller must leave 15 numbers free. An entry with
    /// Count 0 gives no tile when ungrouped but one tile showing 0 when grouped.
    /// </summary>
    private void BuildQuickViewCards(RenderTreeBuilder builder, int sequence, List<DeckCard> cards, bool grouped)
    {
        foreach (var deckCard in CollectionExtension.SpanLoop(cards))
        {
            if (grouped)
            {
                BuildQuickViewCard(builder, sequence, deckCard, deckCard.Count);
            }
            else
            {
                for (int i = 0; i < deckCard.Count; i++)
                {
                    BuildQuickViewCard(builder, sequence + 8, deckCard, null);
                }
            }
        }
    }

    /// <summary>
    /// One col-2 tile wrapping a CardView; clicking it calls openCardQuickViewTop with the card id.
    /// NumberOfCard is passed only when a count is given, so ungrouped tiles leave that parameter
    /// unset.
    /// </summary>
    private void BuildQuickViewCard(RenderTreeBuilder builder, int sequence, DeckCard deckCard, int? numberOfCard)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "col-2");
        builder.AddAttribute(sequence + 2, "onclick", $"openCardQuickViewTop({deckCard.Card.CardId})");
        builder.AddAttribute(sequence + 3, "style", "padding-left: 2px; padding-right: 2px;padding-bottom: 2px;");
        builder.OpenComponent<CardView>(sequence + 4);
        builder.AddComponentParameter(sequence + 5, "GameplayRarity", Deck.GameplayType.Slug);
        builder.AddComponentParameter(sequence + 6, "Card", deckCard.Card);
        if (numberOfCard.HasValue)
        {
            builder.AddComponentParameter(sequence + 7, "NumberOfCard", numberOfCard.Value);
        }
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Large-screen row, shown by d-none d-lg-block. The left half is the summary, which calls
    /// onDeckViewEvent on mouseover. The right half holds the card panel with id
    /// deck-view-content-{Id}, rendered with visibility hidden so page scripts can reveal it. The
    /// whole row sits inside a link to the details page whose click also runs Navigate.
    /// </summary>
    private void BuildDesktopView(RenderTreeBuilder builder)
    {
        builder.OpenElement(194, "div");
        builder.AddAttribute(195, "class", "d-none d-lg-block");
        builder.OpenElement(196, "a");
        builder.AddAttribute(197, "href", $"/deck/details/{Deck.Id}");
        builder.AddAttribute(198, "class", "deck-view-content-link");
        // This is the only Blazor-handled event in the component. The href still navigates because
        // the callback does not prevent the default action.
        builder.AddAttribute(199, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
        builder.OpenElement(200, "div");
        builder.AddAttribute(201, "class", "row");

        builder.OpenElement(202, "div");
        builder.AddAttribute(203, "class", "col-6");
        builder.OpenElement(204, "div");
        builder.AddAttribute(205, "class", "row zoom");
        builder.AddAttribute(206, "id", $"deck-view-content-link-{Deck.Id}");
        builder.AddAttribute(207, "onmouseover", "onDeckViewEvent(this)");
        builder.AddAttribute(208, "style", "border-bottom: 1px solid; padding-bottom: 10px;");
        builder.OpenElement(209, "div");
        builder.AddAttribute(210, "class", "col-sm-3 col-md-2 col-lg-2 col-4");
        builder.OpenElement(211, "img");
        builder.AddAttribute(212, "class", "img-fluid");
        builder.AddAttribute(213, "style", "width:100%;border-radius:8px;");
        builder.AddAttribute(214, "src", Archetype == null ? null : ImageExtension.GetCDNLink(Archetype.Image));
        builder.CloseElement();
        builder.CloseElement();
        if (HasSkill)
        {
            builder.OpenElement(215, "div");
            builder.AddAttribute(216, "class", "col");
            builder.OpenElement(217, "h3");
            builder.AddAttribute(218, "style", "margin-top:2%;");
            builder.AddContent(219, Skill?.Name);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.OpenElement(220, "div");
        builder.AddAttribute(221, "class", "col");
        builder.OpenElement(222, "h3");
        builder.AddContent(223, PlayerName);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(224, "\n            ");

        builder.OpenElement(225, "div");
        builder.AddAttribute(226, "class", "col-6");
        builder.OpenElement(227, "div");
        builder.AddAttribute(228, "class", "row");
        builder.OpenElement(229, "div");
        builder.AddAttribute(230, "class", "col deck-view-content");
        builder.AddAttribute(231, "id", $"deck-view-content-{Deck.Id}");
        builder.AddAttribute(232, "style", "visibility: hidden");

        if (!string.IsNullOrEmpty(Deck.Title))
        {
            builder.OpenElement(233, "div");
            builder.AddAttribute(234, "class", "row mb-1 justify-content-center");
            builder.OpenElement(235, "div");
            builder.AddAttribute(236, "class", "col-md text-center");
            builder.OpenComponent<DeckTitle>(237);
            builder.AddComponentParameter(238, "Gameplay", Deck.GameplayType.Slug);
            builder.AddComponentParameter(239, "Title", Deck.Title);
            builder.AddComponentParameter(240, "TournamentId", Deck.TournamentId);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(241, "div");
        builder.AddAttribute(242, "class", "row justify-content-center");
        builder.OpenElement(243, "div");
        builder.AddAttribute(244, "class", "col-md text-center");
        // Only a non-null CharacterSkill is required here, not HasSkill, so a skill with an empty
        // name still gets a SkillView; LeftAlign is set only in this view.
        if (Deck.CharacterSkill != null)
        {
            builder.OpenComponent<SkillView>(245);
            builder.AddComponentParameter(246, "LeftAlign", true);
            builder.AddComponentParameter(247, "GameplayRarity", Deck.GameplayType.Slug);
            builder.AddComponentParameter(248, "Name", Deck.CharacterSkill.Name);
            builder.AddComponentParameter(249, "Description", Deck.CharacterSkill.Description);
            builder.AddComponentParameter(250, "CardList", Deck.CharacterSkill.CardList);
            builder.AddComponentParameter(251, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();

        // Same skeleton rule as the quick view. Here, though, the count row can show without card
        // lists, while the deck section still needs both MainCards and ExtraCards.
        if (IsLoadding)
        {
            builder.OpenComponent<DeckViewSkeleton>(252);
            builder.CloseComponent();
        }
        else
        {
            if (!string.IsNullOrEmpty(DeckCountOverview))
            {
                BuildDesktopOverview(builder);
            }
            if (DeckCard.MainCards != null && DeckCard.ExtraCards != null)
            {
                BuildDesktopDeck(builder);
            }
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Row with the UR summary on the left and the deck count on the right. The UR part appears
    /// only when URCards has entries. It pairs a small-screen tap link with a large-screen
    /// paragraph whose hover tooltip lists the UR cards.
    /// </summary>
    private void BuildDesktopOverview(RenderTreeBuilder builder)
    {
        builder.OpenElement(253, "div");
        builder.AddAttribute(254, "class", "row");
        if (DeckCard.URCards != null && CollectionExtension.Any(DeckCard.URCards))
        {
            builder.OpenElement(255, "div");
            builder.AddAttribute(256, "class", "col px-1 m-0");
            builder.AddAttribute(257, "style", "text-align: left;");

            builder.OpenElement(258, "div");
            builder.AddAttribute(259, "class", "d-lg-none");
            builder.OpenElement(260, "a");
            builder.AddAttribute(261, "class", "d-lg-none nav-link-style m-0");
            builder.AddAttribute(262, "style", "font-size: small;");
            builder.AddAttribute(263, "onclick", $"openURQuickView({Deck.Id})");
            builder.AddContent(264, DisplayURNeed);
            builder.AddContent(265, " ");
            builder.AddContent(266, DeckCard.URCardsCount);
            builder.AddMarkupContent(267, " UR\n                                                ");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(268, "\n                                            ");

            builder.OpenElement(269, "div");
            builder.AddAttribute(270, "class", "d-none d-lg-block");
            builder.OpenElement(271, "div");
            builder.AddAttribute(272, "class", "tooltip-special");
            builder.AddAttribute(273, "style", "border-bottom:none;");
            builder.OpenElement(274, "p");
            builder.AddAttribute(275, "class", "m-0");
            builder.AddAttribute(276, "style", "font-size: small;");
            builder.AddContent(277, DisplayURNeed);
            builder.AddContent(278, " ");
            builder.AddContent(279, DeckCard.URCardsCount);
            builder.AddContent(280, " UR");
            builder.CloseElement();
            builder.AddMarkupContent(281, "\n\n                                                    ");
            builder.OpenElement(282, "span");
            builder.AddAttribute(283, "class", "tooltiptext-special-deck tooltip-right text-center");
            builder.AddAttribute(284, "style", "top:-23vh;left: 130px;width: 26vw;");
            if (DeckCard.URCards != null)
            {
                builder.OpenElement(285, "div");
                builder.AddAttribute(286, "class", "row");
                builder.OpenElement(287, "div");
                builder.AddAttribute(288, "class", "col-md");
                builder.AddAttribute(289, "style", "padding:0px 20px;padding-bottom:0;");
                builder.OpenElement(290, "div");
                builder.AddAttribute(291, "class", "row mt-2");
                builder.AddAttribute(292, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;");
                foreach (var urCard in CollectionExtension.SpanLoop(DeckCard.URCards))
                {
                    // The layout switch counts entries in URCards, not copies. Seven entries give
                    // seven grouped tiles with counts, while six entries of two copies each give
                    // twelve single tiles.
                    if (DeckCard.URCards.Count > 6)
                    {
                        builder.OpenElement(293, "div");
                        builder.AddAttribute(294, "class", "col-2");
                        builder.AddAttribute(295, "style", "margin-bottom: -5%; padding-left: 2px; padding-right: 2px;");
                        builder.OpenComponent<CardViewDeckView>(296);
                        builder.AddComponentParameter(297, "GameplayRarity", Deck.GameplayType.Slug);
                        builder.AddComponentParameter(298, "Card", urCard.Card);
                        builder.AddComponentParameter(299, "NumberOfCard", urCard.Count);
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                    else
                    {
                        for (int i = 0; i < urCard.Count; i++)
                        {
                            builder.OpenElement(300, "div");
                            builder.AddAttribute(301, "class", "col-2");
                            builder.AddAttribute(302, "style", "margin-bottom: 1%; padding-left: 2px; padding-right: 2px;");
                            builder.OpenComponent<CardViewDeckView>(303);
                            builder.AddComponentParameter(304, "GameplayRarity", Deck.GameplayType.Slug);
                            builder.AddComponentParameter(305, "Card", urCard.Card);
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(306, "div");
        builder.AddAttribute(307, "class", "col px-1 m-0");
        builder.AddAttribute(308, "style", "text-align: right;");
        builder.OpenElement(309, "p");
        builder.AddAttribute(310, "class", "m-0");
        builder.AddAttribute(311, "style", "font-size: small;");
        builder.AddContent(312, DeckCountOverview);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Desktop card panel. A hidden logo image, built from the base URI, runs showFirstDeckView()
    /// from its onload, which fires only after the browser has loaded the image for this markup.
    /// Each section is drawn only when its count is positive, and all three follow
    /// ShowGroupedCards, extra included.
    /// </summary>
    private void BuildDesktopDeck(RenderTreeBuilder builder)
    {
        builder.OpenElement(313, "div");
        builder.AddAttribute(314, "class", "row");
        builder.OpenElement(315, "div");
        builder.AddAttribute(316, "class", "col-md");
        builder.AddAttribute(317, "style", "padding:0px 20px;padding-bottom:0;");
        builder.OpenElement(318, "img");
        builder.AddAttribute(319, "class", "d-none");
        builder.AddAttribute(320, "src", StringExtension.GetLogo(NavigationManager.BaseUri));
        builder.AddAttribute(321, "onload", "showFirstDeckView()");
        builder.CloseElement();
        if (DeckCard.MainDeckCount > 0)
        {
            builder.OpenElement(322, "div");
            builder.AddAttribute(323, "class", "row pt-4");
            builder.AddAttribute(324, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;");
            BuildDeckViewCards(builder, 325, DeckCard.MainCards, ShowGroupedCards);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(342, "\n                                ");

        builder.OpenElement(343, "div");
        builder.AddAttribute(344, "class", "row");
        builder.OpenElement(345, "div");
        builder.AddAttribute(346, "class", "col-md");
        builder.AddAttribute(347, "style", "padding: 20px;padding-top:0;padding-bottom:0;");
        if (DeckCard.ExtraDeckCount > 0)
        {
            builder.OpenElement(348, "div");
            builder.AddAttribute(349, "class", "row mt-2 pb-2 pt-3");
            builder.AddAttribute(350, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;");
            BuildDeckViewCards(builder, 351, DeckCard.ExtraCards, ShowGroupedCards);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(368, "\n                                ");

        builder.OpenElement(369, "div");
        builder.AddAttribute(370, "class", "row");
        builder.OpenElement(371, "div");
        builder.AddAttribute(372, "class", "col-md");
        builder.AddAttribute(373, "style", "padding: 20px;padding-top:0;padding-bottom:0;");
        if (DeckCard.SideDeckCount > 0)
        {
            builder.OpenElement(374, "div");
            builder.AddAttribute(375, "class", "row mt-2");
            builder.AddAttribute(376, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;");
            BuildDeckViewCards(builder, 377, DeckCard.SideCards, ShowGroupedCards);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Desktop counterpart of BuildQuickViewCards. Grouped tiles use sequence to sequence+8, and
    /// ungrouped tiles start at sequence+9 and reach sequence+16. Each caller therefore leaves 17
    /// numbers; for example, main uses 325 to 341, just before the markup frame at 342.
    /// </summary>
    private void BuildDeckViewCards(RenderTreeBuilder builder, int sequence, List<DeckCard> cards, bool grouped)
    {
        foreach (var deckCard in CollectionExtension.SpanLoop(cards))
        {
            if (grouped)
            {
                BuildDeckViewCard(builder, sequence, deckCard, deckCard.Count);
            }
            else
            {
                for (int i = 0; i < deckCard.Count; i++)
                {
                    BuildDeckViewCard(builder, sequence + 9, deckCard, null);
                }
            }
        }
    }

    /// <summary>
    /// One col-1 tile; clicking it calls openCardQuickView with the card id. The Styling string
    /// goes to CardView, so its placement depends on deck size. The slug is read through
    /// null-conditional access here, unlike in the quick-view helper.
    /// </summary>
    private void BuildDeckViewCard(RenderTreeBuilder builder, int sequence, DeckCard deckCard, int? numberOfCard)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "col-1");
        builder.AddAttribute(sequence + 2, "style", "padding-left: 2px; padding-right: 2px;margin-bottom:2px;");
        builder.AddAttribute(sequence + 3, "onclick", $"openCardQuickView({deckCard.Card.CardId})");
        builder.OpenComponent<CardView>(sequence + 4);
        builder.AddComponentParameter(sequence + 5, "GameplayRarity", Deck?.GameplayType?.Slug);
        builder.AddComponentParameter(sequence + 6, "TextAligh", Styling);
        builder.AddComponentParameter(sequence + 7, "Card", deckCard.Card);
        if (numberOfCard.HasValue)
        {
            builder.AddComponentParameter(sequence + 8, "NumberOfCard", numberOfCard.Value);
        }
        builder.CloseComponent();
        builder.CloseElement();
    }
}
