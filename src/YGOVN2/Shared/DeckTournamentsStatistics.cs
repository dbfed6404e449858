/*
 * Plain data holder for a titled list of decks.
 */
namespace YGOVN2.Shared
{
    public class DeckTournamentsStatistics
    {
        public string Title { get; set; }
        public List<Deck> Decks { get; set; }
    }
}
