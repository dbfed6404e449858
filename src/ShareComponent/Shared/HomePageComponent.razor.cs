/*
 * Renders a home page that lists gameplay types as image tiles, followed by app download links, a
 * blog list and a leaderboard. OnParametersSetAsync picks English or Vietnamese text from the URI.
 * It then either restores the gameplay list saved during prerendering through
 * PersistentComponentState or fetches it with GetData, and Persist writes the current list back
 * under the same key when state is saved. BuildRenderTree reads IsLoading, gameplayTypes and
 * IsDownloading to decide which sections appear. Navigate flips IsDownloading so that a full-page
 * preloader shows after a tile or shop link is clicked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Loading;
using Majorsoft.Blazor.Components.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Radzen;
using ShareComponent.Shared.Skeleton;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using YGOVN2.Shared.gRPCService;
using Preloader = ShareLoading.Preloader;

namespace ShareComponent.Shared
{
    public class HomePageComponent : ComponentBase, IDisposable
    {
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        [Inject] private InterfaceService.Services.ICardService _cardService { get; set; }
        [Inject] private InterfaceService.Services.IGameplayService _gameplayService { get; set; }
        [Inject] private InterfaceService.Services.ICardSuggestionService _cardSuggestion { get; set; }
        [Inject] private InterfaceService.Services.IImageService _imageService { get; set; }
        [Inject] private TooltipService tooltipService { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Starts empty rather than null, so the Any() check in BuildRenderTree works before any
        /// data arrives; a restore or a fetch replaces the whole list.
        /// </summary>
        public List<GameplayTypeV2> gameplayTypes = new List<GameplayTypeV2>();
        /// <summary>
        /// Stays true until a restore or fetch finishes, and while it is true the skeleton is
        /// drawn.
        /// </summary>
        public bool IsLoading = true;
        public string Title;
        public bool IsDownloading;
        /// <summary>
        /// Set from the URI on each parameter set; it selects between the English and Vietnamese
        /// strings for the page title and the section headings.
        /// </summary>
        public bool IsMetaDuelist;

        public string DisplayTitle => IsMetaDuelist ? "Which game are you playing?" : "Bạn đang chơi game nào?";

        public string DownloadTitle => IsMetaDuelist ? "Download DradaNex App" : "Tải App YGO Việt Nam";

        /// <summary>
        /// Toggles rather than sets: the first call turns the preloader on and a second call turns
        /// it off. Because tile clicks reach it through an EventCallback, the component re-renders
        /// with the new IsDownloading value.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading)
            {
                IsDownloading = false;
                return;
            }

            IsDownloading = true;
        }

        private PersistingComponentStateSubscription persistingSubscription;

        /// <summary>
        /// Runs when the framework saves component state at the end of prerendering. It stores the
        /// list as JSON under the key "gameplayTypes", so the interactive render can take it back
        /// in OnParametersSetAsync instead of calling the service again.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(nameof(gameplayTypes), gameplayTypes);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to source position so the renderer can diff
        /// frames; the loop body reuses 23 to 34 for every tile, which is the usual pattern for
        /// repeated content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<YGOTitle>(0);
            builder.AddComponentParameter(1, "Title", Title);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<MetaData>(3);
            builder.AddComponentParameter(4, "Title", Title);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n\n");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "container");

            builder.OpenComponent<ShopHomePageComponent>(8);
            builder.AddComponentParameter(9, "Navigate", new Action(Navigate));
            builder.CloseComponent();

            // The skeleton and the tile block are separate checks, so both appear if GetData runs
            // again while an earlier list is still held. On first load the list is empty and only
            // the skeleton shows.
            if (IsLoading || gameplayTypes == null || gameplayTypes.Count == 0)
            {
                builder.OpenComponent<HomePageSkeleton>(10);
                builder.CloseComponent();
            }

            if (gameplayTypes.Any())
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "row mt-3 mr-0 ml-0");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "col text-center");
                builder.OpenElement(15, "h3");
                builder.AddContent(16, DisplayTitle);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "row justify-content-center mb-3 mr-0 ml-0");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "col-md-12 text-center");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "row justify-content-center mr-0 ml-0");

                foreach (var gameplayType in gameplayTypes.SpanLoop())
                {
                    var imageLink = gameplayType.Image.GetCDNLink();

                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "col-sm-4 col-6");
                    builder.AddAttribute(25, "style", "padding: 5px;");
                    builder.OpenElement(26, "a");
                    builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
                    builder.AddAttribute(28, "href", $"/gameplay/{gameplayType.Slug}");
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "mt-2 shining-img zoom");
                    // The image is drawn as the div background. The hidden img below, with the
                    // same source and width 100%, still takes up layout space, so it gives the div
                    // the image's height.
                    builder.AddAttribute(31, "style", $"border-radius:10px;background-image: url('{imageLink}')");
                    builder.OpenElement(32, "img");
                    builder.AddAttribute(33, "src", imageLink);
                    builder.AddAttribute(34, "style", "visibility: hidden;width: 100%;");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The download section is rendered only when this URI check returns true; its markup
            // is static and is emitted as one raw HTML block.
            if (NavigationManager.Uri.IsNotMobile())
            {
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "row mt-3 mr-0 ml-0");
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "col text-center");
                builder.OpenElement(39, "h3");
                builder.AddContent(40, DownloadTitle);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(41, "\n        ");
                builder.AddMarkupContent(42,
                    "<div class=\"row mr-0 ml-0 justify-content-center mb-2\">" +
                    "<div class=\"col-sm-4 col-10 text-center mb-3\"><a target=\"_blank\" href=\"https://play.google.com/store/apps/details?id=com.example.app\"><img src=\"https://cdn.example/storage/Assets/playstore.png\" alt=\"Download Android App\"></a></div>\n            " +
                    "<div class=\"col-sm-4 col-10 text-center mb-3\"><a target=\"_blank\" href=\"https://apps.apple.com/us/app/example-app/id0000000000\"><img src=\"https://cdn.example/storage/Assets/appstore.png\" alt=\"Download iOS App\"></a></div>" +
                    "</div>");
            }

            builder.AddMarkupContent(43, "<br>\n    ");
            builder.OpenComponent<SharedFewBlogsInGameplay>(44);
            builder.AddComponentParameter(45, "IsHomePage", true);
            builder.CloseComponent();
            builder.AddMarkupContent(46, "\n\n    ");
            builder.OpenComponent<LeaderBoard>(47);
            builder.CloseComponent();

            builder.CloseElement();

            // Placed after the container closes, so the preloader sits outside the page layout; it
            // stays until Navigate is called again or GetData finishes.
            if (IsDownloading)
            {
                builder.OpenComponent<Preloader>(48);
                builder.CloseComponent();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            if (IsMetaDuelist)
            {
                Title = "Home Page";
            }
            else
            {
                Title = "Trang chủ";
            }
            
            // Registering before the restore means that, during prerendering, the list fetched
            // below is the one Persist writes out.
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // TryTakeFromJson removes the entry once taken, so this branch runs only on the first
            // parameter set after a prerender; later calls fall through to GetData.
            if (ApplicationState.TryTakeFromJson<List<GameplayTypeV2>>(nameof(gameplayTypes), out var restored))
            {
                IsLoading = false;
                gameplayTypes = restored;
                return;
            }

            await GetData();
        }

        /// <summary>
        /// Shows the skeleton while the service call is awaited. On any exception the browser
        /// function SomethingWentWrong is invoked and gameplayTypes keeps its previous value, so
        /// with the initial empty list the skeleton stays visible after IsLoading clears.
        /// IsDownloading is reset so that a preloader left on by a click goes away once data
        /// arrives.
        /// </summary>
        public async Task GetData()
        {
            IsLoading = true;
            try
            {
                gameplayTypes = await _gameplayService.GetShowGamePlay();
            }
            catch (Exception)
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }

            IsLoading = false;
            IsDownloading = false;
        }

        /// <summary>
        /// OnAfterRenderAsync does not run during prerendering, so this JS call happens once per
        /// instance, on its first interactive render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await JSRuntime.InvokeVoidAsync("activateScrollNav");
            }
        }

        /// <summary>
        /// Removes the Persist callback so a discarded instance is not asked to save state.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
