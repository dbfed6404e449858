namespace YGOVN2.Shared
{
    public static class StringExtension
    {
        public static bool IsMetaDuelist(this string uri) => false;
        public static bool IsSelroRel(this string uri) => false;
        public static bool IsNotMobile(this string uri) => true;
        public static bool IsNotIphone(this string uri) => true;
        public static string GetBaseUrl(this string uri) => uri;
        public static string GetLogo(this string baseUri) => "";
        public static bool IsNone(this string name) => false;
        public static string ConvertCurrenct(this double value) => "";
        public static string RemoveHtml(this string html) => html;
    }
}
