/*
 * Contract for the top deck list of one gameplay, via GetTopDeckNew.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ITopDeckService
    {
        Task<List<Deck>> GetTopDeckNew(string gameplay);
    }
}
