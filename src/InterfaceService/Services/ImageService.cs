/*
 * Both methods hand the url to ImageExtension.GetCDNLink unchanged, so avatar and blog urls are
 * treated alike.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class ImageService : IImageService
    {
        public string DecodeFileAvatarUrl(string url)
        {
            return ImageExtension.GetCDNLink(url);
        }

        public string DecodeFileBlogUrl(string url)
        {
            return ImageExtension.GetCDNLink(url);
        }
    }
}
