/*
 * Code-behind for a card tile that shows a card with a count and a percentage supplied by its
 * parent. Whenever parameters arrive, OnParametersSetAsync turns the gameplay rarity string and
 * the card's ban fields into flags, an image link and a ban link for the markup to read. Navigate
 * flips a downloading flag. The two close methods hide the modal through the display style, then
 * call the page's JavaScript removeBackDrop function.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public partial class CardViewAnalytics
    {
        [Parameter]
        public Card Card { get; set; }
        public bool IsDownloading = false;
        [Parameter]
        public int NumberOfCard { get; set; }
        [Parameter]
        public double Percentage { get; set; }
        public bool IsMasterDuel;
        public bool IsDuelLinks;
        public bool HasRarity;
        public bool HasBanlist;
        public string CardImage;
        public string BanUrl;
        [Parameter]
        public string GameplayRarity { get; set; }
        [Parameter]
        public bool IsMetaDuelist { get; set; }
        [Inject]
        IJSRuntime JSRuntime { get; set; }

        [Inject]
        IImageService _imageService { get; set; }
        [Parameter]
        public string TextAligh { get; set; } = "left:33%";
        protected override async Task OnParametersSetAsync()
        {
            // The comparison ignores case, so "Master-Duel" and "MASTER-DUEL" both set
            // IsMasterDuel.
            IsMasterDuel = string.Equals(GameplayRarity, "master-duel", StringComparison.OrdinalIgnoreCase);
            IsDuelLinks = CardExtension.isDuelLinks(GameplayRarity);
            HasRarity = !string.IsNullOrEmpty(GameplayRarity);
            // Any one of the three ban fields being non-empty is enough to set HasBanlist.
            HasBanlist = !string.IsNullOrEmpty(Card.BanList) || !string.IsNullOrEmpty(Card.BanDuelLink) || !string.IsNullOrEmpty(Card.BanMasterDuel);
            CardImage = Card?.Image?.GetCDNLink();
            // BanUrl is only reassigned here, so when no ban list applies it keeps its earlier
            // value.
            if (HasBanlist)
            {
                BanUrl = CardExtension.GetBanLink(Card, GameplayRarity);
            }
        }
        /// <summary>
        /// Each call flips IsDownloading: false becomes true and true becomes false.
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
        public async Task CloseModal()
        {
            
            display = "display:none;";
            await removeBackDrop();
        }
        public async Task CloseModalAndNavigate()
        {

            // The modal is hidden and the backdrop removed before Navigate flips the downloading
            // flag.
            display = "display:none;";
            await removeBackDrop();
            Navigate();
        }
        public string display;
        /// <summary>
        /// Created once per component instance, so each tile gets its own value.
        /// </summary>
        public Guid Key = Guid.NewGuid();
        public string CardNumberImage
        {
            get
            {
                return CardExtension.GetNumberOfCardImage(NumberOfCard);
            }
        }
        public async Task removeBackDrop()
        {
            await JSRuntime.InvokeVoidAsync("removeBackDrop");
        }
    }
}
