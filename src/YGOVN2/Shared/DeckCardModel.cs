/*
 * Groups deck cards into main, extra, side and UR lists, each with a separate count that nothing
 * here derives from its list.
 */
namespace YGOVN2.Shared
{
    public class DeckCardModel
    {
        public List<DeckCard> MainCards { get; set; }
        public List<DeckCard> ExtraCards { get; set; }
        public List<DeckCard> SideCards { get; set; }
        public List<DeckCard> URCards { get; set; }
        public int MainDeckCount { get; set; }
        public int ExtraDeckCount { get; set; }
        public int SideDeckCount { get; set; }
        public int URCardsCount { get; set; }
    }
}
