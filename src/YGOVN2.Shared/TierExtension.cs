namespace YGOVN2.Shared
{
    public static class TierExtension
    {
        public static string GetTierLink(int tier) => "";
    }
}
