/*
 * Contract for broadcasting a changed cart entry to async subscribers and for dropping those
 * subscribers.
 */
using YGOVN2.Shared;

namespace InterfaceService.State
{
    public interface IShoppingCart
    {
        event Func<Cart, Task> OnMessage;
        Task SendMessage(Cart cart);
        void ClearMessages();
    }
}
