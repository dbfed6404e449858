/*
 * Contract mapping avatar and blog image url strings to the links the page uses.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IImageService
    {
        string DecodeFileAvatarUrl(string url);
        string DecodeFileBlogUrl(string url);
    }
}
