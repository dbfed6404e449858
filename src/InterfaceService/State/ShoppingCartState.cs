/*
 * Broadcasts cart changes to subscribed async handlers, awaiting each one in subscription order.
 */
using YGOVN2.Shared;

namespace InterfaceService.State
{
    public class ShoppingCartState : IShoppingCart
    {
        public event Func<Cart, Task> OnMessage;

        public async Task SendMessage(Cart cart)
        {
            var handlers = OnMessage;
            if (handlers != null)
            {
                // Invoking the multicast delegate directly would await only the last handler's
                // Task; walking the list awaits each one, and a throwing handler stops the rest.
                foreach (Func<Cart, Task> handler in handlers.GetInvocationList())
                {
                    await handler(cart);
                }
            }
        }

        public void ClearMessages()
        {
            OnMessage = null;
        }
    }
}
