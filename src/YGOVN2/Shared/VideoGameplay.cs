/*
 * Plain data holder for a video address, creation time, gameplay type and archetype.
 */
namespace YGOVN2.Shared
{
    public class VideoGameplay
    {
        public string Url { get; set; }
        public DateTime Created { get; set; }
        public GameplayType GameplayType { get; set; }
        public DeckArchetype DeckArchetype { get; set; }
    }
}
