/*
 * A Blazor component that shows one deck's cards in main, extra and side sections, prices the deck
 * for a chosen print setting and adds it to the cart. On initialization GetData reads the
 * authentication state, fetches the deck's cards by deck id and expands them to one entry per
 * copy. It then splits them into main and extra lists with IsMainDeckCard, builds the side list,
 * and sets the counts and the price. BuildRenderTree draws a loading indicator or the price, the
 * cart button and the print-setting dropdown, then the card grids and a modal dialog. Clicking a
 * tile opens that modal only when the screen width, read through JavaScript after the first
 * render, is below 768.
 */
using InterfaceService.State;
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Majorsoft.Blazor.Components.Modal;
using InterfaceService.Services;
using ShopService.Services;
using Microsoft.JSInterop;
using System.Text.Json.Serialization;
using System;
using System.Text.Json;
using Radzen;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Rendering;
using Majorsoft.Blazor.Components.Loading;
using Radzen.Blazor;
using EnumExtensions = YGOVN2.Shared.EnumExtensions;
using ShareLoading;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Markup comes only from the overridden BuildRenderTree. The card lists and counts it draws
    /// stay empty until GetData has loaded a deck with a nonzero Id.
    /// </summary>
    public class ExampleDeckViewCustom:ComponentBase
    {
        [Inject]
        private IUserService _userService { get; set; }
        [Inject]
        private IAuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject]
        private IShopService _shopService { get; set; }
        [Inject]
        private IShoppingCart _shoppingCart { get; set; }
        [Inject]
        private IDeckService _deckService { get; set; }
        [Inject]
        private ICardService _cardService { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// While Deck is null or its Id is 0, GetData loads nothing and the renderer omits the cart
        /// button and card grids.
        /// </summary>
        [Parameter]
        public Deck Deck { get; set; } = new Deck();
        [Parameter]
        public bool LeftAlign { get; set; }
        /// <summary>
        /// These modal settings are passed to ModalDialog on every render and are never changed in
        /// this class.
        /// </summary>
        private bool _modalAnimate = false;
        private double _overlayOpacity = .3;
        private double _modalWitdth = 800;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalCentered = true;
        private bool _modalShowClose = true;
        /// <summary>
        /// Card shown in the modal body; OpenModal sets it just before opening the dialog.
        /// </summary>
        public Card currentCard = new Card();
        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it is null until the
        /// first render; OpenModal and CloseModal rely on it.
        /// </summary>
        private ModalDialog _dialog;
        /// <summary>
        /// Viewport width from the JavaScript function GetScreenWidth, read once after the first
        /// render; it stays 0 before that.
        /// </summary>
        public double Screen;
        /// <summary>
        /// Main and extra deck cards with one entry per copy. GetData only fetches when this is
        /// null or empty, so a second call does not add the copies again.
        /// </summary>
        public List<Card> CardList = new List<Card>();
        /// <summary>
        /// Starts at Ink and is bound two-way to the dropdown; CalculatePrice turns it into a
        /// per-card price.
        /// </summary>
        public int PrintSettingId = EnumExtensions.GetIntValue(PrintSettings.Ink);
        public int mainDeckCardCount;
        public int ExtraDeckCardCount;
        /// <summary>
        /// Dropdown options, rebuilt on each GetData call with the Ink and Ultimate entries.
        /// </summary>
        public List<SelectDropDown> Types = new List<SelectDropDown>();


        public List<Card> mainDeckCardList = new List<Card>();
        public List<Card> ExtraDeckCardList = new List<Card>();
        public List<Card> SideDeckCardList = new List<Card>();
        public List<Cart> Carts = new List<Cart>();
        /// <summary>
        /// Set from the authentication state's isSuccess in GetData.
        /// </summary>
        public bool IsAuthenticated;
        /// <summary>
        /// Loaded lazily by AddToCart and then reused, so the email lookup runs at most once while
        /// Id stays filled.
        /// </summary>
        public CustomUser User = new CustomUser();
        /// <summary>
        /// Resolves the user by email only when authenticated and not yet loaded. It then hands the
        /// deck, print setting and user to the shop service. The JavaScript success callback runs
        /// only after that call completes without throwing.
        /// </summary>
        public async Task AddToCart(Deck deck)
        {
            if (IsAuthenticated && string.IsNullOrEmpty(User.Id))
            {
                var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
                var email = authState.email;
                User = await _userService.GetSingleUserByEmail(email);
            }
            await _shopService.AddDeckToCart(deck, PrintSettingId, IsAuthenticated, User);
            await JSRuntime.InvokeVoidAsync("AddToCartSuccess");
        }
        void ClearMessages()
        {
            _shoppingCart.ClearMessages();
        }
        public string Price;
        /// <summary>
        /// Prices every copy in all three sections at one per-card rate. For example, 40 main, 15
        /// extra and 15 side copies give 70 times the rate. Any print setting other than Ink or
        /// Ultimate leaves the rate at 0.
        /// </summary>
        public void CalculatePrice()
        {
            double count = mainDeckCardCount + ExtraDeckCardCount + SideDeckCardList.Count;
            int price = 0;
            if (PrintSettingId == PrintSettings.Ink.GetIntValue())
            {
                price = PrintPrices.Ink.GetIntValue();
            }
            else if (PrintSettingId == PrintSettings.Ultimate.GetIntValue())
            {
                price = PrintPrices.Ultimate.GetIntValue();
            }
            // ConvertCurrenct formats the total for display in the header.
            Price = (count * price).ConvertCurrenct();
            // Forces a re-render so the new Price shows, whether called from GetData or from the
            // dropdown's Change callback.
            StateHasChanged();
        }
        /// <summary>
        /// On screens 768 wide or more a tile click does nothing here.
        /// </summary>
        public async Task OpenModal(Card card)
        {
            if (Screen < 768)
            {
                currentCard = card;
                await _dialog.Open();
            }
        }
        /// <summary>
        /// Loads and arranges the deck's cards, then prices them. The loading flag hides the price
        /// and controls for the duration.
        /// </summary>
        public async Task GetData()
        {
            IsLoadding = true;
            Types = new List<SelectDropDown>();
            var defaultItem = new SelectDropDown();
            defaultItem.Name = "In: " + PrintSettings.Ink.GetDisplayName();
            defaultItem.Id = PrintSettings.Ink.GetIntValue();
            var ultimateItem = new SelectDropDown();
            ultimateItem.Name = "In: " + PrintSettings.Ultimate.GetDisplayName();
            ultimateItem.Id = PrintSettings.Ultimate.GetIntValue();
            Types.Add(defaultItem);
            Types.Add(ultimateItem);
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            IsAuthenticated = authState.isSuccess;
            // The deck must have an id and CardList must be empty. This keeps repeated calls from
            // fetching again or duplicating copies.
            if(Deck != null && Deck.Id != 0 && (CardList == null || CardList.Count == 0))
            {
                var res = await _cardService.GetListCardByDeckId(Deck.Id);
                // The service result is also the source for side-deck cards, so only cards whose
                // id appears in the main list CardIDList are kept here.
                CardList = res.Where(c => Deck.CardIDList.Exists(d => d == c.CardId)).ToList();
                // Iterates a snapshot because the loop appends to CardList. An id listed three
                // times in CardIDList gets two extra entries, for three in total.
                foreach (var item in CardList.ToList())
                {
                    // The null-conditional makes this a nullable int; a null result compares as
                    // not greater than 1, so no copies are added.
                    var copyCount = Deck.CardIDList?.Count(c => c == item.CardId);
                    if (copyCount > 1)
                    {
                        for (var i = 0; i < copyCount - 1; i++)
                        {
                            CardList.Add(item);
                        }
                    }
                }
                mainDeckCardList = new List<Card>();
                ExtraDeckCardList = new List<Card>();
                SideDeckCardList = new List<Card>();
                // Main and extra are split by card type alone. Each list is sorted independently.
                mainDeckCardList = CardList?.Where(c => c.Type.IsMainDeckCard() && Deck.CardIDList.Exists(d => d == c.CardId)).ToList().SortCards();
                mainDeckCardCount = mainDeckCardList.Count();
                ExtraDeckCardList = CardList?.Where(c => !c.Type.IsMainDeckCard() && Deck.CardIDList.Exists(d => d == c.CardId)).ToList().SortCards();
                ExtraDeckCardCount = ExtraDeckCardList.Count();
                // The side section is only rebuilt when the deck has at least one side-deck id;
                // otherwise it stays the empty list created above.
                if (Deck?.SideDeckCardIDList != null && Deck?.SideDeckCardIDList?.Any() == true)
                {
                    // Built from the raw service result, not from CardList, so a card used in both
                    // main and side gets separate entries in each list.
                    var side = res.Where(c => Deck.SideDeckCardIDList.Exists(d => d == c.CardId)).ToList().SortCards();
                    SideDeckCardList = side;
                    // Iterates a snapshot because the copies are appended to the same list that
                    // side refers to.
                    foreach (var item in side.ToList())
                    {
                        var copyCount = Deck?.SideDeckCardIDList?.Count(c => c == item.CardId);
                        if (copyCount > 1)
                        {
                            for (var i = 0; i < copyCount - 1; i++)
                            {
                                SideDeckCardList.Add(item);
                            }
                        }
                    }
                    // Re-sorted because the extra copies were appended at the end.
                    SideDeckCardList = SideDeckCardList.SortCards();
                }
                // Counts are recomputed from CardIDList: each id in that list whose card landed in
                // the main or extra list counts once. Three copies of a main card therefore count
                // 3.
                var mainCardIdList = mainDeckCardList.Select(e => e.CardId).ToList();
                var extraCardIdList = ExtraDeckCardList.Select(e => e.CardId).ToList();
                mainDeckCardCount = Deck.CardIDList.Count(c => mainCardIdList.Exists(d => c == d));
                ExtraDeckCardCount = Deck.CardIDList.Count(c => extraCardIdList.Exists(d => d == c));
                // Runs only when cards were loaded, so Price stays unset for an empty or missing
                // deck.
                CalculatePrice();
            }
            
            IsLoadding = false;
            
            
        }

        protected override async Task OnInitializedAsync()
        {
            await GetData();
        }
        /// <summary>
        /// Only Screen is set here and no re-render is requested, since only OpenModal reads it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                Screen = await JSRuntime.InvokeAsync<Double>("GetScreenWidth");
            }
        }
        public bool IsLoadding;
        public async Task CloseModal()
        {
            await _dialog.Close();
        }
        /// <summary>
        /// Inline CSS passed to each CardView as TextAligh. With LeftAlign, the right offset is
        /// 120% for a main deck over 30 cards or a Rush Duel deck and 112% otherwise. Without it,
        /// the offset is left 180%.
        /// </summary>
        public string Styling
        {
            get
            {
                if(LeftAlign)
                {
                    if (CardList.CountMainDeck() > 30 || Deck.GameplayType.Slug.isRushDuel())
                    {
                        return "width: 48vw;bottom: -55%;right: 120%;left: unset;";
                    }
                    else
                    {
                        return "width: 48vw;bottom: -55%;right: 112%;left: unset;";
                    }
                }
                return "width: 48vw;bottom: -55%;left: 180%;";
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can match elements between renders.
        /// The card grid and the modal are emitted even while loading; only the price and controls
        /// are swapped for the loading component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (IsLoadding)
            {
                builder.OpenComponent<Loadding>(0);
                builder.CloseComponent();
            }
            if (!IsLoadding)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "row mt-2 justify-content-center");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "col");
                builder.OpenElement(5, "h4");
                builder.AddContent(6, $"Giá: {Price} VNĐ");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "row mt-2 justify-content-center");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col");
                if (Deck != null && Deck.Id != 0)
                {
                    builder.OpenComponent<LoadingButton>(11);
                    builder.AddComponentParameter(12, "class", "btn btn-primary m-1");
                    builder.AddComponentParameter(13, "Type", ButtonTypes.Button);
                    // LoadingButton awaits AddToCart, so its loading content shows until the cart
                    // call and the success callback finish.
                    builder.AddComponentParameter(14, "OnClicked", EventCallback.Factory.Create(this, () => AddToCart(Deck)));
                    builder.AddComponentParameter(15, "Content", (RenderFragment)(content => content.AddMarkupContent(0, "<i class=\"fas fa-plus-square\"></i> Thêm vào giỏ hàng")));
                    builder.AddComponentParameter(16, "LoadingContent", (RenderFragment)(content => content.AddMarkupContent(0, "<i class=\"fa fa-spinner fa-spin\"></i> Đợi tí xíu...")));
                    builder.CloseComponent();
                }
                // The dropdown is bound to PrintSettingId through Value, ValueChanged and
                // ValueExpression, and its Change event re-runs CalculatePrice.
                builder.OpenComponent<RadzenDropDown<int>>(17);
                builder.AddComponentParameter(18, "AllowClear", false);
                builder.AddComponentParameter(19, "Class", "m-2");
                builder.AddComponentParameter(20, "Data", Types);
                builder.AddComponentParameter(21, "ValueProperty", "Id");
                builder.AddComponentParameter(22, "TextProperty", "Name");
                builder.AddComponentParameter(23, "Style", "width:110px;display: inline-grid;height: 42px;");
                // The parameterless CalculatePrice is wrapped as a callback taking an object; the
                // changed value passed in is ignored.
                builder.AddComponentParameter(24, "Change", EventCallback.Factory.Create<object>(this, CalculatePrice));
                builder.AddComponentParameter(25, "Value", PrintSettingId);
                builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<int>(this, value => PrintSettingId = value));
                builder.AddComponentParameter(27, "ValueExpression", (Expression<Func<int>>)(() => PrintSettingId));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row mb-4");
            builder.AddAttribute(32, "style", "padding:4px;");
            if (CardList != null && Deck != null && Deck.Id != 0)
            {
                // Large main decks over 30 copies and Rush Duel decks switch every section's main
                // and extra tiles to grouped mode, showing one tile per distinct card with a
                // count.
                var grouped = mainDeckCardCount > 30 || Deck.GameplayType.Slug.isRushDuel();
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "col-md");

                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "row");
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "col-md");
                if (mainDeckCardCount > 0)
                {
                    builder.OpenElement(39, "p");
                    builder.AddAttribute(40, "class", "m-0");
                    builder.AddContent(41, $"Main Deck ({mainDeckCardCount})");
                    builder.CloseElement();
                }
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "row");
                // Main tiles use col-2 and extra tiles use col. In grouped mode DeckCards uses
                // col-2 for both.
                builder.AddContent(44, DeckCards(mainDeckCardList, Deck.CardIDList, grouped, "col-2"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "row mt-3");
                builder.OpenElement(47, "div");
                builder.AddAttribute(48, "class", "col-md");
                if (ExtraDeckCardCount > 0)
                {
                    builder.OpenElement(49, "p");
                    builder.AddAttribute(50, "class", "m-0");
                    builder.AddContent(51, $"Extra Deck ({ExtraDeckCardCount})");
                    builder.CloseElement();
                }
                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "row");
                builder.AddContent(54, DeckCards(ExtraDeckCardList, Deck.CardIDList, grouped, "col"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(55, "div");
                builder.AddAttribute(56, "class", "row");
                builder.OpenElement(57, "div");
                builder.AddAttribute(58, "class", "col-md");
                builder.AddAttribute(59, "style", "padding: 20px;padding-top:0;");
                // SideDeckCardList starts as an empty list, so this block is normally entered. The
                // header only appears when the list holds cards.
                if (Deck.SideDeckCardIDList != null || SideDeckCardList != null)
                {
                    if (SideDeckCardList.Any())
                    {
                        builder.OpenElement(60, "div");
                        builder.AddAttribute(61, "class", "row");
                        builder.OpenElement(62, "div");
                        builder.AddAttribute(63, "class", "col");
                        builder.AddAttribute(64, "style", "text-align:left;");
                        builder.OpenElement(65, "p");
                        builder.AddAttribute(66, "style", "margin: 0;");
                        builder.AddContent(67, $"Side Deck ({SideDeckCardList.Count})");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.OpenElement(68, "div");
                    builder.AddAttribute(69, "class", "row");
                    // The side section groups by its own rule: more than 12 entries. Its counts
                    // come from SideDeckCardIDList.
                    builder.AddContent(70, DeckCards(SideDeckCardList, Deck.SideDeckCardIDList, SideDeckCardList.Count > 12, "col"));
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();

            // Rendered on every pass, including while loading, so the reference to the dialog is
            // captured as soon as the first render runs.
            builder.OpenComponent<ModalDialog>(71);
            builder.AddComponentParameter(72, "OverlayOpacity", _overlayOpacity);
            builder.AddComponentParameter(73, "Width", _modalWitdth);
            builder.AddComponentParameter(74, "CloseOnOverlayClick", _modalCloseOnClick);
            builder.AddComponentParameter(75, "CloseOnEscapeKey", _modalCloseOnEsc);
            builder.AddComponentParameter(76, "Focus", _modalFocus);
            builder.AddComponentParameter(77, "Animate", _modalAnimate);
            builder.AddComponentParameter(78, "Centered", _modalCentered);
            builder.AddComponentParameter(79, "ShowCloseButton", _modalShowClose);
            builder.AddComponentParameter(80, "Header", (RenderFragment)(header => header.AddMarkupContent(0, "<h4>Thông tin lá bài</h4>")));
            builder.AddComponentParameter(81, "Content", (RenderFragment)CardModalContent);
            builder.AddComponentReferenceCapture(82, value => _dialog = (ModalDialog)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Grouped mode emits one tile per distinct card id, labelled with how often that id occurs
        /// in cardIds. A card listed three times becomes one tile showing 3. Ungrouped mode emits
        /// one tile per list entry with no count.
        /// </summary>
        private RenderFragment DeckCards(List<Card> cards, List<int> cardIds, bool grouped, string columnClass) => builder =>
        {
            if (grouped)
            {
                foreach (var item in cards.DistinctBy(c => c.CardId).ToList())
                {
                    var number = cardIds.Count(c => c == item.CardId);
                    // An id missing from cardIds would show 0, so it is shown as 1 instead.
                    if (number == 0)
                    {
                        number = 1;
                    }
                    builder.AddContent(0, CardTile("col-2", item, number));
                }
            }
            else
            {
                foreach (var item in cards)
                {
                    builder.AddContent(1, CardTile(columnClass, item, null));
                }
            }
        };

        /// <summary>
        /// Wraps a CardView in a grid column whose click calls OpenModal for this card.
        /// NumberOfCard is only passed when a count is given, which is the grouped case.
        /// </summary>
        private RenderFragment CardTile(string columnClass, Card card, int? numberOfCard) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.AddAttribute(2, "style", "margin-top: 10px; padding-left: 2px; padding-right: 2px;");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, () => OpenModal(card)));
            builder.OpenComponent<CardView>(4);
            builder.AddComponentParameter(5, "TextAligh", Styling);
            builder.AddComponentParameter(6, "Card", card);
            if (numberOfCard.HasValue)
            {
                builder.AddComponentParameter(7, "NumberOfCard", numberOfCard.Value);
            }
            builder.CloseComponent();
            builder.CloseElement();
        };

        /// <summary>
        /// Modal body: a scrollable area, 78 percent of viewport height, holding CardModal for
        /// currentCard. A close button underneath calls CloseModal.
        /// </summary>
        private void CardModalContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.AddAttribute(2, "style", "padding:4px");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row pb-2");
            builder.AddAttribute(5, "style", "height: 78vh;overflow-y:scroll;overflow-x:hidden;");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col");
            builder.AddAttribute(8, "style", "padding: 5px;");
            builder.OpenComponent<CardModal>(9);
            builder.AddComponentParameter(10, "Card", currentCard);
            builder.CloseComponent();
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col");
            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "class", "btn btn-secondary btn-block");
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, CloseModal));
            builder.AddContent(18, "Đóng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
