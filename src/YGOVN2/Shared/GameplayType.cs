/*
 * Plain data holder for a gameplay type's name and slug.
 */
namespace YGOVN2.Shared
{
    public class GameplayType
    {
        public string Name { get; set; }
        public string Slug { get; set; }
    }
}
