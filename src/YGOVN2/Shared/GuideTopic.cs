/*
 * Plain data holder for a guide topic listing: id, name, slug, image, update time, view count, and
 * its gameplay type, archetype and user.
 */
namespace YGOVN2.Shared
{
    public class GuideTopic
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }
        public string Image { get; set; }
        public DateTime Updated { get; set; }
        public GameplayType GameplayType { get; set; }
        public DeckArchetype DeckArchetype { get; set; }
        public CustomUser CustomUser { get; set; }
        public int ViewCount { get; set; }
    }
}
