/*
 * Declares no members, so any class can implement it with no code.
 */
namespace InterfaceService.Services
{
    public interface ISlugService
    {
    }
}
