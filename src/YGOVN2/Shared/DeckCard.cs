/*
 * Plain data holder pairing one Card with an integer Count.
 */
namespace YGOVN2.Shared
{
    public class DeckCard
    {
        public Card Card { get; set; }
        public int Count { get; set; }
    }
}
