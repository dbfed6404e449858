/*
 * Renders a card inside a tooltip container. The container holds an optional copy-count badge,
 * rarity and ban badges for the chosen game mode, the card image, and a panel. The panel repeats
 * the image next to the card's information, ban list and type components. A per-instance Guid ties
 * the image's id to the panel's id. The image also gets the mouse handler text onCardViewEvent and
 * hideWhenMouseOut, which is passed to CardImage as plain string parameters. BuildRenderTree
 * builds everything on each render, and AddRarityImage writes the rarity markup shared by both
 * modes.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Loading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public class CardViewNoLink : ComponentBase
    {
        private const string RarityContainerStyle = "text-align:right;display: flex;flex-direction: row-reverse;";

        [Parameter]
        public Card Card { get; set; }

        public string CardNumberImage
        {
            get
            {
                return CardExtension.GetNumberOfCardImage(NumberOfCard);
            }
        }

        [Parameter]
        public int NumberOfCard { get; set; }

        [Parameter]
        public string GameplayRarity { get; set; }

        [Parameter]
        public bool NoLazyLoad { get; set; }

        [Inject]
        private IImageService _imageService { get; set; }

        /// <summary>
        /// This is raw CSS appended after "pointer-events: none;" in the panel's style, so it must
        /// be a valid declaration; the default gives "pointer-events: none;left:33%".
        /// </summary>
        [Parameter]
        public string TextAligh { get; set; } = "left:33%";
        /// <summary>
        /// Made once per component instance, so each card's image id and panel id share a suffix
        /// that differs from other instances.
        /// </summary>
        public Guid Key = Guid.NewGuid();    

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tooltip-special");
            // Zero skips the badge; otherwise an absolutely positioned count image sits at the
            // bottom of the card.
            if (NumberOfCard != 0)
            {
                builder.OpenElement(2, "img");
                builder.AddAttribute(3, "src", CardNumberImage);
                builder.AddAttribute(4, "alt", NumberOfCard.ToString() + " card");
                builder.AddAttribute(5, "style", "z-index: 3;position: absolute;width: 49%;right: 25%;bottom: 2px;");
                builder.CloseElement();
            }
            if (!string.IsNullOrEmpty(GameplayRarity))
            {
                if (GameplayRarity.Equals("master-duel", StringComparison.OrdinalIgnoreCase))
                {
                    AddRarityImage(builder, 6, Card.RarityMasterDuelImage, Card.RarityMasterDuel + " Rarity");
                }
                if (GameplayRarity.isDuelLinks())
                {
                    AddRarityImage(builder, 12, Card.RarityDuelLinkImage, Card.RarityDuelLink + " Rarity");
                }
                // There is no BanNumber override here: the badge comes only from the card's own
                // ban fields, via GetBanLink for the current mode.
                if (!string.IsNullOrEmpty(Card.BanList) || !string.IsNullOrEmpty(Card.BanDuelLink) || !string.IsNullOrEmpty(Card.BanMasterDuel))
                {
                    string banUrl = CardExtension.GetBanLink(Card, GameplayRarity);
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "style", "position:absolute;margin-top: -2.5px;width:37%;z-index: 3;");
                    builder.OpenElement(20, "img");
                    builder.AddAttribute(21, "src", banUrl);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // Resolved once and used for both the visible image and the copy inside the panel;
            // this throws if Card is null.
            string imageLink = Card.Image.GetCDNLink();

            // Numbering resumes at 22 because the rarity helper uses 6-11 and 12-17 and the ban
            // badge uses 18-21.
            builder.OpenComponent<CardImage>(22);
            builder.AddComponentParameter(23, "Class", "zoom");
            builder.AddComponentParameter(24, "src", imageLink);
            // Shares the Key suffix with the panel div's id set below, which pairs the two
            // elements.
            builder.AddComponentParameter(25, "id", $"card-view-{Key}");
            builder.AddComponentParameter(26, "onmouseenter", "onCardViewEvent(this)");
            builder.AddComponentParameter(27, "onmouseout", "hideWhenMouseOut(this)");
            builder.AddComponentParameter(28, "alt", Card.Name);
            builder.AddComponentParameter(29, "NoLazyLoad", NoLazyLoad);
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\n\n        ");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "tooltiptext-special-card");
            builder.AddAttribute(33, "id", "card-view-tool-tip-" + Key.ToString());
            // With pointer-events none the panel takes no mouse events, so the pointer still
            // reaches the elements under it.
            builder.AddAttribute(34, "style", "pointer-events: none;" + TextAligh);
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "row");

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col-md-3");
            builder.OpenComponent<CardImage>(39);
            builder.AddComponentParameter(40, "src", imageLink);
            builder.AddComponentParameter(41, "NoLazyLoad", NoLazyLoad);
            builder.AddComponentParameter(42, "alt", Card.Name);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(43, "\n                ");

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "col-md");
            // Each child component gets the same Card as currentItem; the ban list also gets
            // GameplayRarity.
            builder.OpenComponent<CardInformation>(46);
            builder.AddComponentParameter(47, "currentItem", Card);
            builder.CloseComponent();
            builder.AddMarkupContent(48, "\n\n                    ");
            builder.OpenComponent<CardBanlistComponent>(49);
            builder.AddComponentParameter(50, "GameplayRarity", GameplayRarity);
            builder.AddComponentParameter(51, "currentItem", Card);
            builder.CloseComponent();
            builder.AddMarkupContent(52, "\n                    <br>\n                    ");
            builder.OpenComponent<CardTypeComponent>(53);
            builder.AddComponentParameter(54, "currentItem", Card);
            builder.CloseComponent();
            // These close, in order, the col-md column, the row, the tooltip panel and the outer
            // tooltip-special div.
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes six frames starting at sequence, so the base values 6 and 12 used above do not
        /// overlap.
        /// </summary>
        private static void AddRarityImage(RenderTreeBuilder builder, int sequence, string image, string alt)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "style", RarityContainerStyle);
            builder.OpenElement(sequence + 2, "img");
            builder.AddAttribute(sequence + 3, "style", "width: 50%;");
            builder.AddAttribute(sequence + 4, "src", image);
            builder.AddAttribute(sequence + 5, "alt", alt);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
