/*
 * Builds the site's navigation menu as a hand-written render tree and keeps the gameplay category
 * list it shows across prerendering. OnInitializedAsync first reads IsMetaDuelist from the current
 * URI, which picks English or Vietnamese labels throughout BuildRenderTree. It then either
 * restores ListCategory from PersistentComponentState or loads it through IGameplayService. The
 * Persist callback registered there writes the same list back under the same key, and Dispose
 * releases that registration. Category tiles and the news link appear only when the list has
 * items, while SwitchLanguage flips IsMetaDuelist, records the choice in local storage and the
 * process environment, then calls a JavaScript refresh.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using YGOVN2.Shared.gRPCService;
using Microsoft.JSInterop;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using InterfaceService.Services;
using Radzen.Blazor;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Implements IDisposable only to release the persisting subscription; the framework calls
    /// Dispose when the component leaves the render tree.
    /// </summary>
    public class MenuModal : ComponentBase, IDisposable
    {
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }
        [Inject]
        private IGameplayService _gameplayService { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private ILocalStorage _localStorage { get; set; }
        [Inject]
        private IAnonymousHttpClient client { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Drives every bilingual label and the select bar's current value: true selects English
        /// text, false Vietnamese. Set from the URI at initialization and flipped by
        /// SwitchLanguage.
        /// </summary>
        public bool IsMetaDuelist = false;
        /// <summary>
        /// Starts as an empty list, but GetData replaces it with whatever the service returns, so
        /// the render checks for null as well as emptiness before using it.
        /// </summary>
        public List<GameplayTypeV2> ListCategory = new List<GameplayTypeV2>();
        /// <summary>
        /// Handle returned by RegisterOnPersisting; disposing it in Dispose unregisters Persist.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;

        /// <summary>
        /// Emits the modal markup directly. Sequence numbers are fixed per source position and the
        /// renderer's diff matches frames across renders by them, so new frames need fresh numbers
        /// and each OpenElement must be paired with a CloseElement in matching order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The modal starts hidden via d-none; nothing in this component removes that class,
            // and every close action calls the browser function closeQuickViewMenu.
            builder.AddAttribute(1, "class", "modal-quick-view modal d-none");
            builder.AddAttribute(2, "style", "padding-left: 0;");
            builder.AddAttribute(3, "id", "quick-view-menu");
            builder.AddAttribute(4, "tabindex", "-1");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "modal-dialog modal-xl");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "modal-content");
            // The header is one static markup block; its close button uses a plain HTML onclick
            // string, which runs closeQuickViewMenu in the browser rather than a C# handler.
            builder.AddMarkupContent(9, "<div class=\"modal-header\"><h4 class=\"modal-title product-title\">\n                    Menu\n                </h4>\n                <button class=\"btn-close\" style=\"background-color: white;\" type=\"button\" onclick=\"closeQuickViewMenu()\"></button></div>\n            ");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "modal-body");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "container-fluid");
            builder.AddAttribute(14, "style", "padding: 0;");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row pb-2");
            builder.AddAttribute(17, "style", "height: 85vh;overflow-y: scroll; overflow-x: hidden;");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col");
            builder.AddAttribute(20, "style", "padding: 3px;");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "navbar navbar-expand-lg navbar-light navbar-stuck-menu mt-n2 pt-0 pb-2");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "navbar-collapse");

            // Skips the whole category dropdown when the list is null or empty, for example when
            // the service returned nothing, so no empty menu is drawn.
            if (ListCategory != null && ListCategory.Any())
            {
                builder.OpenElement(25, "ul");
                builder.AddAttribute(26, "class", "navbar-nav navbar-mega-nav pe-lg-2 me-lg-2");
                builder.OpenElement(27, "li");
                builder.AddAttribute(28, "class", "nav-item dropdown");

                builder.OpenElement(29, "a");
                builder.AddAttribute(30, "class", "nav-link dropdown-toggle ps-lg-0");
                builder.AddAttribute(31, "id", "menu-toggle-button");
                builder.AddMarkupContent(32, "<i class=\"ci-view-grid me-2\"></i>");
                builder.AddContent(33, IsMetaDuelist ? "Formats" : "Thể loại game");
                builder.CloseElement();

                builder.AddMarkupContent(34, "\n                                                    ");
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "dropdown-menu px-2 pb-4");
                builder.AddAttribute(37, "id", "menu-toggle-dropdown");
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "d-flex flex-wrap flex-sm-nowrap");
                if (ListCategory != null)
                {
                    // Each category reuses sequence numbers 40 to 52 on every pass; with no key
                    // set, the diff pairs tiles by position, so a reordered list updates existing
                    // tiles in place.
                    foreach (var category in ListCategory)
                    {
                        string slug = category.Slug;
                        builder.OpenElement(40, "div");
                        builder.AddAttribute(41, "class", "mega-dropdown-column pt-3 pt-sm-4 px-2 px-lg-3");
                        builder.OpenElement(42, "div");
                        builder.AddAttribute(43, "class", "widget widget-links text-center");
                        builder.OpenElement(44, "a");
                        builder.AddAttribute(45, "class", "d-block overflow-hidden rounded-3 mb-3");
                        builder.AddAttribute(46, "style", "cursor:pointer;");
                        // The link target is the category slug appended to /gameplay/; a null slug
                        // gives just /gameplay/. The onclick string closes the modal in the
                        // browser while the link navigates.
                        builder.AddAttribute(47, "href", "/gameplay/" + slug);
                        builder.AddAttribute(48, "onclick", "closeQuickViewMenu()");
                        builder.OpenElement(49, "img");
                        // The image source is ImageExtension.GetCDNLink applied to the category's
                        // image; the category name doubles as alt text, and lazy loading defers
                        // tiles outside the visible area.
                        builder.AddAttribute(50, "src", ImageExtension.GetCDNLink(category.Image));
                        builder.AddAttribute(51, "alt", category.Name);
                        builder.AddAttribute(52, "loading", "lazy");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                // Close, in order, the flex row, the dropdown panel, the list item and the
                // mega-nav list opened above.
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            // Second list holds the fixed links, rendered whether or not any categories loaded.
            builder.OpenElement(53, "ul");
            builder.AddAttribute(54, "class", "navbar-nav");

            builder.OpenElement(55, "li");
            builder.AddAttribute(56, "class", "nav-item");
            builder.OpenElement(57, "a");
            builder.AddAttribute(58, "class", "nav-link");
            builder.AddAttribute(59, "href", "/");
            builder.AddAttribute(60, "onclick", "closeQuickViewMenu()");
            builder.AddMarkupContent(61, "<i class=\"ci-home\"></i> ");
            builder.AddContent(62, IsMetaDuelist ? "Home" : "Trang chủ");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(63, "\n\n                                        ");
            // AuthorizeView treats the comma-separated Roles as alternatives: a user in any one of
            // them sees the control panel item, and anyone else sees nothing here, since no
            // NotAuthorized content is supplied.
            builder.OpenComponent<AuthorizeView>(64);
            builder.AddComponentParameter(65, "Roles", "Administrator,Moderator,CTV,CTV-Guide,CTV-Post");
            // The fragment receives the authentication state but does not read it; it writes into
            // its own builder, so its sequence numbers belong to that fragment.
            builder.AddAttribute(66, "Authorized", (RenderFragment<AuthenticationState>)(context => panelBuilder =>
            {
                panelBuilder.OpenElement(67, "li");
                panelBuilder.AddAttribute(68, "class", "nav-item dropdown");
                panelBuilder.OpenElement(69, "a");
                panelBuilder.AddAttribute(70, "class", "nav-link");
                panelBuilder.AddAttribute(71, "href", "/account/controlpanel");
                panelBuilder.AddAttribute(72, "onclick", "closeQuickViewMenu()");
                panelBuilder.AddMarkupContent(73, "<i class=\"ci-server\"></i> ");
                panelBuilder.AddContent(74, IsMetaDuelist ? "Control Panel" : "Bảng điều khiển");
                panelBuilder.CloseElement();
                panelBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(75, "\n                                        ");
            builder.OpenElement(76, "li");
            builder.AddAttribute(77, "class", "nav-item dropdown");
            builder.OpenElement(78, "a");
            builder.AddAttribute(79, "class", "nav-link");
            builder.AddAttribute(80, "href", "/web/guide/instruction");
            builder.AddAttribute(81, "onclick", "closeQuickViewMenu()");
            builder.AddMarkupContent(82, "<i class=\"ci-joystick\"></i> ");
            builder.AddContent(83, IsMetaDuelist ? "Instruction" : "Hướng dẫn sử dụng");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(84, "\n                                        ");
            builder.OpenElement(85, "li");
            builder.AddAttribute(86, "class", "nav-item dropdown");
            builder.OpenElement(87, "a");
            builder.AddAttribute(88, "class", "nav-link");
            builder.AddAttribute(89, "href", "/about");
            builder.AddAttribute(90, "onclick", "closeQuickViewMenu()");
            builder.AddMarkupContent(91, "<i class=\"ci-rocket\"></i> ");
            builder.AddContent(92, IsMetaDuelist ? "About Us" : "Về chúng tôi");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(93, "\n                                        ");
            builder.OpenElement(94, "li");
            builder.AddAttribute(95, "class", "nav-item");
            builder.OpenElement(96, "a");
            builder.AddAttribute(97, "class", "nav-link");
            builder.AddAttribute(98, "href", "/contact");
            builder.AddAttribute(99, "onclick", "closeQuickViewMenu()");
            builder.AddMarkupContent(100, "<i class=\"ci-phone\"></i> ");
            builder.AddContent(101, IsMetaDuelist ? "Contact" : "Liên Hệ");
            builder.CloseElement();
            builder.CloseElement();

            // The news link shares the category guard, so it disappears together with the dropdown
            // when the list is null or empty.
            if (ListCategory != null && ListCategory.Any())
            {
                builder.OpenElement(102, "li");
                builder.AddAttribute(103, "class", "nav-item");
                builder.OpenElement(104, "a");
                builder.AddAttribute(105, "class", "nav-link");
                builder.AddAttribute(106, "href", "/blog");
                builder.AddAttribute(107, "onclick", "closeQuickViewMenu()");
                builder.AddMarkupContent(108, "<i class=\"ci-message\"></i> ");
                builder.AddContent(109, IsMetaDuelist ? "News" : "Kênh thông tin");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.AddMarkupContent(110, "<li class=\"nav-item\"><a class=\"nav-link\" target=\"_blank\" href=\"https://discord.example/invite\"><i class=\"ci-discord\"></i> Discord</a></li>");

            // The language switcher renders only when the IsNotMobile extension applied to BaseUri
            // returns false.
            if (!NavigationManager.BaseUri.IsNotMobile())
            {
                builder.OpenElement(111, "li");
                builder.AddAttribute(112, "class", "nav-item text-center");
                builder.OpenComponent<RadzenSelectBar<bool>>(113);
                builder.AddComponentParameter(114, "Value", IsMetaDuelist);
                // The value passed by Change is ignored; SwitchLanguage flips IsMetaDuelist
                // itself, so the outcome is the opposite of the current flag.
                builder.AddComponentParameter(115, "Change", EventCallback.Factory.Create<bool>(this, () => SwitchLanguage()));
                builder.AddAttribute(116, "Items", (RenderFragment)(itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<RadzenSelectBarItem>(117);
                    itemsBuilder.AddComponentParameter(118, "Text", "English");
                    // English maps to true and Vietnamese to false, matching IsMetaDuelist, so the
                    // bar's Value highlights the current language.
                    itemsBuilder.AddComponentParameter(119, "Value", true);
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(120, "\n                                                        ");
                    itemsBuilder.OpenComponent<RadzenSelectBarItem>(121);
                    itemsBuilder.AddComponentParameter(122, "Text", "Tiếng Việt");
                    itemsBuilder.AddComponentParameter(123, "Value", false);
                    itemsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Close the fixed-link list, the collapse container and the navbar.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(124, "\n\n\n                            ");
            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "row mt-2 justify-content-center");
            builder.OpenElement(127, "div");
            builder.AddAttribute(128, "class", "col-12 text-center");
            builder.OpenElement(129, "button");
            builder.AddAttribute(130, "class", "btn btn-secondary btn-block");
            builder.AddAttribute(131, "type", "button");
            builder.AddAttribute(132, "onclick", "closeQuickViewMenu()");
            builder.AddContent(133, IsMetaDuelist ? "Close" : "Đóng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Close the column, scroll row, container, body, content, dialog and outer modal, in
            // that order, matching the seven opens at the top of the method.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(134, "\n\n\n");
        }

        /// <summary>
        /// Reads the language flag first and synchronously, so a render that happens while
        /// categories load already uses the right labels.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            // Registering here, during initialization, lets the framework call Persist when it
            // saves component state at the end of prerendering.
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // During prerendering nothing is stored yet, so the service is called; when the
            // interactive render starts, the list written by Persist is taken back under the same
            // key, avoiding a second service call. Taking removes the entry, so later
            // initializations load again.
            if (ApplicationState.TryTakeFromJson<List<GameplayTypeV2>>("ListCategoryMain", out var restored))
            {
                ListCategory = restored;
            }
            else
            {
                await GetData();
            };
            // Requests a re-render so the restored or loaded categories replace the initial empty
            // list.
            StateHasChanged();
        }
        /// <summary>
        /// If the service returns null, ListCategory becomes null and the render guards hide the
        /// category dropdown and the news link.
        /// </summary>
        public async Task GetData()
        {
            ListCategory = await _gameplayService.GetShowGamePlay();
        }

        /// <summary>
        /// Serializes the current list under ListCategoryMain, the same key OnInitializedAsync
        /// reads; if the two keys differ, every interactive start fetches again.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson("ListCategoryMain", ListCategory);

            return Task.CompletedTask;
        }
        /// <summary>
        /// Toggles the flag and stores the choice under YGO_LANGUAGE in both local storage and the
        /// process environment: switching to English writes the string true, switching to
        /// Vietnamese writes null. The flag flips before the awaits, and the JavaScript call
        /// refeshCurrentPage runs only after both writes.
        /// </summary>
        public async Task SwitchLanguage()
        {
            if (IsMetaDuelist)
            {
                IsMetaDuelist = false;
                await _localStorage.SetItem<string>("YGO_LANGUAGE", null);
                System.Environment.SetEnvironmentVariable("YGO_LANGUAGE", null);
            }
            else
            {
                IsMetaDuelist = true;
                await _localStorage.SetItem<string>("YGO_LANGUAGE", "true");
                System.Environment.SetEnvironmentVariable("YGO_LANGUAGE", "true");
            }

            await JSRuntime.InvokeVoidAsync("refeshCurrentPage");
        }

        /// <summary>
        /// Disposing the subscription unregisters Persist.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
