/*
 * Renders a rush duel card's detail section. Each time parameters are set, GetData fetches the
 * card's detail model by name through ICardService, copies its lists into fields and updates the
 * loading flags. BuildRenderTree reads those fields to choose what to draw. While the fetch is
 * pending a loading indicator shows; afterwards, if the card has Duel Links boxes, characters or
 * skills, a list of where to obtain it is drawn, followed by analytics and example decks for the
 * rush-duel-sevens gameplay. Link clicks call Navigate, which toggles IsDownloading so a preloader
 * shows until the next GetData resets it.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class RushCardDetailComponent : ComponentBase
    {
        /// <summary>
        /// Computed from the current URI at the start of each GetData; it picks the heading
        /// language and is passed on to every SkillView.
        /// </summary>
        public bool IsMetaDuelist;
        [Parameter]
        public string GameplayRarity { get; set; }

        [Parameter]
        public string name { get; set; }

        /// <summary>
        /// Flipped by Navigate on link clicks and set back to false at the end of GetData; while
        /// true, a Preloader renders at the bottom.
        /// </summary>
        public bool IsDownloading;

        public string Title;
        public string Description;
        public string Keywords;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // True from the start of GetData until the service call returns. ComponentBase renders
            // when OnParametersSetAsync first yields, so this branch is what shows during the
            // await. If the call throws, the flag stays true.
            if (_isLoadingCardDetails)
            {
                builder.AddMarkupContent(0, "<br><br>\n    ");
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "mt-5 pb-5 mb-2 mb-md-4");
                builder.OpenComponent<ShareLoading.Loadding>(3);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // GetData assigns the model's lists directly, so they may be null afterwards, hence
            // the null checks. During the fetch they are the fresh empty lists, so the section
            // stays hidden while loading. It appears when CollectionExtension.Any reports items in
            // at least one of the three lists.
            if (ListDuelLinkBox != null && ListCharacter != null && ListCharacterSkill != null
                && (CollectionExtension.Any(ListDuelLinkBox) || CollectionExtension.Any(ListCharacter) || CollectionExtension.Any(ListCharacterSkill)))
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "container");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row mt-2");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "col text-center");
                builder.OpenElement(10, "h5");
                // IsMetaDuelist selects the English heading, otherwise the non-English one. The
                // shown card name is name passed through NameUltilities.RevertFixName.
                builder.AddContent(11, IsMetaDuelist ? "How to Obtain" : "Cách để sở hữu");
                builder.AddContent(12, " ");
                builder.AddContent(13, NameUltilities.RevertFixName(name));
                builder.AddContent(14, " - Duel Link");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(15, "\n            ");
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "row justify-content-center mt-2");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-lg-8");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "card");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "card-body");

                // Each loop passes its own outer sequence (24, 25, 26). RenderLinkRow wraps its
                // frames in a region, so its inner numbers 0 to 22 can repeat across the three
                // loops without confusing the diff.
                foreach (var box in ListDuelLinkBox)
                {
                    RenderLinkRow(builder, 24,
                        "/gameplay/" + box.GameplayType.Slug + "/box/" + box.Name,
                        box.Image, "col-md-5",
                        box.BoxType.Name + " : " + box.Name);
                }

                // A character is listed when its drop reward id list contains CardId. For example,
                // CardId 123 matches a character whose CardListIntDropReward holds 123. The same
                // character can appear again below for level-up rewards.
                foreach (var character in ListCharacter.Where(c => c.CardListIntDropReward.Exists(d => d == CardId)))
                {
                    RenderLinkRow(builder, 25,
                        "/gameplay/" + character.GameplayType.Slug + "/character/" + NameUltilities.FixName(character.Name),
                        character.Image, "col-md-3",
                        "Drop Reward: " + character.Name);
                }

                foreach (var character in ListCharacter.Where(c => c.CardListIntLevelUpReward.Exists(d => d == CardId)))
                {
                    RenderLinkRow(builder, 26,
                        "/gameplay/" + character.GameplayType.Slug + "/character/" + NameUltilities.FixName(character.Name),
                        character.Image, "col-md-3",
                        "Level-Up Reward: " + character.Name);
                }

                // The separator is emitted once, whenever the skill list has items, even if every
                // skill is then skipped for having no cards.
                if (CollectionExtension.Any(ListCharacterSkill))
                {
                    builder.AddMarkupContent(27, "<br>");
                }

                foreach (var skill in ListCharacterSkill)
                {
                    // Skills without cards are skipped. Inside region 28 the sequence numbers
                    // restart at 0, the same way RenderLinkRow isolates its frames.
                    if (CollectionExtension.Any(skill.CardList))
                    {
                        builder.OpenRegion(28);
                        builder.OpenElement(0, "div");
                        builder.AddAttribute(1, "class", "row mt-2");
                        builder.OpenElement(2, "div");
                        builder.AddAttribute(3, "class", "col-md duel-links-box");
                        builder.AddAttribute(4, "style", "text-align:center");
                        builder.OpenComponent<SkillView>(5);
                        // The gameplay passed to SkillView is the constant duel-links.
                        builder.AddComponentParameter(6, "GameplayRarity", "duel-links");
                        builder.AddComponentParameter(7, "Name", skill.Name);
                        builder.AddComponentParameter(8, "Description", skill.Description);
                        builder.AddComponentParameter(9, "CardList", skill.CardList);
                        builder.AddComponentParameter(10, "IsMetaDuelist", IsMetaDuelist);
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.AddMarkupContent(11, "\n                                        ");
                        builder.OpenElement(12, "div");
                        builder.AddAttribute(13, "class", "col-md duel-links-box");
                        builder.OpenElement(14, "h6");
                        builder.AddAttribute(15, "class", "duel-links-box-text");
                        builder.AddAttribute(16, "style", "margin-top:1%");
                        builder.OpenElement(17, "a");
                        builder.AddAttribute(18, "class", "text-dark");
                        builder.AddAttribute(19, "href", "/gameplay/" + skill.GameplayType.Slug + "/skills/" + NameUltilities.FixName(skill.Name));
                        // Binding Navigate as an EventCallback makes Blazor re-render after the
                        // click, so the Preloader toggle becomes visible. The anchor's default
                        // action is not prevented, so the href is still followed.
                        builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
                        builder.AddContent(21, "Skill: " + skill.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseRegion();
                    }
                }

                // Closes, in order, card-body, card, col-lg-8, the centered row and the container
                // opened above.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(29, "\n        <br>\n        <br>\n        <br>");
            }

            // GetData only ever sets this true. After the first load these child components
            // therefore keep rendering during later fetches, using the current name.
            if (IsFinishedDownload)
            {
                builder.OpenComponent<CardDetailAnalytics>(30);
                builder.AddComponentParameter(31, "CardName", name);
                builder.AddComponentParameter(32, "Gameplay", "rush-duel-sevens");
                builder.CloseComponent();
                builder.AddMarkupContent(33, "<br>\n    <hr>\n    <br>\n    ");
                builder.OpenComponent<ExampleDeckForCard>(34);
                builder.AddComponentParameter(35, "CardName", name);
                builder.AddComponentParameter(36, "gameplay", "rush-duel-sevens");
                builder.CloseComponent();
            }

            if (IsDownloading)
            {
                builder.OpenComponent<ShareLoading.Preloader>(37);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Draws one clickable row: an empty spacer column, an image column of the given width, and
        /// a caption column, with both anchors pointing at link. The image source comes from
        /// ImageExtension.GetCDNLink(image). Everything inside is numbered from 0 within the
        /// region, so each call site must pass its own sequence value.
        /// </summary>
        private void RenderLinkRow(RenderTreeBuilder builder, int sequence, string link, string image, string imageColumnClass, string caption)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-2 zoom");
            builder.AddMarkupContent(2, "<div class=\"col-md-2\"></div>\n                                    ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", imageColumnClass + " duel-links-box");
            builder.OpenElement(5, "a");
            builder.AddAttribute(6, "href", link);
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
            builder.OpenElement(8, "img");
            builder.AddAttribute(9, "class", "img-fluid");
            builder.AddAttribute(10, "style", "border-radius:8px;");
            builder.AddAttribute(11, "src", ImageExtension.GetCDNLink(image));
            builder.AddAttribute(12, "loading", "lazy");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n                                    ");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-md duel-links-box");
            builder.OpenElement(16, "h6");
            builder.AddAttribute(17, "class", "duel-links-box-text");
            builder.OpenElement(18, "a");
            builder.AddAttribute(19, "class", "text-dark");
            builder.AddAttribute(20, "href", link);
            builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
            builder.AddContent(22, caption);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Toggles rather than sets: false becomes true and shows the Preloader, and true becomes
        /// false. Two clicks before GetData runs again therefore hide it again.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading == true)
            {
                IsDownloading = false;
                return;
            }

            IsDownloading = true;
        }
        /// <summary>
        /// Runs on first render and whenever the parent supplies parameters again, so a new name
        /// leads to a full refetch.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await GetData();
        }

        /// <summary>
        /// Resets every list and CardId before awaiting the service, so nothing from the previous
        /// card is drawn during the fetch. It then copies the model's lists field by field. The
        /// returned model must be non-null, because its members are read directly. The three flags
        /// change only after all fields are assigned, so the next render sees them together with
        /// the new data.
        /// </summary>
        public async Task GetData()
        {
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
            // 0 is only a reset value. It feeds just the character filters, which find nothing
            // while ListCharacter is empty.
            CardId = 0;

            CardDetail = await _cardService.GetCardDetailsPage(name);

            Sets = CardDetail.CardSets;
            Prices = CardDetail.Prices;
            RelativeCard = CardDetail.RelativeCards;
            AntiCard = CardDetail.AntiCards;
            ListDuelLinkBox = CardDetail.DuelLinkBoxes;
            ListCharacter = CardDetail.Character;
            ListCharacterSkill = CardDetail.CharacterSkillList;
            ListMasterDuelBox = CardDetail.MasterDuelBoxes;
            CardId = CardDetail.CardId;

            _isLoadingCardDetails = false;
            IsDownloading = false;
            IsFinishedDownload = true;


        }

        #region Injection

        [Inject]
        private ICardService _cardService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IImageService _imageService { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        #endregion
        /// <summary>
        /// Starts as an empty model so the page has values to read before the first fetch
        /// completes.
        /// </summary>
        public CardDetailModel CardDetail = new CardDetailModel();

        
        public List<Card> RelativeCard = new List<Card>();
        public List<Card> AntiCard = new List<Card>();
        public List<PriceAndSetModel> Prices = new List<PriceAndSetModel>();
        public List<CardSets> Sets = new List<CardSets>();
        public List<Box> ListDuelLinkBox = new List<Box>();
        public List<Box> ListMasterDuelBox = new List<Box>();
        public List<Character> ListCharacter = new List<Character>();
        public List<CharacterSkill> ListCharacterSkill = new List<CharacterSkill>();

        public bool _isLoadingCardDetails;
        public int CardId;
        public bool IsFinishedDownload;
    }
}
