/*
 * A blog tag, identified only by its name.
 */
namespace YGOVN2.Shared
{
    public class BlogTag
    {
        public string Name { get; set; }
    }
}
