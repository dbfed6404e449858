using Microsoft.Extensions.DependencyInjection;

namespace InterfaceService.Services
{
    public static class ServiceRegistration
    {
        public static IServiceCollection AddShareComponent(this IServiceCollection services, Uri apiBase)
        {
            return services;
        }
    }
}
