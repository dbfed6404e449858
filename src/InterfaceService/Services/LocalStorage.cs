/*
 * Stores typed values in the browser's localStorage through JS interop, as JSON text under a key.
 */
using System.Text.Json;
using Microsoft.JSInterop;

namespace InterfaceService.Services
{
    public class LocalStorage : ILocalStorage
    {
        private readonly IJSRuntime _jsRuntime;

        public LocalStorage(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }

        public async Task<T> GetItem<T>(string key)
        {
            var json = await _jsRuntime.InvokeAsync<string>("localStorage.getItem", key);
            // A missing key comes back as null, so absent items read as default(T), e.g. null for
            // lists.
            if (string.IsNullOrEmpty(json))
            {
                return default;
            }
            return JsonSerializer.Deserialize<T>(json);
        }

        public async Task SetItem<T>(string key, T value)
        {
            // Null removes the key instead of storing the text null, so a later GetItem also sees
            // it as absent.
            if (value == null)
            {
                await _jsRuntime.InvokeVoidAsync("localStorage.removeItem", key);
            }
            else
            {
                await _jsRuntime.InvokeVoidAsync("localStorage.setItem", key, JsonSerializer.Serialize(value));
            }
        }
    }
}
