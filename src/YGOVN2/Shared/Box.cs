/*
 * A card box with its name, image, gameplay type and box type.
 */
namespace YGOVN2.Shared
{
    public class Box
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public GameplayType GameplayType { get; set; }
        public BoxType BoxType { get; set; }
    }
}
