/*
 * Contract for blog posts and the blog's right-hand navigation data.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IBlogService
    {
        Task<List<BlogPost>> GetBlogsForGameplay();
        Task<BlogRightNavModel> GetRightNavData();
    }
}
