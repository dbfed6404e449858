/*
 * Plain data holder for a gameplay, title and tournament id.
 */
namespace YGOVN2.Shared
{
    public class TournamentRecord
    {
        public string Gameplay { get; set; }
        public string Title { get; set; }
        public int TournamentId { get; set; }
    }
}
