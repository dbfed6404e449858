/*
 * Implements ISlugService without adding any members of its own.
 */
namespace InterfaceService.Services
{
    public class SlugService : ISlugService
    {
    }
}
