/*
 * Shows a card thumbnail with optional rarity, ban and copy-count overlays. It renders the
 * thumbnail twice: once as a link shown only on large screens (d-none d-lg-block), and once as a
 * link-less anchor shown only below that breakpoint (d-lg-none). A hover tooltip follows, holding
 * a larger image and the CardInformation, CardBanlistComponent and CardTypeComponent details.
 * OnParametersSetAsync derives all the display flags, the image link and the ban link from Card
 * and GameplayRarity before each render, and BuildRenderTree only reads them. Clicks close a modal
 * through the JavaScript function removeBackDrop and toggle IsDownloading, which shows a Preloader
 * after the card.
 */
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
        /// <summary>
        /// Appended directly after "pointer-events: none;" in the tooltip style, so it must be
        /// valid CSS declarations; the default gives "pointer-events: none;left:33%".
        /// </summary>
        [Parameter]
        public string TextAligh { get; set; } = "left:33%";
        /// <summary>
        /// A new Guid per instance, so the ids "card-view-{Key}" and "card-view-tool-tip-{Key}"
        /// stay distinct when many cards share a page, while the two ids of one card share the same
        /// Guid.
        /// </summary>
        public Guid Key = Guid.NewGuid();
        [Parameter]
        public Card Card { get; set; }
        /// <summary>
        /// Zero hides the copy-count image; any other value is turned into an image source by
        /// GetNumberOfCardImage.
        /// </summary>
        [Parameter]
        public int NumberOfCard { get; set; }
        /// <summary>
        /// Drives HasRarity, IsMasterDuel, IsDuelLink, IsRushDuel and the ban link; when null or
        /// empty, HasRarity is false and no rarity or ban overlays render.
        /// </summary>
        [Parameter]
        public string GameplayRarity { get; set; }
        public bool IsMasterDuel { get; set; }
        public bool IsDuelLink { get; set; }
        public bool IsRushDuel { get; set; }
        public bool HasRarity { get; set; }
        /// <summary>
        /// Flipped by Navigate; while true, a Preloader is rendered after the card markup.
        /// </summary>
        public bool IsDownloading;
        public bool ShowBanUrl { get; set; }
        /// <summary>
        /// Assigned only when ShowBanUrl is true, and read only under that same condition.
        /// </summary>
        public string BanUrl { get; set; }
        public string CardImage { get; set; }
        /// <summary>
        /// Set to "display:none;" by CloseModal and CloseModalAndNavigate.
        /// </summary>
        public string display;
        /// <summary>
        /// Runs each time the parameters are set, before rendering, so the flags follow the current
        /// Card and GameplayRarity. For example, "Master-Duel" gives HasRarity true and
        /// IsMasterDuel true, because the comparison ignores case. ShowBanUrl is true if any of the
        /// three ban strings is non-empty.
        /// </summary>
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
        /// <summary>
        /// Acts as a toggle: the first call sets IsDownloading and shows the Preloader, and the
        /// next call clears it again. It is reached from the large-screen link through
        /// CloseModalAndNavigate and from the tooltip's onclick.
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
        /// <summary>
        /// Used by the small-screen anchor, which has no href, so a click there only hides and
        /// removes the backdrop without changing the page.
        /// </summary>
        public async Task CloseModal()
        {
            display = "display:none;";
            await removeBackDrop();
        }
        /// <summary>
        /// The backdrop is removed before Navigate flips IsDownloading; the page change itself
        /// comes from the anchor's href.
        /// </summary>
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
        /// <summary>
        /// Calls a global JavaScript function named removeBackDrop; an error thrown there surfaces
        /// as a JSException to the awaiting caller.
        /// </summary>
        public async Task removeBackDrop()
        {
            await JSRuntime.InvokeVoidAsync("removeBackDrop");
        }
        [Inject]
        private IImageService _imageService { get; set; }
        /// <summary>
        /// The output is an outer tooltip-special div holding the large-screen link, the
        /// small-screen anchor and the tooltip, followed by an optional Preloader as a sibling. The
        /// repeated blocks use separate sequence numbers so the diff keeps them apart.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "tooltip-special");
            __builder.OpenElement(2, "a");
            __builder.AddAttribute(3, "class", "d-none d-lg-block shining-img");
            __builder.AddAttribute(4, "id", "card-view-" + Key);
            // Passed as plain strings, so the browser runs these as inline script handlers rather
            // than as Blazor callbacks.
            __builder.AddAttribute(5, "onmouseenter", "onCardViewEvent(this)");
            __builder.AddAttribute(6, "onmouseout", "hideWhenMouseOut(this)");

            // A Rush Duel rarity prefixes "/rush-duel", giving "/rush-duel/card/" plus the fixed
            // name; otherwise the link is "/card/" plus the fixed name.
            __builder.AddAttribute(7, "href", $"{(IsRushDuel ? "/rush-duel" : "")}/card/" + InterfaceService.Services.NameUltilities.FixName(Card.Name));

            __builder.AddAttribute(8, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
            () => CloseModalAndNavigate()
            ));

            // The ban badge sits inside this check, so a banned card shows no ban badge unless
            // GameplayRarity is non-empty.
            if (HasRarity)
            {
                // The Master Duel and Duel Links checks are independent; if both were true, both
                // badges would stack.
                if (IsMasterDuel)
                {
                    __builder.OpenElement(9, "div");
                    __builder.AddAttribute(10, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(11, "img");

                    __builder.AddAttribute(12, "style", "width: 50%;");
                    __builder.AddAttribute(13, "src", Card.RarityMasterDuelImage);
                    __builder.AddAttribute(14, "alt", $"{Card.RarityMasterDuel} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();
                }

                if (IsDuelLink)
                {
                    __builder.OpenElement(15, "div");
                    __builder.AddAttribute(16, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(17, "img");

                    __builder.AddAttribute(18, "style", "width: 50%;");
                    __builder.AddAttribute(19, "src", Card.RarityDuelLinkImage);
                    __builder.AddAttribute(20, "alt", $"{Card.RarityDuelLink} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();

                }

                if (ShowBanUrl)
                {
                    __builder.OpenElement(21, "div");
                    __builder.AddAttribute(22, "style", "position:absolute;width:28%;z-index: 3;");
                    __builder.OpenElement(23, "img");

                    __builder.AddAttribute(24, "src", BanUrl);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }
            }



            // Positioned absolutely at the bottom-right over the card image, with width 50% here
            // and 60% in the small-screen copy.
            if (NumberOfCard != 0)
            {

                __builder.OpenElement(25, "img");

                __builder.AddAttribute(26, "src", CardNumberImage);
                __builder.AddAttribute(27, "alt", $"{NumberOfCard} card");
                __builder.AddAttribute(28, "style", "z-index: 1;position: absolute;width: 50%;right: -2px;bottom: 2px;");
                __builder.CloseElement();
            }

            // The same CardImage source appears in all three places; only this link and the
            // small-screen copy add the zoom class and full-width style.
            __builder.OpenComponent<ShareComponent.Shared.CardImage>(29);
            __builder.AddComponentParameter(30, "Class", "zoom");
            __builder.AddComponentParameter(31, "src", this.CardImage);
            __builder.AddComponentParameter(32, "style", "z-index: 1;width: 100%;");
            __builder.AddComponentParameter(33, "alt", Card.Name);
            __builder.CloseComponent();
            // Closes the large-screen anchor before the small-screen one starts.
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\n\n    ");
            // Has no href, so tapping it below the large breakpoint only closes the modal.
            __builder.OpenElement(35, "a");
            __builder.AddAttribute(36, "class", "d-lg-none nav-link-style");

            __builder.AddAttribute(37, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
        () => CloseModal()
        ));

            if (HasRarity)
            {
                if (IsMasterDuel)
                {
                    __builder.OpenElement(38, "div");
                    __builder.AddAttribute(39, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(40, "img");

                    __builder.AddAttribute(41, "style", "width: 50%;");
                    __builder.AddAttribute(42, "src", Card.RarityMasterDuelImage);
                    __builder.AddAttribute(43, "alt", $"{Card.RarityMasterDuel} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();
                }

                if (IsDuelLink)
                {
                    __builder.OpenElement(44, "div");
                    __builder.AddAttribute(45, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(46, "img");

                    __builder.AddAttribute(47, "style", "width: 50%;");
                    __builder.AddAttribute(48, "src", Card.RarityDuelLinkImage);
                    __builder.AddAttribute(49, "alt", $"{Card.RarityDuelLink} Rarity");
                    __builder.CloseElement();

                    __builder.CloseElement();

                }

                // The ban badge here is sized in viewport width (4.5vw) rather than as a
                // percentage of its wrapper as in the large-screen copy.
                if (ShowBanUrl)
                {
                    __builder.OpenElement(50, "div");
                    __builder.AddAttribute(51, "style", "text-align: left;");
                    __builder.OpenElement(52, "img");

                    __builder.AddAttribute(53, "style", "width: 4.5vw; margin-top: -0vw; position: absolute;z-index: 3;");
                    __builder.AddAttribute(54, "src", BanUrl);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }
            }




            if (NumberOfCard != 0)
            {
                __builder.OpenElement(55, "img");

                __builder.AddAttribute(56, "src", CardNumberImage);
                __builder.AddAttribute(57, "alt", $"{NumberOfCard} card");
                __builder.AddAttribute(58, "style", "z-index: 3;position: absolute;width: 60%;right: -5px;bottom: 2px;");
                __builder.CloseElement();
            }

            __builder.OpenComponent<ShareComponent.Shared.CardImage>(59);
            __builder.AddComponentParameter(60, "Class", "zoom");
            __builder.AddComponentParameter(61, "src", this.CardImage);
            __builder.AddComponentParameter(62, "style", "z-index: 1;width: 100%;");
            __builder.AddComponentParameter(63, "alt", Card.Name);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(64, "\n\n    ");
            // pointer-events: none lets the mouse pass through the tooltip to what lies beneath
            // it.
            __builder.OpenElement(65, "div");
            __builder.AddAttribute(66, "class", "tooltiptext-special-card");
            __builder.AddAttribute(67, "id", "card-view-tool-tip-" + Key);
            __builder.AddAttribute(68, "style", "pointer-events: none;" + TextAligh);
             
            __builder.AddAttribute(69, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Navigate));

            __builder.OpenElement(70, "div");
            __builder.AddAttribute(71, "class", "row");
            __builder.OpenElement(72, "div");
            __builder.AddAttribute(73, "class", "col-md-3");
            __builder.OpenElement(74, "div");
            __builder.AddAttribute(75, "class", "row");
            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", "col-12");



            // The tooltip's rarity images are narrower (40%), its ban badge is 6% wide, and these
            // images carry no alt text.
            if (HasRarity)
            {
                if (IsMasterDuel)
                {
                    __builder.OpenElement(78, "div");
                    __builder.AddAttribute(79, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(80, "img");

                    __builder.AddAttribute(81, "style", "width: 40%;");
                    __builder.AddAttribute(82, "src", Card.RarityMasterDuelImage);
                    __builder.CloseElement();

                    __builder.CloseElement();
                }

                if (IsDuelLink)
                {
                    __builder.OpenElement(83, "div");
                    __builder.AddAttribute(84, "style", "text-align:right;display: flex;flex-direction: row-reverse;");
                    __builder.OpenElement(85, "img");

                    __builder.AddAttribute(86, "style", "width: 40%;");
                    __builder.AddAttribute(87, "src", Card.RarityDuelLinkImage);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }

                if (ShowBanUrl)
                {
                    __builder.OpenElement(88, "div");
                    __builder.AddAttribute(89, "style", "position:absolute;width:6%;z-index: 3;");
                    __builder.OpenElement(90, "img");

                    __builder.AddAttribute(91, "src", BanUrl);
                    __builder.CloseElement();

                    __builder.CloseElement();

                }
            }


            // Given only src and alt, so it keeps CardImage's own default styling.
            __builder.OpenComponent<ShareComponent.Shared.CardImage>(92);
            __builder.AddComponentParameter(93, "src", this.CardImage);
            __builder.AddComponentParameter(94, "alt", Card.Name);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(95, "\n            ");
            __builder.OpenElement(96, "div");
            __builder.AddAttribute(97, "class", "col-md-9");
            __builder.OpenComponent<ShareComponent.Shared.CardInformation>(98);
            __builder.AddComponentParameter(99, "currentItem", Card);
            __builder.CloseComponent();
            __builder.AddMarkupContent(100, "\n\n                ");
            __builder.OpenComponent<ShareComponent.Shared.CardBanlistComponent>(101);
            __builder.AddComponentParameter(102, "GameplayRarity", GameplayRarity);
            __builder.AddComponentParameter(103, "currentItem", Card);
            __builder.CloseComponent();
            __builder.AddMarkupContent(104, "\n                <br>\n                ");
            // IsCardDetailsPage is not passed, so it stays false and the type tags use the compact
            // label and col-md-5 buttons.
            __builder.OpenComponent<ShareComponent.Shared.CardTypeComponent>(105);
            __builder.AddComponentParameter(106, "currentItem", Card);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // Closes the outer tooltip-special div; the Preloader below therefore renders after it
            // as a sibling.
            __builder.CloseElement();
            if (IsDownloading)
            {
                __builder.OpenComponent<Preloader>(107);
                __builder.CloseComponent();
            }
        }
    }
}
