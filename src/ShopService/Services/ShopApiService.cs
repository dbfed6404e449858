/*
 * Keeps the shopping cart as a list in local storage through ILocalStorage and, for a signed-in
 * user, mirrors deck additions and removals to the shop API, then notifies IShoppingCart
 * subscribers. Each deck method reads the stored list, drops any existing entry for the deck,
 * calls the API when authenticated, writes the list back and broadcasts the affected entry.
 * Because the API call comes before SetCurrentCart, a failed request throws before local storage
 * or subscribers change.
 */
using System.Net.Http.Json;
using InterfaceService.Services;
using InterfaceService.State;
using YGOVN2.Shared;

namespace ShopService.Services
{
    public class ShopApiService : IShopService
    {
        private const string CartKey = "YGO_CART";
        private readonly HttpClient _httpClient;
        private readonly ILocalStorage _localStorage;
        private readonly IShoppingCart _shoppingCart;

        public ShopApiService(HttpClient httpClient, ILocalStorage localStorage, IShoppingCart shoppingCart)
        {
            _httpClient = httpClient;
            _localStorage = localStorage;
            _shoppingCart = shoppingCart;
        }

        public async Task AddDeckToCart(Deck deck, int printSettingId, bool isAuthenticated, CustomUser user)
        {
            // Each main and side ID counts as one card, and a null list counts as zero: 40 main
            // plus 15 side gives 55, so SubTotal is 55 times the per-card print price.
            var numberOfCards = (deck.CardIDList?.Count ?? 0) + (deck.SideDeckCardIDList?.Count ?? 0);
            var cart = new Cart
            {
                ItemId = deck.Id,
                Category = EnumExtensions.GetDisplayName(CartCategories.Deck),
                Name = deck.Name,
                Image = deck.DeckArchetype?.Image,
                PrintSetting = printSettingId,
                SubTotal = numberOfCards * GetPrintPrice(printSettingId),
                CustomUserId = user?.Id
            };
            // The local cart is what the header shows; for a signed-in user it mirrors the cart kept by the API.
            var carts = await GetCurrentCart();
            // Keeps at most one entry per deck, so re-adding a deck with another print setting
            // replaces its old line.
            carts.RemoveAll(c => IsDeckCart(c, deck.Id));
            carts.Add(cart);
            if (isAuthenticated)
            {
                // Only the new entry is posted, not the whole local list.
                await AddListCart(new List<Cart> { cart });
            }
            await SetCurrentCart(carts);
            await _shoppingCart.SendMessage(cart);
        }

        public async Task AddListCart(List<Cart> carts)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Shop/AddListCart", carts);
            response.EnsureSuccessStatusCode();
        }

        public async Task<List<Cart>> GetCurrentCart()
        {
            return await _localStorage.GetItem<List<Cart>>(CartKey) ?? new List<Cart>();
        }

        public async Task<List<Cart>> GetCurrentUserCart(string userId)
        {
            return await _httpClient.GetFromJsonAsync<List<Cart>>($"api/Shop/GetCurrentUserCart/{Uri.EscapeDataString(userId)}");
        }

        public async Task RemoveCart(Cart cart)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Shop/RemoveCart", cart);
            response.EnsureSuccessStatusCode();
        }

        public async Task RemoveDeckFromCart(Deck deck, bool isAuthenticated, CustomUser user)
        {
            var carts = await GetCurrentCart();
            // A deck missing from the local list still gets a minimal entry, so the API removal
            // and the message carry its id and category.
            var cart = carts.Find(c => IsDeckCart(c, deck.Id)) ?? new Cart { ItemId = deck.Id, Category = EnumExtensions.GetDisplayName(CartCategories.Deck) };
            carts.RemoveAll(c => IsDeckCart(c, deck.Id));
            if (isAuthenticated)
            {
                cart.CustomUserId = user?.Id;
                await RemoveCart(cart);
            }
            await SetCurrentCart(carts);
            await _shoppingCart.SendMessage(cart);
        }

        public async Task SetCurrentCart(List<Cart> carts)
        {
            await _localStorage.SetItem(CartKey, carts);
        }

        private static bool IsDeckCart(Cart cart, int deckId)
        {
            return cart.ItemId == deckId && cart.Category == EnumExtensions.GetDisplayName(CartCategories.Deck);
        }

        private static int GetPrintPrice(int printSettingId)
        {
            // The id is cast to PrintSettings, and that member's name picks the PrintPrices member
            // whose int value is the per-card price. An id not defined in PrintSettings, or a name
            // with no PrintPrices match, is priced at 0.
            var printSetting = (PrintSettings)printSettingId;
            if (Enum.IsDefined(printSetting) && Enum.TryParse(printSetting.ToString(), out PrintPrices printPrice))
            {
                return EnumExtensions.GetIntValue(printPrice);
            }
            return 0;
        }
    }
}
