/*
 * Fetches card usage statistics for one archetype and gameplay pair, splits them into main deck
 * and extra deck lists, and renders each list as a grid of CardViewAnalytics tiles, with a
 * SkillViewAnalytics list nested under the extra deck column. Loading and restoring follow the
 * same pattern as the skill component, except that both the "TopCard" and "OtherCard" keys must be
 * restored before the fetch is skipped. Each tile's onclick calls openCardQuickView with the card
 * id. BuildRenderTree also emits one modal per card whose element ids are built from that same id,
 * and the modal's buttons call closeCardQuickView.
 */
using InterfaceService.Services;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using Radzen;
using Radzen.Blazor;

using ShareComponent.Shared.Skeleton;

using System.Linq;

using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared;

public class StatisticCardComponent : ComponentBase, IDisposable
{
    [Inject] PersistentComponentState ApplicationState { get; set; }
    [Inject] private IJSRuntime JSRuntime { get; set; }
    [Parameter] public string Gameplay { get; set; }
    [Parameter] public string Archetype { get; set; }
    /// <summary>
    /// Holds the main deck cards that GetData picks out with CardExtension.IsMainDeckCard, kept in
    /// the order SortCards returned.
    /// </summary>
    public List<StatisticsCard> TopCard = new List<StatisticsCard>();
    /// <summary>
    /// Holds every card that is not classed as main deck, shown under the extra deck heading.
    /// </summary>
    public List<StatisticsCard> OtherCard = new List<StatisticsCard>();
    public string DisplayTitle
    {
        get
        {
            if (IsMetaDuelist == false) return "Thống kê mức độ sử dụng các lá bài";
            else return "Cards Usage Statistic";
        }
    }
    public string DisplayTitleMain
    {
        get
        {
            if (IsMetaDuelist == false) return "Các lá bài hàng đầu trong Main Deck";
            else return "Main Deck";
        }
    }
    public string DisplayTitleExtra
    {
        get
        {
            if (IsMetaDuelist == false) return "Các lá bài hàng đầu trong Extra Deck";
            else return "Extra Deck";
        }
    }
    /// <summary>
    /// Concatenates TopCard then OtherCard into a new list on every read, skipping a list that is
    /// null or empty; BuildRenderTree uses it to emit one quick-view modal per card.
    /// </summary>
    public List<Card> TotalCards
    {
        get
        {
            var cardList = new List<Card>();
            if (TopCard is not null && TopCard.Any())
            {
                cardList.AddRange(TopCard.Select(c => c.Card));
            }
            if (OtherCard is not null && OtherCard.Any())
            {
                cardList.AddRange(OtherCard.Select(c => c.Card));
            }
            return cardList;
        }
    }

