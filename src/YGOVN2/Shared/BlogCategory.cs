/*
 * A blog category with its slug, name and post count.
 */
namespace YGOVN2.Shared
{
    public class BlogCategory
    {
        public string Slug { get; set; }
        public string Name { get; set; }
        public int NumberOfPosts { get; set; }
    }
}
