/*
 * Plain data holder for an archetype: id, name, image and a new flag.
 */
namespace YGOVN2.Shared
{
    public class DeckArchetype
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public bool IsNew { get; set; }
    }
}
