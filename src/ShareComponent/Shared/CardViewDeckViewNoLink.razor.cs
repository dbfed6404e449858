/*
 * Renders a card for a deck view as an anchor element with no href. The card may get rarity and
 * ban badges, then its picture through CardImage, then a copy-count badge. BuildRenderTree reads
 * the Card, GameplayRarity, BanNumber, NumberOfCard and NoLazyLoad parameters on every render. The
 * static helpers write the badge markup, each from a base sequence number that the caller passes
 * in. Card must be set before rendering, because its Image and Name are read in every case.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public class CardViewDeckViewNoLink : ComponentBase
    {
        private const string RarityContainerStyle = "text-align:right;display: flex;flex-direction: row-reverse;";
        /// <summary>
        /// Absolute position and z-index 3 put the ban badge above the card image, which is at
        /// z-index 1; its width is 2%, kept between 25px and 40px.
        /// </summary>
        private const string BanContainerStyle = "position:absolute;margin-top: 0.5px;width: 2%; min-width: 25px; max-width: 40px;z-index: 3;";

        [Parameter]
        public Card Card { get; set; }

        /// <summary>
        /// Looked up through CardExtension on every read, and used only when NumberOfCard is not
        /// zero.
        /// </summary>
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
        public string BanNumber { get; set; }
        [Parameter]
        public bool NoLazyLoad { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "a");
            // A null or empty GameplayRarity skips both the rarity badges and the ban badge.
            if (!string.IsNullOrEmpty(GameplayRarity))
            {
                if (GameplayRarity.Equals("master-duel", StringComparison.OrdinalIgnoreCase))
                {
                    AddRarityImage(builder, 1, Card.RarityMasterDuelImage, Card.RarityMasterDuel + " Rarity");
                }
                if (GameplayRarity.isDuelLinks())
                {
                    AddRarityImage(builder, 7, Card.RarityDuelLinkImage, Card.RarityDuelLink + " Rarity");
                }
                // An explicit BanNumber takes precedence over the card's own ban fields; no ban
                // badge is drawn when BanNumber and all three card fields are empty.
                if (!string.IsNullOrEmpty(BanNumber))
                {
                    AddBanImage(builder, 13, CardExtension.GenerateUrl(BanNumber));
                }
                else if (!string.IsNullOrEmpty(Card.BanList) || !string.IsNullOrEmpty(Card.BanDuelLink) || !string.IsNullOrEmpty(Card.BanMasterDuel))
                {
                    AddBanImage(builder, 17, CardExtension.GetBanLink(Card, GameplayRarity));
                }
            }

            // Numbering resumes at 21 because the badges use 1-6, 7-12, 13-16 and 17-20; Blazor's
            // diffing needs each code location to keep its own number.
            builder.OpenComponent<CardImage>(21);
            builder.AddComponentParameter(22, "NoLazyLoad", NoLazyLoad);
            builder.AddComponentParameter(23, "Class", "zoom");
            builder.AddComponentParameter(24, "src", Card.Image.GetCDNLink());
            builder.AddComponentParameter(25, "style", "z-index: 1; width: 100%; position: inherit;");
            builder.AddComponentParameter(26, "alt", Card.Name);
            builder.CloseComponent();

            // Zero draws no badge; for example, NumberOfCard 3 gives an img with alt "3 card".
            if (NumberOfCard != 0)
            {
                builder.OpenElement(27, "img");
                builder.AddAttribute(28, "src", CardNumberImage);
                builder.AddAttribute(29, "alt", NumberOfCard.ToString() + " card");
                builder.AddAttribute(30, "style", "z-index: 3; position: relative; display: flex; width: 2vw; right: -50%; bottom: 1.5vw;");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Uses six sequence numbers starting at sequence, so base values passed by callers must be
        /// at least six apart.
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

        private static void AddBanImage(RenderTreeBuilder builder, int sequence, string url)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "style", BanContainerStyle);
            builder.OpenElement(sequence + 2, "img");
            builder.AddAttribute(sequence + 3, "src", url);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
