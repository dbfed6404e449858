/*
 * Renders one card as a hand-built Blazor component. OnParametersSetAsync turns the Card and
 * GameplayRarity parameters into flags and links, and BuildRenderTree then reads them to emit two
 * anchors. Per their Bootstrap display classes, one anchor shows on large screens with a hover
 * tooltip of card details, and the other shows on smaller screens without it. Both anchors call
 * the same badge and image helpers at different sequence offsets. Clicking the large-screen anchor
 * toggles IsDownloading, and while it is set a preloader is appended.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public class CardViewSkill : ComponentBase
    {
        [Parameter]
        public Card Card { get; set; }
        [Parameter]
        public string GameplayRarity { get; set; }

        /// <summary>
        /// Flipped only by Navigate and read at the end of BuildRenderTree.
        /// </summary>
        public bool IsDownloading;
        /// <summary>
        /// These fields and the ones below are recomputed on every parameter set and read during
        /// rendering.
        /// </summary>
        public bool IsMasterDuel;
        public bool IsDuelLinks;
        public bool HasRarity;
        public bool HasBanlist;
        public string CardImage;
        public string BanUrl;

        /// <summary>
        /// Card must be non-null, because the HasBanlist line reads its members directly.
        /// GameplayRarity matches "master-duel" in any letter case, so "Master-Duel" sets
        /// IsMasterDuel.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            IsMasterDuel = string.Equals(GameplayRarity, "master-duel", StringComparison.OrdinalIgnoreCase);
            IsDuelLinks = GameplayRarity.isDuelLinks();
            HasRarity = !string.IsNullOrEmpty(GameplayRarity);
            HasBanlist = !string.IsNullOrEmpty(Card.BanList) || !string.IsNullOrEmpty(Card.BanDuelLink) || !string.IsNullOrEmpty(Card.BanMasterDuel);
            CardImage = Card?.Image?.GetCDNLink();
            // BanUrl is read only when HasBanlist is true, so an earlier value left in place here
            // never reaches the output.
            if(HasBanlist)
            {
                BanUrl = CardExtension.GetBanLink(Card, GameplayRarity);
            }
        }

        [Inject]
        private IImageService _imageService { get; set; }

        [Parameter]
        public string TextAligh { get; set; } = "left:33%";

        /// <summary>
        /// Each call flips the flag: the first click sets it and the next clears it. The
        /// EventCallback created with this component as receiver re-renders after the handler.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading)
            {
                IsDownloading = false;
                return;
            }

            IsDownloading = true;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // For a rush-duel rarity the result is "/rush-duel/card/" followed by the fixed name;
            // otherwise it is "/card/" followed by the fixed name.
            string cardLink = (GameplayRarity.isRushDuel() ? "/rush-duel" : "") + "/card/" + NameUltilities.FixName(Card.Name);

            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", cardLink);
            builder.AddAttribute(2, "class", "d-none d-lg-block");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "tooltip-special");
            // Sequence numbers must be constant per call site and must not overlap for diffing.
            // Here AddBadges takes 6 to 21 and AddCardImage takes 22 to 26, so the next literal is
            // 27.
            AddBadges(builder, 6);
            AddCardImage(builder, 22);
            builder.AddMarkupContent(27, "\n        ");

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "tooltiptext-special-card");
            builder.AddAttribute(30, "style", "pointer-events: none;" + TextAligh);
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "row");

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-md-2");
            builder.OpenComponent<CardImage>(35);
            builder.AddComponentParameter(36, "src", CardImage);
            builder.AddComponentParameter(37, "alt", Card.Name);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(38, "\n                ");

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "col-md");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "row");
            builder.OpenComponent<CardInformation>(43);
            builder.AddComponentParameter(44, "currentItem", Card);
            builder.CloseComponent();
            builder.AddMarkupContent(45, "\n\n                        ");
            builder.OpenComponent<CardBanlistComponent>(46);
            builder.AddComponentParameter(47, "GameplayRarity", GameplayRarity);
            builder.AddComponentParameter(48, "currentItem", Card);
            builder.CloseComponent();
            builder.AddMarkupContent(49, "\n                        <br>\n                        ");
            builder.OpenComponent<CardTypeComponent>(50);
            builder.AddComponentParameter(51, "currentItem", Card);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Closes, in order, the row, the tooltip text div, the tooltip-special div and the
            // large-screen anchor.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n");

            builder.OpenElement(53, "a");
            builder.AddAttribute(54, "class", "d-lg-none");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "tooltip-special");
            // Same helpers, shifted: badges take 57 to 72, the image takes 73 to 77, and the
            // preloader uses 78.
            AddBadges(builder, 57);
            AddCardImage(builder, 73);
            builder.CloseElement();
            builder.CloseElement();

            if (IsDownloading)
            {
                builder.OpenComponent<ShareLoading.Preloader>(78);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Without a rarity nothing is drawn, not even the ban badge. The Master Duel and Duel
        /// Links badges sit six numbers apart, so both can appear, and the ban badge uses offsets
        /// 12 to 15.
        /// </summary>
        private void AddBadges(RenderTreeBuilder builder, int sequence)
        {
            if (!HasRarity)
            {
                return;
            }
            if (IsMasterDuel)
            {
                AddRarityImage(builder, sequence, Card.RarityMasterDuelImage, Card.RarityMasterDuel + " Rarity");
            }
            if (IsDuelLinks)
            {
                AddRarityImage(builder, sequence + 6, Card.RarityDuelLinkImage, Card.RarityDuelLink + " Rarity");
            }
            if (HasBanlist)
            {
                builder.OpenElement(sequence + 12, "div");
                builder.AddAttribute(sequence + 13, "style", "position:absolute;width:28%;z-index: 3;");
                builder.OpenElement(sequence + 14, "img");
                builder.AddAttribute(sequence + 15, "src", BanUrl);
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Uses six consecutive numbers, sequence through sequence+5, which is why AddBadges
        /// offsets the second call by 6.
        /// </summary>
        private static void AddRarityImage(RenderTreeBuilder builder, int sequence, string image, string alt)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
            builder.OpenElement(sequence + 2, "img");
            builder.AddAttribute(sequence + 3, "style", "width: 50%;");
            builder.AddAttribute(sequence + 4, "src", image);
            builder.AddAttribute(sequence + 5, "alt", alt);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses five numbers, sequence through sequence+4, so callers reserve that span.
        /// </summary>
        private void AddCardImage(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenComponent<CardImage>(sequence);
            builder.AddComponentParameter(sequence + 1, "Class", "img-responsive");
            builder.AddComponentParameter(sequence + 2, "src", CardImage);
            builder.AddComponentParameter(sequence + 3, "style", "z-index: 1;width: 100%;");
            builder.AddComponentParameter(sequence + 4, "alt", Card.Name);
            builder.CloseComponent();
        }
    }
}
