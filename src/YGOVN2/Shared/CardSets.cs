/*
 * One printing of a card: set name, rarity code and price, all as text.
 */
namespace YGOVN2.Shared
{
    public class CardSets
    {
        public string Set_Name { get; set; }
        public string Set_Rarirt_Code { get; set; }
        public string Set_Price { get; set; }
    }
}
