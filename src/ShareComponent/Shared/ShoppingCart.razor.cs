/*
 * Keeps a shopping cart component's list of cart entries in step with the shop service. After the
 * first render it reads the authentication state. For a signed-in user it reconciles the cart from
 * GetCurrentCart with the user's stored cart, then writes the result back with SetCurrentCart;
 * anonymous visitors just see the current cart. Messages on the injected IShoppingCart's OnMessage
 * event make the component reload, and RemoveCart updates the service and then sends such a
 * message. OnInitializedAsync subscribes the handler and Dispose unsubscribes it, so the two must
 * stay paired.
 */
using InterfaceService.Services;
using InterfaceService.State;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using ShareLoading;
using ShopService.Services;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class ShoppingCart
    {
        [Inject]
        private IUserService _userService { get; set; }
        [Inject]
        private IAuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IShopService _shopService { get; set; }
        [Inject]
        private IShoppingCart _shoppingCart { get; set; }
        public AuthenticationState authentication;
        public List<Cart> Carts = new List<Cart>();
        public CustomUser User = new CustomUser();
        public bool IsAuthenticated;
        public bool IsShopAvailable;

        /// <summary>
        /// Runs only on the first render, so the auth and cart calls happen once per component
        /// instance; StateHasChanged is needed because the fields change after rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
                // The provider returns a pair: Item1 is the signed-in flag and Item2 the email
                // used to look up the user.
                var email = authState.Item2;
                IsAuthenticated = authState.Item1;
                if (IsAuthenticated)
                {
                    User = await _userService.GetSingleUserByEmail(email);
                    Carts = await _shopService.GetCurrentCart();
                    var userCarts = await _shopService.GetCurrentUserCart(User.Id);
                    // Reconciliation only runs when the two lists differ; otherwise the current
                    // cart is written back unchanged.
                    if (Carts.SequenceEqual(userCarts) == false)
                    {
                        // The larger list wins. With 2 entries locally and 3 stored, the stored
                        // cart replaces the local one. With 3 locally and 2 stored, the local
                        // entries are stamped with the user's id, added to the store and reread.
                        var isCurrentCartSmaller = Carts.Count < userCarts.Count;

                        if (isCurrentCartSmaller == true)
                        {
                            Carts = userCarts;
                        }
                        else
                        {
                            // Logic merge for local cart to db
                            foreach (Cart cart in Carts)
                            {
                                cart.CustomUserId = User.Id;
                            }
                            await _shopService.AddListCart(Carts);

                            // get back into current cart
                            Carts = await _shopService.GetCurrentUserCart(User.Id);
                        }


                        // Repeats the stamp, add and reread step when the reread cart is
                        // non-empty, came from the local-wins branch, and still has an entry with
                        // no user id.
                        if (Carts.Select(c => c.CustomUserId).Any(d => string.IsNullOrEmpty(d) == true) && isCurrentCartSmaller == false && Carts.Any())
                        {
                            // Logic merge for local cart to db
                            foreach (Cart cart in Carts)
                            {
                                cart.CustomUserId = User.Id;
                            }
                            await _shopService.AddListCart(Carts);

                            // get back into current cart
                            Carts = await _shopService.GetCurrentUserCart(User.Id);
                        }
                    }

                    // Both branches end here, so the current cart matches what the component
                    // shows.
                    await _shopService.SetCurrentCart(Carts);
                }
                else
                {
                    Carts = await _shopService.GetCurrentCart();
                }
                StateHasChanged();
            }
        }

        protected override async Task OnParametersSetAsync()
        {

            // Enables the shop only when the address contains one of two host names, and rechecks
            // this whenever parameters are set.
            IsShopAvailable = NavigationManager.Uri.Contains("localhost") || NavigationManager.Uri.Contains("test-site.example");
            StateHasChanged();
        }

        protected override async Task OnInitializedAsync()
        {
            _shoppingCart.OnMessage += MessageHandler;
        }

        public void Dispose()
        {
            _shoppingCart.OnMessage -= MessageHandler;
        }

        /// <summary>
        /// Null messages are ignored; any other cart triggers a full reload rather than a local
        /// edit.
        /// </summary>
        async Task MessageHandler(Cart cart)
        {
            if (cart != null)
            {
                await ReloadCart();
            }
        }

        async Task RemoveCart(Cart cart)
        {
            if (cart != null)
            {
                // Removal is skipped on the checkout review page, so the cart cannot change there.
                if (NavigationManager.Uri.Contains("checkout/review") == false)
                {
                    var carts = await _shopService.GetCurrentCart();

                    if (carts != null)
                    {
                        // The position comes from the displayed Carts list but is applied to the
                        // freshly read list, so both are expected to be in the same order.
                        carts.RemoveAt(Carts.IndexOf(cart));

                        StateHasChanged();

                        await _shopService.RemoveCart(cart);
                    }

                    await _shopService.SetCurrentCart(carts);

                    // Passes the removed cart to the messenger whose OnMessage this component
                    // handles, so listeners reload from the updated current cart.
                    await _shoppingCart.SendMessage(cart);
                    StateHasChanged();
                }
            }
        }

        async Task ReloadCart()
        {
            Carts = await _shopService.GetCurrentCart();
            StateHasChanged();
        }
    }
}
