/*
 * Contract for the cart: adding and removing a deck while keeping local storage and, when signed
 * in, the API in step, plus raw reads and writes of the local and API carts.
 */
using YGOVN2.Shared;

namespace ShopService.Services
{
    public interface IShopService
    {
        Task AddDeckToCart(Deck deck, int printSettingId, bool isAuthenticated, CustomUser user);
        Task AddListCart(List<Cart> carts);
        Task<List<Cart>> GetCurrentCart();
        Task<List<Cart>> GetCurrentUserCart(string userId);
        Task RemoveCart(Cart cart);
        Task RemoveDeckFromCart(Deck deck, bool isAuthenticated, CustomUser user);
        Task SetCurrentCart(List<Cart> carts);
    }
}
