/*
 * File name, raw bytes and content type of a download.
 */
namespace YGOVN2.Shared
{
    public class DownloadPDF
    {
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public string ContentType { get; set; }
    }
}