    /// <summary>
    /// While IsLoading is true only the skeleton is rendered. A null list renders nothing, and an
    /// empty list just drops its heading and grid, so with both lists empty the nested skill list
    /// is still rendered.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (IsLoading)
        {
            builder.OpenComponent<CardAnalyticsSkeleton>(0);
            builder.CloseComponent();
            return;
        }
        if (TopCard is null || OtherCard is null) return;

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "row");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col");
        // The section heading appears only when both lists have entries; one empty side hides it.
        if (TopCard.Any() && OtherCard.Any())
        {
            builder.OpenElement(5, "h2");
            builder.AddContent(6, DisplayTitle);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row mt-4");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-md");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "row");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col-md");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "row justify-content-center");
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "col-12 pe-4 ps-4");
        if (TopCard.Any())
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "row");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col");
            builder.OpenElement(23, "h4");
            builder.AddContent(24, DisplayTitleMain);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(25, "\n                                    ");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row");
            builder.AddAttribute(28, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;");
            // Each tile sets onclick as a plain string, so it is emitted as an HTML attribute and
            // runs browser script rather than a Blazor event handler; for CardId 1234 the value is
            // openCardQuickView(1234).
            foreach (var statistic in TopCard.SpanLoop())
            {
                var card = statistic.Card;
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "col-sm-2 col-3 p-1");
                builder.AddAttribute(31, "style", "margin-top: -20px;");
                builder.AddAttribute(32, "onclick", "openCardQuickView(" + card.CardId.ToString() + ")");
                builder.OpenComponent<CardViewAnalytics>(33);
                builder.AddComponentParameter(34, "IsMetaDuelist", IsMetaDuelist);
                builder.AddComponentParameter(35, "GameplayRarity", Gameplay);
                builder.AddComponentParameter(36, "Card", card);
                builder.AddComponentParameter(37, "NumberOfCard", statistic.NumberOfCard);
                // Convert.ToInt32 rounds the percentage to a whole number before it is widened
                // back to double, so 66.7 becomes 67.0.
                builder.AddComponentParameter(38, "Percentage", (double)Convert.ToInt32(statistic.Percentage));
                // Main deck tiles pass offsets that push their text to the right of the tile,
                // while extra deck tiles pass right: 115% to place it on the left.
                builder.AddComponentParameter(39, "TextAligh", "left: 178%;bottom: -80%;");
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(40, "\n                ");

        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "col-md");
        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "row justify-content-center");
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "col-12 pe-4 ps-4");
        if (OtherCard.Any())
        {
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "row");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "col");
            builder.OpenElement(51, "h4");
            builder.AddContent(52, DisplayTitleExtra);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\n                                    ");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "row");
            builder.AddAttribute(56, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;");
            foreach (var statistic in OtherCard.SpanLoop())
            {
                var card = statistic.Card;
                builder.OpenElement(57, "div");
                builder.AddAttribute(58, "class", "col-sm-2 col-3 p-1");
                builder.AddAttribute(59, "style", "margin-top: -20px;");
                builder.AddAttribute(60, "onclick", "openCardQuickView(" + card.CardId.ToString() + ")");
                builder.OpenComponent<CardViewAnalytics>(61);
                builder.AddComponentParameter(62, "IsMetaDuelist", IsMetaDuelist);
                builder.AddComponentParameter(63, "GameplayRarity", Gameplay);
                builder.AddComponentParameter(64, "Card", card);
                builder.AddComponentParameter(65, "NumberOfCard", statistic.NumberOfCard);
                // Same tile as the main deck loop, with the offset mirrored for the right-hand
                // column.
                builder.AddComponentParameter(66, "TextAligh", "left: unset; right: 115%; bottom: -80%;");
                builder.AddComponentParameter(67, "Percentage", (double)Convert.ToInt32(statistic.Percentage));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        // Rendered inside the extra deck column whether or not OtherCard has entries, with the
        // same Archetype and Gameplay, so it makes its own service call or restore.
        builder.OpenComponent<SkillViewAnalytics>(68);
        builder.AddComponentParameter(69, "Archetype", Archetype);
        builder.AddComponentParameter(70, "Gameplay", Gameplay);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // One modal is built for every card in both lists at render time, each starting hidden
        // through d-none. Its ids quick-view-card-{id} and quick-view-card-scroll-container-{id}
        // share the number used in the tile's onclick.
        foreach (var card in TotalCards)
        {
            var cardId = card.CardId.ToString();
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "modal-quick-view modal d-none");
            builder.AddAttribute(73, "style", "padding-left: 0;");
            builder.AddAttribute(74, "id", "quick-view-card-" + cardId);
            builder.AddAttribute(75, "tabindex", "-1");
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "modal-dialog modal-xl");
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "modal-content");

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "modal-header");
            builder.OpenElement(82, "button");
            builder.AddAttribute(83, "class", "btn-close");
            builder.AddAttribute(84, "style", "background-color: white;");
            builder.AddAttribute(85, "type", "button");
            // Both close buttons pass the same card id as the matching openCardQuickView call.
            builder.AddAttribute(86, "onclick", "closeCardQuickView(" + cardId + ")");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(87, "\n                    ");

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "modal-body");
            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", "container-fluid");
            builder.AddAttribute(92, "style", "padding: 0;");
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "class", "row pb-2");
            builder.AddAttribute(95, "id", "quick-view-card-scroll-container-" + cardId);
            builder.AddAttribute(96, "style", "height: 78vh;overflow-y: scroll; overflow-x: hidden;");
            builder.OpenElement(97, "div");
            builder.AddAttribute(98, "class", "col");
            builder.AddAttribute(99, "style", "padding: 3px;");
            builder.OpenComponent<CardModal>(100);
            builder.AddComponentParameter(101, "Card", card);
            builder.AddComponentParameter(102, "GameplayRarity", Gameplay);
            builder.AddComponentParameter(103, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();
            builder.AddMarkupContent(104, "\n                                    ");
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "row");
            builder.AddMarkupContent(107, "<div class=\"col-md-5\"></div>\n                                        ");
            builder.OpenElement(108, "div");
            builder.AddAttribute(109, "class", "col-md");
            builder.OpenElement(110, "button");
            builder.AddAttribute(111, "class", "btn btn-secondary btn-block");
            builder.AddAttribute(112, "onclick", "closeCardQuickView(" + cardId + ")");
            // The close button's Vietnamese label, shown whatever IsMetaDuelist is.
            builder.AddMarkupContent(113, "Đóng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    #region Static Rendering
    /// <summary>
    /// Saves both lists under separate keys; restoring needs both of them, so they are always
    /// written together.
    /// </summary>
    private Task Persist()
    {
        ApplicationState.PersistAsJson("TopCard", TopCard);
        ApplicationState.PersistAsJson("OtherCard", OtherCard);
        return Task.CompletedTask;
    }

    private PersistingComponentStateSubscription persistingSubscription;
    public bool IsMetaDuelist;
    public bool IsLoading;
    protected override async Task OnParametersSetAsync()
    {
        // Derived from the current URI on every parameter set; it picks English or Vietnamese
        // titles and is passed on to every child tile and modal.
        IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        // Dropping the old registration first keeps only one Persist callback when parameters
        // change more than once.
        persistingSubscription.Dispose();
        persistingSubscription =
           ApplicationState.RegisterOnPersisting(Persist);
        // The && evaluates left to right: if "TopCard" is missing, "OtherCard" is never taken. If
        // only "TopCard" is found, the method still falls through to GetData, which rebuilds both
        // lists from the service.
        if (ApplicationState.TryTakeFromJson<List<StatisticsCard>>("TopCard", out var restored) &&
            ApplicationState.TryTakeFromJson<List<StatisticsCard>>("OtherCard", out var restored2))
        {
            IsLoading = false;
            TopCard = restored;
            OtherCard = restored2;
            return;
        }
        await GetData();
    }
    [Inject] private IStatisticsService _statisticsService { get; set; }
    [Inject] NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// New empty lists replace the old ones before the await, so a render during the fetch shows
    /// the skeleton and no stale cards. After sorting, each statistic goes to TopCard when
    /// IsMainDeckCard accepts its card type and to OtherCard otherwise; for example, a sorted list
    /// of five cards with two main deck types gives TopCard two entries and OtherCard three, each
    /// in sorted order.
    /// </summary>
    public async Task GetData()
    {
        IsLoading = true;
        TopCard = new List<StatisticsCard>();
        OtherCard = new List<StatisticsCard>();
        var statistics = await _statisticsService.GetStatisticsCardByArchetypeGameplay(Archetype, Gameplay);
        statistics = CardExtension.SortCards(statistics);
        for(int i = 0; i < statistics.Count; i++)
        {
            var c = statistics[i];
            if (CardExtension.IsMainDeckCard(c.Card.Type))
            {
                TopCard.Add(c);
            }
            else
            {
                OtherCard.Add(c);
            }
        }
        IsLoading = false;
    }

    /// <summary>
    /// Ends the persisting registration so Persist is no longer called for a disposed component.
    /// </summary>
    void IDisposable.Dispose()
    {
        persistingSubscription.Dispose();
    }

    #endregion
}
