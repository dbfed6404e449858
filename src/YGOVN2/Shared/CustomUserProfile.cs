/*
 * Plain data holder for a profile page: name, image, rank, points, tournament records and one
 * leaderboard entry.
 */
namespace YGOVN2.Shared
{
    public class CustomUserProfile
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public string Rank { get; set; }
        public int Point { get; set; }
        public List<TournamentRecord> TournamentsRecord { get; set; }
        public LeaderBoard LeaderBoard { get; set; }
    }
}
