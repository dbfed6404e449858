namespace YGOVN2.Shared
{
    public static class EnumExtensions
    {
        public static int GetIntValue(this Enum value) => Convert.ToInt32(value);
        public static string GetDisplayName(this Enum value) => value.ToString();
    }
}
