namespace YGOVN2.Shared
{
    public static class DateTimeExtension
    {
        public static string GetTimePass(this DateTime now, DateTime updated, bool isEnglish) => "";
    }
}
