/*
 * A blog post summary as sent by the API: slug and title, author, creation time, category,
 * comments, view count and abstract text.
 */
namespace YGOVN2.Shared
{
    public class BlogPost
    {
        public int Id { get; set; }
        public string Slug { get; set; }
        public string Image { get; set; }
        public string Title { get; set; }
        public CustomUser CustomUser { get; set; }
        public DateTime CreateDate { get; set; }
        public BlogCategory BlogCategory { get; set; }
        public List<PostComment> PostComments { get; set; }
        public int ViewCount { get; set; }
        public string Abstract { get; set; }
    }
}
