/*
 * One leaderboard row: rank, name, points, a Guid user id, archetype logos, and separate win, loss
 * and match counts.
 */
namespace YGOVN2.Shared
{
    public class LeaderBoard
    {
        public int Id { get; set; }
        public int Rank { get; set; }
        public string Name { get; set; }
        public int Point { get; set; }
        public Guid UserId { get; set; }
        public List<ArchetypeLogo> Archetypes { get; set; }
        public int Win { get; set; }
        public int Lose { get; set; }
        public int Matches { get; set; }
    }
}
