/*
 * Bundles blog categories, posts and tags into one model returned together.
 */
namespace YGOVN2.Shared
{
    public class BlogRightNavModel
    {
        public List<BlogCategory> CategoryList { get; set; }
        public List<BlogPost> PostList { get; set; }
        public List<BlogTag> TagList { get; set; }
    }
}
