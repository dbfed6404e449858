/*
 * Contract for typed get and set of values under string keys.
 */
namespace InterfaceService.Services
{
    public interface ILocalStorage
    {
        Task<T> GetItem<T>(string key);
        Task SetItem<T>(string key, T value);
    }
}
