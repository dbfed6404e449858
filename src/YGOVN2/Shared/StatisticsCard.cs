/*
 * Per-card statistics entry: a card, an archetype, an integer count and a double percentage.
 */
namespace YGOVN2.Shared
{
    public class StatisticsCard
    {
        public Card Card { get; set; }
        public DeckArchetype DeckArchetype { get; set; }
        public int NumberOfCard { get; set; }
        public double Percentage { get; set; }
    }
}
