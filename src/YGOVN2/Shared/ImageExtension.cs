namespace YGOVN2.Shared
{
    public static class ImageExtension
    {
        // Root of the site's image storage; stored image names are relative to it.
        public const string CdnBase = "https://cdn.example/storage/";

        /// <summary>
        /// Full address of a stored image name; absolute addresses and empty values are returned unchanged.
        /// </summary>
        public static string GetCDNLink(this string image)
        {
            // Null, empty and blank values come back as they are, not as the bare CDN root.
            if (string.IsNullOrWhiteSpace(image))
            {
                return image;
            }
            // Checked before trimming, so a protocol-relative "//host/a.png" is not turned into a
            // CDN path.
            if (image.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || image.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || image.StartsWith("//")
                || image.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
            {
                return image;
            }
            // Leading slashes are dropped to avoid a double slash: "/Cdn/a.png" gives CdnBase +
            // "Cdn/a.png".
            return CdnBase + image.TrimStart('/');
        }
    }
}
