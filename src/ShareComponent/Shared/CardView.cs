using InterfaceService.Services;
using YGOVN2.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using ShareLoading;
using System;
using System.Threading.Tasks;

namespace ShareComponent.Shared
{
    public class CardView : ComponentBase
    {
        [Parameter]
        public string TextAligh { get; set; } = "left:33%";
        public Guid Key = Guid.NewGuid();
        [Parameter]
        public Card Card { get; set; }
        [Parameter]
        public int NumberOfCard { get; set; }
        [Parameter]
        public string GameplayRarity { get; set; }
        public bool IsMasterDuel { get; set; }
        public bool IsDuelLink { get; set; }
        public bool IsRushDuel { get; set; }
        public bool HasRarity { get; set; }
        public bool IsDownloading;
        public bool ShowBanUrl { get; set; }
        public string BanUrl { get; set; }
        public string CardImage { get; set; }
        public string display;
        protected override async Task OnParametersSetAsync()
        {
            HasRarity = !string.IsNullOrEmpty(GameplayRarity);
            IsMasterDuel = string.Equals(GameplayRarity, "master-duel", StringComparison.OrdinalIgnoreCase);
            IsDuelLink = GameplayRarity.isDuelLinks();
            IsRushDuel = GameplayRarity.isRushDuel();
            ShowBanUrl = !string.IsNullOrEmpty(Card.BanList) || !string.IsNullOrEmpty(Card.BanDuelLink) || !string.IsNullOrEmpty(Card.BanMasterDuel);
            CardImage = Card?.Image?.GetCDNLink();
            if (ShowBanUrl)
            {
                BanUrl = Card.GetBanLink(GameplayRarity);
            }
        }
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
            display = "display:none;";
            await removeBackDrop();
            Navigate();
        }
        /// <summary>
        /// Number card image
        /// </summary>
        public string CardNumberImage { get { return NumberOfCard.GetNumberOfCardImage(); } }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        public async Task removeBackDrop()
        {
            await JSRuntime.InvokeVoidAsync("removeBackDrop");
        }
        [Inject]
        private IImageService _imageService { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            #pragma warning disable 414, 219
            int __seq0 = 0;
            int __seq1 = 1;
            int __seq2 = 2;
            int __seq3 = 3;
            int __seq4 = 4;
            int __seq5 = 5;
            int __seq6 = 6;
            int __seq7 = 7;
            int __seq8 = 8;
            int __seq9 = 9;
            int __seq10 = 10;
            int __seq11 = 11;
            int __seq12 = 12;
            int __seq13 = 13;
            int __seq14 = 14;
            int __seq15 = 15;
            int __seq16 = 16;
            int __seq17 = 17;
            int __seq18 = 18;
            int __seq19 = 19;
            int __seq20 = 20;
            int __seq21 = 21;
            int __seq22 = 22;
            int __seq23 = 23;
            int __seq24 = 24;
            int __seq25 = 25;
            int __seq26 = 26;
            int __seq27 = 27;
            int __seq28 = 28;
            int __seq29 = 29;
            int __seq30 = 30;
            int __seq31 = 31;
            int __seq32 = 32;
            int __seq33 = 33;
            int __seq34 = 34;
            int __seq35 = 35;
            int __seq36 = 36;
            int __seq37 = 37;
            int __seq38 = 38;
            int __seq39 = 39;
            int __seq40 = 40;
            int __seq41 = 41;
            int __seq42 = 42;
            int __seq43 = 43;
            int __seq44 = 44;
            int __seq45 = 45;
            int __seq46 = 46;
            int __seq47 = 47;
            int __seq48 = 48;
            int __seq49 = 49;
            int __seq50 = 50;
            int __seq51 = 51;
            int __seq52 = 52;
            int __seq53 = 53;
            int __seq54 = 54;
            int __seq55 = 55;
            int __seq56 = 56;
            int __seq57 = 57;
            int __seq58 = 58;
            int __seq59 = 59;
            int __seq60 = 60;
            int __seq61 = 61;
            int __seq62 = 62;
            int __seq63 = 63;
            int __seq64 = 64;
            int __seq65 = 65;
            int __seq66 = 66;
            int __seq67 = 67;
            int __seq68 = 68;
            int __seq69 = 69;
            int __seq70 = 70;
            int __seq71 = 71;
            int __seq72 = 72;
            int __seq73 = 73;
            int __seq74 = 74;
            int __seq75 = 75;
            int __seq76 = 76;
            int __seq77 = 77;
            int __seq78 = 78;
            int __seq79 = 79;
            int __seq80 = 80;
            int __seq81 = 81;
            int __seq82 = 82;
            int __seq83 = 83;
            int __seq84 = 84;
            int __seq85 = 85;
            int __seq86 = 86;
            int __seq87 = 87;
            int __seq88 = 88;
            int __seq89 = 89;
            int __seq90 = 90;
            int __seq91 = 91;
            int __seq92 = 92;
            int __seq93 = 93;
            int __seq94 = 94;
            int __seq95 = 95;
            int __seq96 = 96;
            int __seq97 = 97;
            int __seq98 = 98;
            int __seq99 = 99;
            int __seq100 = 100;
            int __seq101 = 101;
            int __seq102 = 102;
            int __seq103 = 103;
            int __seq104 = 104;
            int __seq105 = 105;
            int __seq106 = 106;
            int __seq107 = 107;

            __builder.OpenElement(__seq0, "div");
            __builder.AddAttribute(__seq1, "class", "tooltip-special");
            __builder.OpenElement(__seq2, "a");
            __builder.AddAttribute(__seq3, "class", "d-none d-lg-block shining-img");
            __builder.AddAttribute(__seq4, "id", "card-view-" + Key);
            __builder.AddAttribute(__seq5, "onmouseenter", "onCardViewEvent(this)");
            __builder.AddAttribute(__seq6, "onmouseout", "hideWhenMouseOut(this)");

            __builder.AddAttribute(__seq7, "href", $"{(IsRushDuel ? "/rush-duel" : "")}/card/" + InterfaceService.Services.NameUltilities.FixName(Card.Name));

            __builder.AddAttribute(__seq8, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
            () => CloseModalAndNavigate()
            ));

