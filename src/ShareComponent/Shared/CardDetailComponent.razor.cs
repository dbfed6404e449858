/*
 * Blazor component that loads one card's detail data by its name parameter and draws the page by
 * hand in BuildRenderTree, with no markup template. OnParametersSetAsync calls GetData, which
 * empties every list, awaits the card service, then points the lists at the response and sets the
 * flags that BuildRenderTree reads. The page shows how-to-obtain sections for Duel Links and
 * Master Duel, TCG prices and sets, and, once a load has finished, analytics, example decks and
 * rulings child components. IsMetaDuelist is read from the current URI and switches headings to
 * English and prices from VND to dollars. Every link row calls Navigate on click, which toggles
 * the Preloader shown at the bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Radzen;
using YGOVN2.Shared.Extension;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using YGOVN2.Shared;
using ShareLoading;

namespace ShareComponent.Shared
{
    public class CardDetailComponent: ComponentBase
    {
        #region model
        /// <summary>
        /// Holds the last service response; after GetData the list fields below refer to the same
        /// list instances as this model's properties.
        /// </summary>
        public CardDetailModel CardDetail = new CardDetailModel();
        public List<Card> RelativeCard = new List<Card>();
        public List<Card> AntiCard = new List<Card>();

        public List<PriceAndSetModel> Prices = new List<PriceAndSetModel>();
        public List<CardSets> Sets = new List<CardSets>();

        /// <summary>
        /// The Duel Links lists are the ones BuildDuelLinkRows iterates; characters are filtered by
        /// CardId at render time, not when loaded.
        /// </summary>
        public List<Box> ListDuelLinkBox = new List<Box>();
        public List<Box> ListMasterDuelBox = new List<Box>();
        public List<Character> ListCharacter = new List<Character>();
        public List<CharacterSkill> ListCharacterSkill = new List<CharacterSkill>();
        #endregion

        #region Inject
        [Inject] private ICardService _cardService { get; set; } = null!;
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;
        [Inject] private IImageService _imageService { get; set; } = null!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
        #endregion

        #region Property
        /// <summary>
        /// Flipped by Navigate when a link row is clicked and cleared by GetData; while true, a
        /// Preloader is rendered after all other sections.
        /// </summary>
        public bool IsDownloading = false;
        public string Title = null!;
        public string Description = null!;
        public string Keywords = null!;
        /// <summary>
        /// Stays 0 between the reset and the end of the service call in GetData, so no character
        /// matches the reward filters during that time.
        /// </summary>
        public int CardId = 0;
        /// <summary>
        /// The card name as passed in; it goes unchanged to the service and to child components,
        /// and headings show it through RevertFixName.
        /// </summary>
        [Parameter] public string name { get; set; } = null!;

        /// <summary>
        /// FormatPrice multiplies dollar prices by this rate outside meta mode; for example "2"
        /// becomes 2 × 23500 = 47000.
        /// </summary>
        private const float UsdToVndRate = 23500f;
        /// <summary>
        /// The order of this array is the order in which the analytics and example deck pairs
        /// appear on the page.
        /// </summary>
        private static readonly string[] AnalyticsGameplays = { "duel-links", "master-duel", "tcg", "ocg" };
        #endregion


        #region Methods
        #region Others
        /// <summary>
        /// Toggles rather than sets, so a second click while the flag is still true hides the
        /// Preloader again; GetData sets it back to false after each load.
        /// </summary>
        public void Navigate()
        {
            if(IsDownloading)
            {
                this.IsDownloading = false;
            }
            else
            {
                this.IsDownloading = true;
            }
        }
        /// <summary>
        /// True only while GetData awaits the service; BuildRenderTree then shows the Loadding
        /// component.
        /// </summary>
        public bool _isLoadingCardDetails = false;
        /// <summary>
        /// Set to true at the end of GetData and never set back to false here, so after the first
        /// load the analytics, decks and rulings stay rendered during later reloads.
        /// </summary>
        public bool IsFinishedDownload = false; 
        public bool IsMetaDuelist = false;
        /// <summary>
        /// Heading prefix for the obtain sections: Vietnamese by default, English when
        /// IsMetaDuelist is true.
        /// </summary>
        public string HowToObtain
        {
            get
            {
                if (IsMetaDuelist == false)
                    return "Cách để sở hữu";
                else return "How to Obtain";
            }
        }

        /// <summary>
        /// Returns object so AddContent can take either the dollar string or the rounded decimal.
        /// In meta mode the raw text is kept and a null value becomes "$0". Otherwise the text is
        /// parsed with the invariant culture, scaled by UsdToVndRate and rounded to a whole number,
        /// e.g. "0.5" → 11750. Text that float.Parse cannot read throws FormatException here, in
        /// the middle of rendering.
        /// </summary>
        private object FormatPrice(string value)
        {
            if (IsMetaDuelist)
                return "$" + (value ?? "0");
            return Math.Round((decimal)(float.Parse(value ?? "0", System.Globalization.CultureInfo.InvariantCulture) * UsdToVndRate));
        }
        #endregion

        #region Render
        /// <summary>
        /// Each section is tested on its own, in order: loader, Duel Links, Master Duel, prices,
        /// analytics, then the preloader. The helpers number their frames from 0 again, so each
        /// call sits inside its own region (4, 5, 6) and its sequence numbers do not clash with the
        /// ones used here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // During loading GetData has emptied every list, so the sections below are skipped and
            // only the loader shows.
            if (_isLoadingCardDetails)
            {
                builder.AddMarkupContent(0, "<br><br>");
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "mt-5 pb-5 mb-2 mb-md-4");
                builder.OpenComponent<Loadding>(3);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The null checks matter because GetData assigns the service's lists directly, and any
            // of them may come back null.
            if (ListDuelLinkBox != null && ListCharacter != null && ListCharacterSkill != null)
            {
                // One section covers boxes, character rewards and skills, so it appears if any of
                // the three lists has an entry.
                if (ListDuelLinkBox.Any() || ListCharacter.Any() || ListCharacterSkill.Any())
                {
                    builder.OpenRegion(4);
                    BuildObtainSection(builder, "Duel Link", BuildDuelLinkRows);
                    builder.CloseRegion();
                }
            }

            if (ListMasterDuelBox != null && ListMasterDuelBox.Any())
            {
                builder.OpenRegion(5);
                BuildObtainSection(builder, "Master Duel", BuildMasterDuelRows);
                builder.CloseRegion();
            }

            // Both lists must be non-null because BuildPriceSection loops over both, but the
            // section appears when either one has items.
            if (Prices != null && Sets != null)
            {
                if (Prices.Any() || Sets.Any())
                {
                    builder.OpenRegion(6);
                    BuildPriceSection(builder);
                    builder.CloseRegion();
                }
            }

            // The loop runs once for each of the four gameplays and reuses sequence numbers 7 to
            // 14 on every pass, giving four analytics and deck pairs split by horizontal rules.
            // The rulings component follows once, after the last pair.
            if (IsFinishedDownload)
            {
                foreach (var gameplay in AnalyticsGameplays)
                {
                    builder.OpenComponent<CardDetailAnalytics>(7);
                    builder.AddComponentParameter(8, "CardName", name);
                    builder.AddComponentParameter(9, "Gameplay", gameplay);
                    builder.CloseComponent();
                    builder.AddMarkupContent(10, "<br>\n    <hr>\n    <br>");
                    builder.OpenComponent<ExampleDeckForCard>(11);
                    builder.AddComponentParameter(12, "CardName", name);
                    builder.AddComponentParameter(13, "gameplay", gameplay);
                    builder.CloseComponent();
                    builder.AddMarkupContent(14, "<br>\n    <hr>\n    <br>");
                }
                builder.OpenComponent<RullingComponent>(15);
                builder.AddComponentParameter(16, "CardName", name);
                builder.AddComponentParameter(17, "IsComponent", true);
                builder.CloseComponent();
            }

            if (IsDownloading)
            {
                builder.OpenComponent<Preloader>(18);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Draws a centred heading and then a card whose body is the given render fragment;
        /// AddContent invokes that fragment with this same builder. The heading joins HowToObtain,
        /// the reverted card name and gameplayTitle, e.g. "How to Obtain X - Master Duel".
        /// </summary>
        private void BuildObtainSection(RenderTreeBuilder builder, string gameplayTitle, RenderFragment body)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col text-center");
            builder.OpenElement(6, "h5");
            builder.AddContent(7, HowToObtain + " " + name.RevertFixName() + " - " + gameplayTitle);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row justify-content-center mt-2");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-lg-8");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "card-body");
            builder.AddContent(16, body);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(17, "<br>\n        <br>\n        <br>");
        }

        /// <summary>
        /// Rows come in four groups: boxes, characters that drop the card, characters that give it
        /// as a level-up reward, then skills. A character in both reward lists therefore appears
        /// twice, once with each label.
        /// </summary>
        private void BuildDuelLinkRows(RenderTreeBuilder builder)
        {
            foreach (var i in ListDuelLinkBox)
            {
                builder.OpenRegion(0);
                BuildLinkRow(builder, "col-md-5 duel-links-box",
                    "/gameplay/" + i.GameplayType.Slug + "/box/" + i.Name,
                    i.Image.GetCDNLink(),
                    i.BoxType.Name + " : " + i.Name);
                builder.CloseRegion();
            }
            // Matches the card through CardId against each character's drop list; the level-up
            // loop below does the same against the level-up list.
            foreach (var i in ListCharacter.Where(c => c.CardListIntDropReward.Exists(d => d == CardId)))
            {
                builder.OpenRegion(1);
                BuildLinkRow(builder, "col-md-3 duel-links-box",
                    "/gameplay/" + i.GameplayType.Slug + "/character/" + i.Name.FixName(),
                    i.Image.GetCDNLink(),
                    "Drop Reward: " + i.Name);
                builder.CloseRegion();
            }
            foreach (var i in ListCharacter.Where(c => c.CardListIntLevelUpReward.Exists(d => d == CardId)))
            {
                builder.OpenRegion(2);
                BuildLinkRow(builder, "col-md-3 duel-links-box",
                    "/gameplay/" + i.GameplayType.Slug + "/character/" + i.Name.FixName(),
                    i.Image.GetCDNLink(),
                    "Level-Up Reward: " + i.Name);
                builder.CloseRegion();
            }
            // The spacer is added whenever skills exist, even if every skill's CardList is empty
            // and no skill row follows.
            if (ListCharacterSkill.Any())
            {
                builder.AddMarkupContent(3, "<br>");
            }
            foreach (var i in ListCharacterSkill)
            {
                // Skills whose CardList is empty are left out.
                if (i.CardList.Any())
                {
                    builder.OpenRegion(4);
                    BuildSkillRow(builder, i);
                    builder.CloseRegion();
                }
            }
        }

        /// <summary>
        /// Same row layout as the Duel Links boxes, with no character or skill groups.
        /// </summary>
        private void BuildMasterDuelRows(RenderTreeBuilder builder)
        {
            foreach (var i in ListMasterDuelBox)
            {
                builder.OpenRegion(0);
                BuildLinkRow(builder, "col-md-5 duel-links-box",
                    "/gameplay/" + i.GameplayType.Slug + "/box/" + i.Name,
                    i.Image.GetCDNLink(),
                    i.BoxType.Name + " : " + i.Name);
                builder.CloseRegion();
            }
        }

        /// <summary>
        /// Builds one row with an image column and a text column, both linking to href. The same
        /// Navigate callback is created once and attached to both anchors, so a click toggles the
        /// preloader as well as following the link.
        /// </summary>
        private void BuildLinkRow(RenderTreeBuilder builder, string imageColumnClass, string href, string imageSource, string text)
        {
            var onClick = EventCallback.Factory.Create<MouseEventArgs>(this, Navigate);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-2 zoom");
            // An empty col-md-2 spacer pushes the image column in from the left edge.
            builder.AddMarkupContent(2, "<div class=\"col-md-2\"></div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", imageColumnClass);
            builder.OpenElement(5, "a");
            builder.AddAttribute(6, "href", href);
            builder.AddAttribute(7, "onclick", onClick);
            builder.OpenElement(8, "img");
            builder.AddAttribute(9, "class", "img-fluid");
            builder.AddAttribute(10, "style", "border-radius:8px;");
            builder.AddAttribute(11, "src", imageSource);
            builder.AddAttribute(12, "loading", "lazy");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md duel-links-box");
            builder.OpenElement(15, "h6");
            builder.AddAttribute(16, "class", "duel-links-box-text");
            builder.OpenElement(17, "a");
            builder.AddAttribute(18, "class", "text-dark");
            builder.AddAttribute(19, "href", href);
            builder.AddAttribute(20, "onclick", onClick);
            builder.AddContent(21, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Shows the skill through SkillView, always with the "duel-links" gameplay and the current
        /// language flag, next to a link to the skill page. The link slug comes from the skill's
        /// gameplay type and its name run through FixName.
        /// </summary>
        private void BuildSkillRow(RenderTreeBuilder builder, CharacterSkill skill)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-md duel-links-box");
            builder.AddAttribute(4, "style", "text-align:center");
            builder.OpenComponent<SkillView>(5);
            builder.AddComponentParameter(6, "GameplayRarity", "duel-links");
            builder.AddComponentParameter(7, "Name", skill.Name);
            builder.AddComponentParameter(8, "Description", skill.Description);
            builder.AddComponentParameter(9, "CardList", skill.CardList);
            builder.AddComponentParameter(10, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-md duel-links-box");
            builder.OpenElement(13, "h6");
            builder.AddAttribute(14, "class", "duel-links-box-text");
            builder.AddAttribute(15, "style", "margin-top:1%");
            builder.OpenElement(16, "a");
            builder.AddAttribute(17, "class", "text-dark");
            builder.AddAttribute(18, "href", "/gameplay/" + skill.GameplayType.Slug + "/skills/" + skill.Name.FixName());
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
            builder.AddContent(20, "Skill: " + skill.Name);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws two cards side by side, a price list and a set list, each scrolling past 300px.
        /// The elements are opened and closed by hand, so the closes at the end of each block must
        /// match the opens. The final two closes shut the row and the container opened at the top.
        /// </summary>
        private void BuildPriceSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col text-center");
            builder.OpenElement(6, "h5");
            builder.AddContent(7, "Giá trị và các set có " + name.RevertFixName() + " - TCG");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row mt-2 text-center");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-md");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card mt-2");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "card-body");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-md");
            builder.OpenElement(20, "h5");
            // In meta mode this gives " Name Price(s)"; otherwise "Giá trị của Name " followed by
            // a trailing space.
            builder.AddContent(21, (IsMetaDuelist ? "" : "Giá trị của") + " " + name.RevertFixName() + " " + (IsMetaDuelist ? "Price(s)" : ""));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row");
            builder.AddMarkupContent(24, "<div class=\"col-md\"></div>");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-md-8");
            builder.AddAttribute(27, "style", "overflow-y: auto;max-height:300px");
            // Each price row shows its name on the left and the converted value on the right; the
            // value column is in its own region because BuildPriceColumn numbers its frames from
            // 0.
            foreach (var i in Prices)
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "row");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col");
                builder.AddAttribute(32, "style", "float:left;");
                builder.OpenElement(33, "h6");
                builder.AddContent(34, i.Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenRegion(35);
                BuildPriceColumn(builder, "col", i.Value);
                builder.CloseRegion();
                builder.CloseElement();
            }
            // Closes the scrolling col-md-8, then its row, card-body, card and the left col-md
            // column.
            builder.CloseElement();
            builder.AddMarkupContent(36, "<div class=\"col-md\"></div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col-md");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "card mt-2");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "card-body");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "row");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-md");
            builder.OpenElement(47, "h5");
            builder.AddContent(48, (IsMetaDuelist ? "Set contains" : "Các set có") + " " + name.RevertFixName());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "row");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col-12");
            builder.AddAttribute(53, "style", "overflow-y: auto;max-height:300px");
            // Each set row shows the rarity code in muted text straight before the set name, with
            // no separator, and the set's price in a narrower col-4 column.
            foreach (var i in Sets)
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "row");
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "col");
                builder.AddAttribute(58, "style", "float:left;");
                builder.OpenElement(59, "h6");
                builder.OpenElement(60, "span");
                builder.AddAttribute(61, "class", "text-muted");
                builder.AddContent(62, i.Set_Rarirt_Code);
                builder.CloseElement();
                builder.AddContent(63, i.Set_Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenRegion(64);
                BuildPriceColumn(builder, "col-4", i.Set_Price);
                builder.CloseRegion();
                builder.CloseElement();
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
        /// The value goes through FormatPrice and is followed by " VND", or by a single space in
        /// meta mode, where the dollar sign is already in front.
        /// </summary>
        private void BuildPriceColumn(RenderTreeBuilder builder, string columnClass, string value)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.AddAttribute(2, "style", "float:right;");
            builder.OpenElement(3, "h6");
            builder.AddContent(4, FormatPrice(value));
            builder.AddContent(5, " " + (IsMetaDuelist ? "" : "VND"));
            builder.CloseElement();
            builder.CloseElement();
        }
        #endregion

        #region Get data
        /// <summary>
        /// Runs on every parameter update, even when name is unchanged, so each update clears and
        /// fetches the whole page again.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await GetData();
        }

        /// <summary>
        /// Clears all state before the await so data from the previous card is not shown while the
        /// new one loads. Because the await yields, Blazor renders in between and the loader
        /// appears. If the service call throws, the loading flag stays true and the lists stay
        /// empty.
        /// </summary>
        public async Task GetData()
        {
            // The language and currency mode is decided again on each load from the current URI.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            _isLoadingCardDetails = true;
            CardDetail = new CardDetailModel();
            Sets = new List<CardSets>();
            Prices = new List<PriceAndSetModel>();
            RelativeCard = new List<Card>();
            AntiCard = new List<Card>();
            ListDuelLinkBox = new List<Box>();
            ListCharacter = new List<Character>();
            ListCharacterSkill = new List<CharacterSkill>();
            ListMasterDuelBox = new List<Box>();
            CardId = 0;
            CardDetail = await _cardService.GetCardDetailsPage(this.name!);
            Sets = CardDetail.CardSets;
            Prices = CardDetail.Prices;
            RelativeCard = CardDetail.RelativeCards;
            AntiCard = CardDetail.AntiCards;
            ListDuelLinkBox = CardDetail.DuelLinkBoxes;
            ListCharacter = CardDetail.Character;
            ListCharacterSkill = CardDetail.CharacterSkillList;
            ListMasterDuelBox = CardDetail.MasterDuelBoxes;
            // CardId is copied before the flags change, so the first render with data already
            // filters character rewards by the new card.
            CardId = CardDetail.CardId;
            _isLoadingCardDetails = false;
            // Clears any preloader that a link click turned on and marks the load done, which lets
            // the analytics, decks and rulings render.
            IsDownloading = false;
            IsFinishedDownload = true; 
        }
        #endregion
        #endregion
    }
}
