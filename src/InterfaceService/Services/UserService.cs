/*
 * Reads users and profiles from the API and posts two user commands whose data travels entirely in
 * the URL path. Queries throw on a non-success status through GetFromJsonAsync. Commands check the
 * status with EnsureSuccessStatusCode, so a failed call throws instead of returning quietly.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class UserService : IUserService
    {
        private readonly HttpClient _httpClient;

        public UserService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<CustomUser> GetSingleUserByEmail(string email)
        {
            return await _httpClient.GetFromJsonAsync<CustomUser>($"api/User/GetSingleUserByEmail/{Uri.EscapeDataString(email)}");
        }

        public async Task<CustomUserProfile> GetUserProfile(Guid userId)
        {
            return await _httpClient.GetFromJsonAsync<CustomUserProfile>($"api/User/GetUserProfile/{userId}");
        }

        public async Task RemoveSingleUserByEmail(string email)
        {
            // Null content sends a POST with no body; the email is escaped so characters such as
            // '@' or '+' stay in one segment.
            var response = await _httpClient.PostAsync($"api/User/RemoveSingleUserByEmail/{Uri.EscapeDataString(email)}", null);
            response.EnsureSuccessStatusCode();
        }

        public async Task UpdateUserDeck(string userId, int deckCount)
        {
            var response = await _httpClient.PostAsync($"api/User/UpdateUserDeck/{Uri.EscapeDataString(userId)}/{deckCount}", null);
            response.EnsureSuccessStatusCode();
        }
    }
}
