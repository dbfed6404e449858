/*
 * Carries an archetype's name and image for one gameplay.
 */
namespace YGOVN2.Shared
{
    public class ArchetypeLogo
    {
        public string Gameplay { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
    }
}