            if (HasRarity)
            {
                if (IsMasterDuel)
                {
                    __builder.OpenElement(__seq9, "div");
                    __builder.AddAttribute(__seq10, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(__seq11, "img");

                    __builder.AddAttribute(__seq12, "style", "width: 50%;");
                    __builder.AddAttribute(__seq13, "src", Card.RarityMasterDuelImage);
                    __builder.AddAttribute(__seq14, "alt", $"{Card.RarityMasterDuel} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();
                }

                if (IsDuelLink)
                {
                    __builder.OpenElement(__seq15, "div");
                    __builder.AddAttribute(__seq16, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(__seq17, "img");

                    __builder.AddAttribute(__seq18, "style", "width: 50%;");
                    __builder.AddAttribute(__seq19, "src", Card.RarityDuelLinkImage);
                    __builder.AddAttribute(__seq20, "alt", $"{Card.RarityDuelLink} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();

                }

                if (ShowBanUrl)
                {
                    __builder.OpenElement(__seq21, "div");
                    __builder.AddAttribute(__seq22, "style", "position:absolute;width:28%;z-index: 3;");
                    __builder.OpenElement(__seq23, "img");

                    __builder.AddAttribute(__seq24, "src", BanUrl);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }
            }



            if (NumberOfCard != 0)
            {

                __builder.OpenElement(__seq25, "img");

                __builder.AddAttribute(__seq26, "src", CardNumberImage);
                __builder.AddAttribute(__seq27, "alt", $"{NumberOfCard} card");
                __builder.AddAttribute(__seq28, "style", "z-index: 1;position: absolute;width: 50%;right: -2px;bottom: 2px;");
                __builder.CloseElement();
            }

            __builder.OpenComponent<ShareComponent.Shared.CardImage>(__seq29);
            __builder.AddComponentParameter(__seq30, "Class", "zoom");
            __builder.AddComponentParameter(__seq31, "src", this.CardImage);
            __builder.AddComponentParameter(__seq32, "style", "z-index: 1;width: 100%;");
            __builder.AddComponentParameter(__seq33, "alt", Card.Name);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(__seq34, "\n\n    ");
            __builder.OpenElement(__seq35, "a");
            __builder.AddAttribute(__seq36, "class", "d-lg-none nav-link-style");

            __builder.AddAttribute(__seq37, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
        () => CloseModal()
        ));

            if (HasRarity)
            {
                if (IsMasterDuel)
                {
                    __builder.OpenElement(__seq38, "div");
                    __builder.AddAttribute(__seq39, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(__seq40, "img");

                    __builder.AddAttribute(__seq41, "style", "width: 50%;");
                    __builder.AddAttribute(__seq42, "src", Card.RarityMasterDuelImage);
                    __builder.AddAttribute(__seq43, "alt", $"{Card.RarityMasterDuel} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();
                }

                if (IsDuelLink)
                {
                    __builder.OpenElement(__seq44, "div");
                    __builder.AddAttribute(__seq45, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(__seq46, "img");

                    __builder.AddAttribute(__seq47, "style", "width: 50%;");
                    __builder.AddAttribute(__seq48, "src", Card.RarityDuelLinkImage);
                    __builder.AddAttribute(__seq49, "alt", $"{Card.RarityDuelLink} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();

                }

                if (ShowBanUrl)
                {
                    __builder.OpenElement(__seq50, "div");
                    __builder.AddAttribute(__seq51, "style", "text-align: left;");
                    __builder.OpenElement(__seq52, "img");

                    __builder.AddAttribute(__seq53, "style", "width: 4.5vw; margin-top: -0vw; position: absolute;z-index: 3;");
                    __builder.AddAttribute(__seq54, "src", BanUrl);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }
            }




            if (NumberOfCard != 0)
            {
                __builder.OpenElement(__seq55, "img");

                __builder.AddAttribute(__seq56, "src", CardNumberImage);
                __builder.AddAttribute(__seq57, "alt", $"{NumberOfCard} card");
                __builder.AddAttribute(__seq58, "style", "z-index: 3;position: absolute;width: 60%;right: -5px;bottom: 2px;");
                __builder.CloseElement();
            }

            __builder.OpenComponent<ShareComponent.Shared.CardImage>(__seq59);
            __builder.AddComponentParameter(__seq60, "Class", "zoom");
            __builder.AddComponentParameter(__seq61, "src", this.CardImage);
            __builder.AddComponentParameter(__seq62, "style", "z-index: 1;width: 100%;");
            __builder.AddComponentParameter(__seq63, "alt", Card.Name);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(__seq64, "\n\n    ");
            __builder.OpenElement(__seq65, "div");
            __builder.AddAttribute(__seq66, "class", "tooltiptext-special-card");
            __builder.AddAttribute(__seq67, "id", "card-view-tool-tip-" + Key);
            __builder.AddAttribute(__seq68, "style", "pointer-events: none;" + TextAligh);
             
            __builder.AddAttribute(__seq69, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Navigate));

            __builder.OpenElement(__seq70, "div");
            __builder.AddAttribute(__seq71, "class", "row");
            __builder.OpenElement(__seq72, "div");
            __builder.AddAttribute(__seq73, "class", "col-md-3");
            __builder.OpenElement(__seq74, "div");
            __builder.AddAttribute(__seq75, "class", "row");
            __builder.OpenElement(__seq76, "div");
            __builder.AddAttribute(__seq77, "class", "col-12");



            if (HasRarity)
            {
                if (IsMasterDuel)
                {
                    __builder.OpenElement(__seq78, "div");
                    __builder.AddAttribute(__seq79, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(__seq80, "img");

                    __builder.AddAttribute(__seq81, "style", "width: 40%;");
                    __builder.AddAttribute(__seq82, "src", Card.RarityMasterDuelImage);
                    __builder.CloseElement();

                    __builder.CloseElement();
                }

                if (IsDuelLink)
                {
                    __builder.OpenElement(__seq83, "div");
                    __builder.AddAttribute(__seq84, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(__seq85, "img");

                    __builder.AddAttribute(__seq86, "style", "width: 40%;");
                    __builder.AddAttribute(__seq87, "src", Card.RarityDuelLinkImage);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }

                if (ShowBanUrl)
                {
                    __builder.OpenElement(__seq88, "div");
                    __builder.AddAttribute(__seq89, "style", "position:absolute;width:6%;z-index: 3;");
                    __builder.OpenElement(__seq90, "img");

                    __builder.AddAttribute(__seq91, "src", BanUrl);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }
            }


            __builder.OpenComponent<ShareComponent.Shared.CardImage>(__seq92);
            __builder.AddComponentParameter(__seq93, "src", this.CardImage);
            __builder.AddComponentParameter(__seq94, "alt", Card.Name);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(__seq95, "\n            ");
            __builder.OpenElement(__seq96, "div");
            __builder.AddAttribute(__seq97, "class", "col-md-9");
            __builder.OpenComponent<ShareComponent.Shared.CardInformation>(__seq98);
            __builder.AddComponentParameter(__seq99, "currentItem", Card);
            __builder.CloseComponent();
            __builder.AddMarkupContent(__seq100, "\n\n                ");
            __builder.OpenComponent<ShareComponent.Shared.CardBanlistComponent>(__seq101);
            __builder.AddComponentParameter(__seq102, "GameplayRarity", GameplayRarity);
            __builder.AddComponentParameter(__seq103, "currentItem", Card);
            __builder.CloseComponent();
            __builder.AddMarkupContent(__seq104, "\n                <br>\n                ");
            __builder.OpenComponent<ShareComponent.Shared.CardTypeComponent>(__seq105);
            __builder.AddComponentParameter(__seq106, "currentItem", Card);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            if (IsDownloading)
            {
                __builder.OpenComponent<Preloader>(__seq107);
                __builder.CloseComponent();
            }
            #pragma warning restore 414, 219
        }
    }
}
