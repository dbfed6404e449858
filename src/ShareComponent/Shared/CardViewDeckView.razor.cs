/*
 * Code-behind for a card tile in a deck view that derives the same display state as the analytics
 * tile, without modal or JavaScript handling. OnParametersSetAsync recomputes the game-mode flags,
 * image link and ban link each time the parent passes parameters. CardNumberImage maps the card
 * count to an image through CardExtension.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;

using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public partial class CardViewDeckView
    {
        [Parameter]
        public Card Card { get; set; }
        [Parameter]
        public int NumberOfCard { get; set; }
        [Parameter]
        public string GameplayRarity { get; set; }
        [Parameter]
        public bool IsContainMobileView { get; set; }
        public bool IsDownloading = false;
        public bool IsMasterDuel;
        public bool IsDuelLinks;
        public bool HasRarity;
        public bool HasBanlist;
        public string CardImage;
        public string BanUrl;
        protected override async Task OnParametersSetAsync()
        {
            IsMasterDuel = string.Equals(GameplayRarity, "master-duel", StringComparison.OrdinalIgnoreCase);
            IsDuelLinks = CardExtension.isDuelLinks(GameplayRarity);
            // True for any non-empty rarity string, not only the recognised game modes.
            HasRarity = !string.IsNullOrEmpty(GameplayRarity);
            HasBanlist = !string.IsNullOrEmpty(Card.BanList) || !string.IsNullOrEmpty(Card.BanDuelLink) || !string.IsNullOrEmpty(Card.BanMasterDuel);
            CardImage = Card?.Image?.GetCDNLink();
            if (HasBanlist)
            {
                BanUrl = CardExtension.GetBanLink(Card, GameplayRarity);
            }
        }
        /// <summary>
        /// Toggles rather than sets, so two calls in a row return IsDownloading to false.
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
        public string CardNumberImage
        {
            get
            {
                return CardExtension.GetNumberOfCardImage(NumberOfCard);
            }
        }
    }
}
