namespace YGOVN2.Shared
{
    public enum PrintPrices
    {
        Standard = 3000,
        Metal = 5000,
        Ink = 3000,
        Ultimate = 5000
    }
}
