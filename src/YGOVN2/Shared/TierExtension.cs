namespace YGOVN2.Shared
{
    public static class TierExtension
    {
        /// <summary>
        /// Stored name of the badge of a tier, to be turned into an address with GetCDNLink.
        /// </summary>
        public static string GetTierLink(int tier)
        {
            // Tier 2 gives "Cdn/TierAccess/Tier 2.png", with the space left unescaped.
            return "Cdn/TierAccess/Tier " + tier + ".png";
        }
    }
}
