/*
 * Contract for the client version check and the app download link.
 */
namespace InterfaceService.Services
{
    public interface IAppService
    {
        Task<bool> IsTheSameVersion();
        string GetAppDownloadUrl();
    }
}
