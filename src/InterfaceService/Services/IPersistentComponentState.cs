using Microsoft.AspNetCore.Components;

namespace InterfaceService.Services
{
    public interface IPersistentComponentState
    {
        PersistingComponentStateSubscription RegisterOnPersisting(Func<Task> callback);
        void PersistAsJson<TValue>(string key, TValue instance);
        bool TryTakeFromJson<TValue>(string key, out TValue instance);
    }
}
