/*
 * Contract for reading a user by email or a profile by id, removing a user by email and updating a
 * user's deck count.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IUserService
    {
        Task<CustomUser> GetSingleUserByEmail(string email);
        Task<CustomUserProfile> GetUserProfile(Guid userId);
        Task RemoveSingleUserByEmail(string email);
        Task UpdateUserDeck(string userId, int deckCount);
    }
}
