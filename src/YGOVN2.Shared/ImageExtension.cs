namespace YGOVN2.Shared
{
    public static class ImageExtension
    {
        public static string GetCDNLink(this string image) => image;
    }
}
