/*
 * Code-behind for a card display component: on initialization it fetches one card by id, using the
 * rush or the regular lookup depending on GameplayRarity, then derives the mode flags, the banlist
 * flag and the image link from that card. The modal methods hide the element through the display
 * style and ask JavaScript to remove the backdrop, and one of them then toggles IsDownloading.
 */
using InterfaceService.Services;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ShareLoading;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
namespace ShareComponent.Shared
{
    public partial class CardAPIView
    {
        public bool IsDownloading;
        [Parameter] public int CardId { get; set; }
        [Parameter] public int NumberOfCard { get; set; } = 0;
        [Parameter] public string TextAligh { get; set; } = "left:33%";
        [Parameter] public string GameplayRarity { get; set; }
        [Inject] IJSRuntime JSRuntime { get; set; }
        [Inject] IImageService _imageService { get; set; }
        [Inject] ICardService _cardService { get; set; }
        /// <summary>
        /// A new Guid is created for each component instance, so each instance holds its own value.
        /// </summary>
        public Guid Key = Guid.NewGuid();
        public Card Card;
        public bool IsMasterDuel;
        public bool IsDuelLinks;
        public bool HasRarity;
        public bool HasBanlist;
        public string CardImage;
        public string display;

        protected override async Task OnInitializedAsync()
        {
            // The card is fetched first because HasBanlist and CardImage below read Card; when
            // CardId is 0 nothing is fetched, Card stays null, HasBanlist is false and CardImage
            // is null.
            await GetData();

            // The comparison ignores case and accepts a null GameplayRarity, which gives false.
            IsMasterDuel = string.Equals(GameplayRarity, "master-duel", StringComparison.OrdinalIgnoreCase);

            IsDuelLinks = GameplayRarity.isDuelLinks();

            HasRarity = !string.IsNullOrEmpty(GameplayRarity);

            // Any one of the three banlist fields being non-empty is enough, so a card with only
            // BanMasterDuel set still counts as banlisted.
            HasBanlist = Card != null
                && (!string.IsNullOrEmpty(Card.BanList)
                || !string.IsNullOrEmpty(Card.BanDuelLink)
                || !string.IsNullOrEmpty(Card.BanMasterDuel));

            CardImage = Card?.Image?.GetCDNLink();
        }
        
        public void Navigate()
        {
            // Each call flips IsDownloading, so two calls in a row restore the starting value.
            if (IsDownloading)
            {
                IsDownloading = false;
            }
            else
            {
                IsDownloading = true;
            }

        }

        public async Task CloseModal()
        {
            display = "display:none;";
            await removeBackDrop();
        }

        public async Task CloseModalAndNavigate()
        {
            display = "display:none;";
            await removeBackDrop();
            // The toggle happens only after the JavaScript backdrop call has finished.
            Navigate();
        }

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

        public async Task GetData()
        {
            //Card
            if (CardId != 0)
            {
                // The rarity string picks the service method, so the same CardId is looked up in
                // the rush data or the regular data depending on GameplayRarity.
                if (GameplayRarity.isRushDuel())
                {
                    Card = await _cardService.GetSingleRushCardByCardId(CardId);
                }
                else
                {
                    Card = await _cardService.GetSingleCardByCardId(CardId);
                }
            }
            // IsDownloading is reset even when no fetch ran, so it is false once initialization
            // has finished.
            IsDownloading = false;
        }
    }
}
