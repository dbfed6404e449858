namespace YGOVN2.Shared
{
    // Price of one printed card in VND, per print setting (Ink and Ultimate are the shop's other names
    // for Standard and Metal).
    public enum PrintPrices
    {
        /// <summary>
        /// (PrintPrices)3000 is both Standard and Ink, so ToString may give either name.
        /// </summary>
        Standard = 3000,
        Metal = 10000,
        Ink = 3000,
        Ultimate = 10000
    }
}
