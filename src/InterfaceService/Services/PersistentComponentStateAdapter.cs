using Microsoft.AspNetCore.Components;

namespace InterfaceService.Services
{
    public class PersistentComponentStateAdapter : IPersistentComponentState
    {
        private readonly PersistentComponentState _state;

        public PersistentComponentStateAdapter(PersistentComponentState state)
        {
            _state = state;
        }

        public PersistingComponentStateSubscription RegisterOnPersisting(Func<Task> callback)
        {
            return _state.RegisterOnPersisting(callback);
        }

        public void PersistAsJson<TValue>(string key, TValue instance)
        {
            _state.PersistAsJson(key, instance);
        }

        public bool TryTakeFromJson<TValue>(string key, out TValue instance)
        {
            return _state.TryTakeFromJson(key, out instance);
        }
    }
}
