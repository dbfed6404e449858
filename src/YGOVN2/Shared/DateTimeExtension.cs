/*
 * Turns the gap between two times into a short English or Vietnamese "ago" phrase. GetTimePass
 * picks the largest unit the gap fills, and FormatTimePass words the truncated count.
 */
namespace YGOVN2.Shared
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// How long ago "updated" was, seen from "now": "3 days ago" / "3 ngày trước".
        /// </summary>
        public static string GetTimePass(this DateTime now, DateTime updated, bool isEnglish)
        {
            // When updated is later than now, the span is negative, which is under 60 seconds, so
            // the result is "just now".
            var passed = now - updated;
            if (passed.TotalSeconds < 60)
            {
                return isEnglish ? "just now" : "vừa xong";
            }
            if (passed.TotalMinutes < 60)
            {
                return FormatTimePass((int)passed.TotalMinutes, "minute", "phút", isEnglish);
            }
            if (passed.TotalHours < 24)
            {
                return FormatTimePass((int)passed.TotalHours, "hour", "giờ", isEnglish);
            }
            if (passed.TotalDays < 30)
            {
                return FormatTimePass((int)passed.TotalDays, "day", "ngày", isEnglish);
            }
            if (passed.TotalDays < 365)
            {
                // Months are 30-day blocks, truncated: 75 days gives 75 / 30 = 2.5, so "2 months
                // ago".
                return FormatTimePass((int)(passed.TotalDays / 30), "month", "tháng", isEnglish);
            }
            // Years are 365-day blocks: 800 days gives 2.19, so "2 years ago".
            return FormatTimePass((int)(passed.TotalDays / 365), "year", "năm", isEnglish);
        }

        private static string FormatTimePass(int amount, string englishUnit, string vietnameseUnit, bool isEnglish)
        {
            if (isEnglish)
            {
                // English adds an s unless the amount is exactly 1; Vietnamese never pluralizes.
                return amount + " " + englishUnit + (amount == 1 ? "" : "s") + " ago";
            }
            return amount + " " + vietnameseUnit + " trước";
        }
    }
}
