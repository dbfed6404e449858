/*
 * Wires the client's API services, local state and helpers into a dependency-injection container
 * through one extension call. Every registration is scoped, so within one scope all API services
 * get the same HttpClient. ShopApiService and any component injecting IShoppingCart also share one
 * ShoppingCartState, which is how cart messages reach their subscribers.
 */
using InterfaceService.Services.Common;
using InterfaceService.State;
using Microsoft.Extensions.DependencyInjection;
using ShopService.Services;

namespace InterfaceService.Services
{
    public static class ServiceRegistration
    {
        /// <summary>
        /// Returns the same collection so calls can be chained; each AddScoped adds another
        /// registration, so it is meant to be called once.
        /// </summary>
        public static IServiceCollection AddShareComponent(this IServiceCollection services, Uri apiBase)
        {
            // Relative request paths such as "api/Tier/GetTierChangeLog/..." are resolved against
            // apiBase, so a base without a trailing slash loses its last path segment.
            services.AddScoped(sp => new HttpClient { BaseAddress = apiBase });

            services.AddScoped<IAppService, AppService>();
            services.AddScoped<IArchetypeService, ArchetypeService>();
            services.AddScoped<IBanlistHistoryService, BanlistHistoryService>();
            services.AddScoped<IBlogService, BlogService>();
            services.AddScoped<IBoxService, BoxService>();
            services.AddScoped<ICardService, CardService>();
            services.AddScoped<ICardSuggestionService, CardSuggestionService>();
            services.AddScoped<ICharacterService, CharacterService>();
            services.AddScoped<IComboService, ComboService>();
            services.AddScoped<IDeckService, DeckService>();
            services.AddScoped<IGameplayService, GameplayService>();
            services.AddScoped<IGeneralService, GeneralService>();
            services.AddScoped<IGuideService, GuideService>();
            services.AddScoped<ILeaderBoardService, LeaderBoardService>();
            services.AddScoped<IMenuService, MenuService>();
            services.AddScoped<IRullingService, RullingService>();
            services.AddScoped<IShopService, ShopApiService>();
            services.AddScoped<ISlugService, SlugService>();
            services.AddScoped<IStatisticsService, StatisticsService>();
            services.AddScoped<ITierService, TierService>();
            services.AddScoped<ITopDeckService, TopDeckService>();
            services.AddScoped<ITournamentService, TournamentService>();
            services.AddScoped<IUserService, UserService>();
            services.AddScoped<IVideoGameplayService, VideoGameplayService>();

            services.AddScoped<IAnonymousHttpClient, AnonymousHttpClient>();
            services.AddScoped<IAuthenticationStateProvider, AuthenticationStateProviderAdapter>();
            services.AddScoped<IImageService, ImageService>();
            services.AddScoped<ILocalStorage, LocalStorage>();
            services.AddScoped<INavigationService, NavigationService>();
            // Scoped like ShopApiService, so a SendMessage from the shop reaches the handlers
            // attached to the same instance in that scope.
            services.AddScoped<IShoppingCart, ShoppingCartState>();
            return services;
        }
    }
}
