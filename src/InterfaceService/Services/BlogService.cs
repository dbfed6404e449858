/*
 * Fetches blog posts and the data for the blog's right-hand navigation from fixed server routes
 * that take no parameters.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class BlogService : IBlogService
    {
        private readonly HttpClient _httpClient;

        public BlogService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<BlogPost>> GetBlogsForGameplay()
        {
            // A JSON null body yields null rather than an empty list.
            return await _httpClient.GetFromJsonAsync<List<BlogPost>>("api/Blog/GetBlogsForGameplay");
        }

        public async Task<BlogRightNavModel> GetRightNavData()
        {
            return await _httpClient.GetFromJsonAsync<BlogRightNavModel>("api/Blog/GetRightNavData");
        }
    }
}
