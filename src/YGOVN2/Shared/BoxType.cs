/*
 * A box type, identified only by its name.
 */
namespace YGOVN2.Shared
{
    public class BoxType
    {
        public string Name { get; set; }
    }
}
