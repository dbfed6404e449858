/*
 * One tier change: a date, Before and After integers, and the archetype.
 */
namespace YGOVN2.Shared
{
    public class TierlistHistory
    {
        public DateTime Date { get; set; }
        public int Before { get; set; }
        public int After { get; set; }
        public DeckArchetype DeckArchetype { get; set; }
    }
}
