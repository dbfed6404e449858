/*
 * Renders the site's header toolbar in code: a category dropdown, a tools dropdown, a search
 * button, role-dependent account, manage and log-in/log-out links, and a mobile menu inside a
 * modal dialog. Labels switch between English and Vietnamese on the IsSelroRel flag, which
 * OnParametersSetAsync derives from the current URI and SwitchLanguage toggles before asking the
 * browser to reload. The category list comes from persisted prerender state when it is there,
 * otherwise from the gameplay service, and Persist writes it back under the same key for the next
 * render. The modal reference captured during rendering is what the open and close handlers act
 * on.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InterfaceService.Services;
using InterfaceService.Services.Common;
using LogOutService.Services;
using Majorsoft.Blazor.Components.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Radzen.Blazor;
using ShareLoading;
using YGOVN2.Shared.gRPCService;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Implements IDisposable so the persisting-state subscription taken in OnParametersSetAsync is
    /// released when the component leaves the render tree.
    /// </summary>
    public class LoginDisplay : ComponentBase, IDisposable
    {
        /// <summary>
        /// AuthorizeView treats a comma-separated Roles value as "any of these", so a user in just
        /// one of these roles sees the Account link.
        /// </summary>
        private const string AccountRoles = "NormalUser,Administrator,Moderator,CTV,CTV-Post,CTV-Guide,Tournament-Admin,Tournament-Mod";
        /// <summary>
        /// Narrower role list that gates the Manage link, both on desktop and in the mobile menu.
        /// </summary>
        private const string ManageRoles = "Administrator,Moderator";

        /// <summary>
        /// Carries data from prerendering to the interactive render, so the category list is not
        /// fetched twice.
        /// </summary>
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }
        [Inject]
        private IGameplayService _gameplayService { get; set; }
        [Inject]
        private ILogOutService _logOutService { get; set; }
        [Inject]
        private INavigationService _navs { get; set; }
        [Inject]
        private ILocalStorage _localStorage { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject]
        private IAuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// These modal settings are read on every render and passed to the ModalDialog as
        /// parameters, so changing a field here changes the dialog's behaviour the next time it
        /// renders.
        /// </summary>
        private double _overlayOpacity = 0.3;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalCentered = true;
        private bool _modalAnimate = false;
        private bool _modalShowClose = true;
        /// <summary>
        /// Filled by the reference capture in RenderMobileMenuDialog. It stays null until the first
        /// render completes, so OpenMenuDialog and CancelMenuDialog depend on the dialog having
        /// rendered.
        /// </summary>
        private ModalDialog _mobileMenuDialog;
        /// <summary>
        /// Categories shown in the desktop dropdown. They are either restored from persisted state
        /// or loaded by GetData, and they are persisted again in Persist under the
        /// "ListCategoryHeader" key.
        /// </summary>
        public List<GameplayTypeV2> ListCategory = new();
        public bool IsLoading;
        /// <summary>
        /// When true, every label built with IsSelroRel uses the English text; when false, it uses
        /// the Vietnamese text.
        /// </summary>
        public bool IsSelroRel;
        /// <summary>
        /// Handle returned by RegisterOnPersisting. Disposing it stops Persist from being called
        /// after the component is gone.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;

        /// <summary>
        /// Builds the whole toolbar by calling the section renderers in DOM order. Each section
        /// uses its own range of hard-coded sequence numbers, which must stay unique and unchanged
        /// so the Blazor diff can match frames between renders; reusing a number from another
        /// section would make the diff mismatch elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<style>\n    .text-custom{\n        color: #fff700;\n    }\n</style>\n\n");
            RenderCategoryMenu(builder);
            builder.AddMarkupContent(32, "\n\n");
            RenderToolsMenu(builder);
            builder.AddMarkupContent(85, "\n\n");
            RenderSearchButton(builder);
            builder.AddMarkupContent(94, "\n\n");
            RenderAccountLinks(builder);
            builder.AddMarkupContent(141, "\n\n");
            RenderMobileMenuButton(builder);
            builder.AddMarkupContent(147, "\n\n");
            RenderMobileMenuDialog(builder);
        }

        /// <summary>
        /// Desktop-only dropdown (d-none d-lg-flex) that lists one image link per category. It
        /// opens four nested elements, and the four CloseElement calls at the end must stay in step
        /// with them.
        /// </summary>
        private void RenderCategoryMenu(RenderTreeBuilder builder)
        {
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "navbar-tool dropdown ms-3 d-none d-lg-flex");
            builder.AddMarkupContent(3, "<a class=\"navbar-tool-icon-box dropdown-toggle d-none d-lg-block\" href=\"#\"><i class=\"navbar-tool-icon ci-view-grid\"></i></a>\n    ");
            builder.OpenElement(4, "a");
            builder.AddAttribute(5, "class", "navbar-tool-text ms-n3 d-none d-xl-block");
            builder.AddAttribute(6, "href", "#");
            // The trigger text is computed on each render, so a change to IsSelroRel followed by a
            // re-render updates it.
            builder.AddContent(7, IsSelroRel ? "Formats" : "Thể loại game");
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n    \n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "dropdown-menu dropdown-menu-end");
            builder.AddAttribute(11, "style", "background-color: #041526;top: 63%;");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "widget widget-cart px-3 pt-2 pb-3");
            builder.AddAttribute(14, "style", "width: 20rem;");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "style", "overflow-x:hidden;");
            builder.AddAttribute(17, "data-simplebar");
            builder.AddAttribute(18, "data-simplebar-auto-hide", "false");

            // The null check keeps the loop from running on a list that GetData might have left
            // null. An empty list renders the dropdown shell with no items.
            if (ListCategory != null && CollectionExtension.Any(ListCategory))
            {
                // Every iteration reuses sequence numbers 19 to 31, which Blazor allows inside
                // loops. Items are matched by position, not by key, because there is no key.
                foreach (var category in CollectionExtension.SpanLoop(ListCategory))
                {
                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "class", "widget-cart-item pb-2 border-bottom");
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "d-flex align-items-center");
                    builder.OpenElement(23, "a");
                    builder.AddAttribute(24, "class", "d-block overflow-hidden rounded-3 mb-3");
                    builder.AddAttribute(25, "style", "cursor:pointer;");
                    // The link is built from the slug; a category with Slug "abc" links to
                    // "/gameplay/abc".
                    builder.AddAttribute(26, "href", "/gameplay/" + category.Slug);
                    builder.OpenElement(27, "img");
                    builder.AddAttribute(28, "class", "zoom");
                    // The stored image value goes through the CDN helper before it is used as the
                    // src, and lazy loading defers fetching each image until it is near the
                    // viewport.
                    builder.AddAttribute(29, "src", ImageExtension.GetCDNLink(category.Image));
                    builder.AddAttribute(30, "alt", category.Name);
                    builder.AddAttribute(31, "loading", "lazy");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // Closes, from innermost to outermost, the scroll div, the widget div, the
            // dropdown-menu div and the outer navbar-tool div opened above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Desktop-only dropdown of fixed links (about, instruction, contact, plus a static
        /// external chat link). It uses the same nested structure as the category menu and the same
        /// four-close ending.
        /// </summary>
        private void RenderToolsMenu(RenderTreeBuilder builder)
        {
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "navbar-tool dropdown d-none d-lg-flex");
            builder.AddMarkupContent(35, "<a class=\"navbar-tool-icon-box dropdown-toggle d-none d-lg-block\" href=\"#\"><i class=\"navbar-tool-icon ci-joystick\"></i></a>\n    ");
            builder.OpenElement(36, "a");
            builder.AddAttribute(37, "class", "navbar-tool-text ms-n3 d-none d-xl-block");
            builder.AddAttribute(38, "href", "#");
            builder.AddContent(39, IsSelroRel ? "Tools" : "Công cụ");
            builder.CloseElement();
            builder.AddMarkupContent(40, "\n    \n    ");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "dropdown-menu dropdown-menu-end");
            builder.AddAttribute(43, "style", "background-color: #041526;top: 63%;");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "widget widget-cart px-3 pt-2 pb-3");
            builder.AddAttribute(46, "style", "width: 20rem;");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "style", "overflow-x:hidden;");
            builder.AddAttribute(49, "data-simplebar");
            builder.AddAttribute(50, "data-simplebar-auto-hide", "false");

            // About
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "widget-cart-item pb-2 border-bottom");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "d-flex align-items-center");
            builder.OpenElement(55, "a");
            builder.AddAttribute(56, "class", "d-block overflow-hidden rounded-3 mt-2 text-white");
            builder.AddAttribute(57, "style", "cursor:pointer;");
            builder.AddAttribute(58, "href", "/about");
            builder.AddMarkupContent(59, "<i class=\"ci-rocket\"></i> ");
            builder.AddContent(60, IsSelroRel ? "About" : "Về chúng tôi");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(61, "\n                \n                ");

            // Instruction
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "widget-cart-item pb-2 border-bottom");
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "d-flex align-items-center");
            builder.OpenElement(66, "a");
            builder.AddAttribute(67, "class", "d-block overflow-hidden rounded-3 mt-2 text-white");
            builder.AddAttribute(68, "style", "cursor:pointer;");
            builder.AddAttribute(69, "href", "/web/guide/instruction");
            builder.AddMarkupContent(70, "<i class=\"ci-joystick\"></i> ");
            builder.AddContent(71, IsSelroRel ? "Instruction" : "Hướng dẫn sử dụng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(72, "\n                \n                ");

            // Contact
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "widget-cart-item pb-2 border-bottom");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "d-flex align-items-center");
            builder.OpenElement(77, "a");
            builder.AddAttribute(78, "class", "d-block overflow-hidden rounded-3 mt-2 text-white");
            builder.AddAttribute(79, "style", "cursor:pointer;");
            builder.AddAttribute(80, "href", "/contact");
            builder.AddMarkupContent(81, "<i class=\"ci-phone\"></i> ");
            builder.AddContent(82, IsSelroRel ? "Contact" : "Liên hệ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(83, "\n\n                ");

            // Community chat
            builder.AddMarkupContent(84, "<div class=\"widget-cart-item pb-2 border-bottom\"><div class=\"d-flex align-items-center\"><a class=\"d-block overflow-hidden rounded-3 mt-2 text-white\" style=\"cursor:pointer;\" target=\"_blank\" href=\"https://chat.example/invite\"><i class=\"ci-discord\"></i> Discord\n                        </a></div></div>");

            // Closes the same four wrappers as in RenderCategoryMenu, in the same order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The onclick here is a plain string attribute, not an EventCallback. The browser runs it
        /// as inline script calling the page-level openQuickViewSearch function, and no .NET
        /// handler is involved.
        /// </summary>
        private void RenderSearchButton(RenderTreeBuilder builder)
        {
            builder.OpenElement(86, "a");
            builder.AddAttribute(87, "class", "navbar-tool ms-1 ms-lg-0 me-n1 me-lg-2 d-none d-lg-flex");
            builder.AddAttribute(88, "style", "cursor: pointer;");
            builder.AddAttribute(89, "onclick", "openQuickViewSearch()");
            builder.AddMarkupContent(90, "<div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon ci-search\"></i></div>\n    ");
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "navbar-tool-text ms-n3");
            builder.AddContent(93, IsSelroRel ? "Search" : "Tìm kiếm");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Three AuthorizeView blocks: account (AccountRoles), manage (ManageRoles), and a
        /// log-in/log-out switch with no Roles, whose Authorized branch shows for any authenticated
        /// user.
        /// </summary>
        private void RenderAccountLinks(RenderTreeBuilder builder)
        {
            // Account page
            builder.OpenComponent<AuthorizeView>(95);
            builder.AddComponentParameter(96, "Roles", AccountRoles);
            // The AuthenticationState context passed into the fragment is not used; only the role
            // gate decides whether the link renders.
            builder.AddAttribute(97, "Authorized", (RenderFragment<AuthenticationState>)(context => inner =>
            {
                inner.OpenElement(98, "a");
                inner.AddAttribute(99, "class", "navbar-tool ms-1 ms-lg-0 me-n1 me-lg-2 d-none d-lg-flex");
                inner.AddAttribute(100, "style", "cursor:pointer;");
                inner.AddAttribute(101, "href", "/account/information");
                inner.AddMarkupContent(102, "<div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon  ci-user\"></i></div>\n            ");
                inner.OpenElement(103, "div");
                inner.AddAttribute(104, "class", "navbar-tool-text ms-n3");
                inner.AddContent(105, IsSelroRel ? "Account" : "Tài khoản");
                inner.CloseElement();
                inner.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(106, "\n\n");

            // Manage page
            builder.OpenComponent<AuthorizeView>(107);
            builder.AddComponentParameter(108, "Roles", ManageRoles);
            builder.AddAttribute(109, "Authorized", (RenderFragment<AuthenticationState>)(context => inner =>
            {
                inner.OpenElement(110, "a");
                inner.AddAttribute(111, "class", "navbar-tool ms-1 ms-lg-0 me-n1 me-lg-2 d-none d-lg-flex");
                inner.AddAttribute(112, "style", "cursor:pointer;");
                inner.AddAttribute(113, "href", "/manage");
                inner.AddMarkupContent(114, "<div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon  ci-settings\"></i></div>\n            ");
                inner.OpenElement(115, "div");
                inner.AddAttribute(116, "class", "navbar-tool-text ms-n3");
                inner.AddContent(117, IsSelroRel ? "Manage" : "Quản lý");
                inner.CloseElement();
                inner.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(118, "\n");

            // Log out / log in
            builder.OpenComponent<AuthorizeView>(119);
            builder.AddAttribute(120, "Authorized", (RenderFragment<AuthenticationState>)(context => inner =>
            {
                inner.OpenElement(121, "a");
                inner.AddAttribute(122, "class", "navbar-tool ms-1 ms-lg-0 me-n1 me-lg-2 d-none d-lg-flex");
                inner.AddAttribute(123, "style", "cursor:pointer;");
                // The click runs LogOutAsync, which hands off to the log-out service. The empty
                // form rendered after it is not submitted by this component.
                inner.AddAttribute(124, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => LogOutAsync()));
                inner.AddMarkupContent(125, "<div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon  ci-sign-out\"></i></div>\n            ");
                inner.OpenElement(126, "div");
                inner.AddAttribute(127, "class", "navbar-tool-text ms-n3");
                inner.AddContent(128, IsSelroRel ? "Log Out" : "Đăng xuất");
                inner.CloseElement();
                inner.CloseElement();
                inner.AddMarkupContent(129, "\n        <form action=\"Account/Logout\" id=\"logoutform\"></form>");
            }));
            builder.AddAttribute(130, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => inner =>
            {
                inner.OpenElement(131, "a");
                inner.AddAttribute(132, "class", "navbar-tool ms-1 ms-lg-0 me-n1 me-lg-2 d-none d-lg-flex");
                inner.AddAttribute(133, "style", "cursor:pointer;");
                // The log-in target comes from the navigation service's route table under the
                // "login" key, not from a literal path.
                inner.AddAttribute(134, "href", _navs.Routes["login"]);
                inner.AddMarkupContent(135, "<div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon ci-user\"></i></div>\n            ");
                inner.OpenElement(136, "div");
                inner.AddAttribute(137, "class", "navbar-tool-text ms-n3");
                inner.OpenElement(138, "small");
                inner.AddContent(139, IsSelroRel ? "Login/Register" : "Đăng nhập/Đăng kí");
                inner.CloseElement();
                inner.AddContent(140, IsSelroRel ? "Account" : "Tài khoản");
                inner.CloseElement();
                inner.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shown only below the large breakpoint (d-lg-none), taking the place of the desktop
        /// links, which are hidden there.
        /// </summary>
        private void RenderMobileMenuButton(RenderTreeBuilder builder)
        {
            builder.OpenElement(142, "a");
            builder.AddAttribute(143, "class", "navbar-tool ms-1 ms-lg-0 me-n1 me-lg-2 d-lg-none");
            builder.AddAttribute(144, "style", "cursor: pointer;");
            // Opens the modal through the captured reference, which is set once
            // RenderMobileMenuDialog has rendered.
            builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenMenuDialog));
            builder.AddMarkupContent(146, "<div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon ci-menu\"></i></div>");
            builder.CloseElement();
        }

        private void RenderMobileMenuDialog(RenderTreeBuilder builder)
        {
            // Hosts the mobile menu. Width is passed as 0 together with a 270 minimum, and the
            // remaining options come from the fields declared above.
            builder.OpenComponent<ModalDialog>(148);
            builder.AddComponentParameter(149, "OverlayOpacity", _overlayOpacity);
            builder.AddComponentParameter(150, "CloseOnOverlayClick", _modalCloseOnClick);
            builder.AddComponentParameter(151, "CloseOnEscapeKey", _modalCloseOnEsc);
            builder.AddComponentParameter(152, "Width", 0d);
            builder.AddComponentParameter(153, "Focus", _modalFocus);
            builder.AddComponentParameter(154, "Animate", _modalAnimate);
            builder.AddComponentParameter(155, "Centered", _modalCentered);
            builder.AddComponentParameter(156, "MinWidth", 270d);
            builder.AddComponentParameter(157, "ShowCloseButton", _modalShowClose);
            builder.AddAttribute(158, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(159, "<h5 class=\"m-0\" style=\"margin-top:1.5vh\">Menu</h5>");
            }));
            // Passes the method group as the dialog's Content fragment, so the menu body is
            // rebuilt from RenderMobileMenuContent each time the dialog renders.
            builder.AddAttribute(160, "Content", (RenderFragment)RenderMobileMenuContent);
            // Sequence 243 is placed after the content's range (161 to 242) so it does not
            // collide. The callback stores the live ModalDialog instance that the open and close
            // handlers use.
            builder.AddComponentReferenceCapture(243, value => _mobileMenuDialog = (ModalDialog)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the mobile menu as a list mirroring the desktop links, then adds an optional
        /// language switch and a close button pinned to the bottom.
        /// </summary>
        private void RenderMobileMenuContent(RenderTreeBuilder content)
        {
            content.OpenElement(161, "div");
            content.AddAttribute(162, "class", "container-fluid");
            content.AddAttribute(163, "style", "padding: 0;");
            content.OpenElement(164, "div");
            content.AddAttribute(165, "class", "row pb-2");
            content.AddAttribute(166, "style", "height: 78vh;");
            content.OpenElement(167, "div");
            content.AddAttribute(168, "class", "col");
            content.AddAttribute(169, "style", "padding: 5px;");
            content.OpenElement(170, "ul");
            content.AddAttribute(171, "class", "navbar-nav");

            // Account page
            content.OpenComponent<AuthorizeView>(172);
            content.AddComponentParameter(173, "Roles", AccountRoles);
            content.AddAttribute(174, "Authorized", (RenderFragment<AuthenticationState>)(context => item =>
            {
                item.OpenElement(175, "li");
                item.AddAttribute(176, "class", "nav-item");
                item.OpenElement(177, "a");
                item.AddAttribute(178, "class", "nav-link");
                item.AddAttribute(179, "href", "/account/information");
                // The click closes the dialog while the href navigates, so the modal does not stay
                // open over the new page.
                item.AddAttribute(180, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelMenuDialog()));
                item.AddMarkupContent(181, "<i class=\"ci-user text-white me-2\"></i> ");
                item.AddContent(182, IsSelroRel ? "Account" : "Tài khoản");
                item.CloseElement();
                item.CloseElement();
            }));
            content.CloseComponent();
            content.AddMarkupContent(183, "\n\n                        ");

            // Manage page
            content.OpenComponent<AuthorizeView>(184);
            content.AddComponentParameter(185, "Roles", ManageRoles);
            content.AddAttribute(186, "Authorized", (RenderFragment<AuthenticationState>)(context => item =>
            {
                item.OpenElement(187, "li");
                item.AddAttribute(188, "class", "nav-item");
                item.OpenElement(189, "a");
                item.AddAttribute(190, "class", "nav-link");
                item.AddAttribute(191, "href", "/manage");
                item.AddAttribute(192, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelMenuDialog()));
                item.AddMarkupContent(193, "<i class=\"ci-settings text-white me-2\"></i> ");
                item.AddContent(194, IsSelroRel ? "Manage" : "Quản lý");
                item.CloseElement();
                item.CloseElement();
            }));
            content.CloseComponent();
            content.AddMarkupContent(195, "\n\n                        ");

            // Log out / log in
            content.OpenComponent<AuthorizeView>(196);
            // The Authorized branch renders the log-out item, and NotAuthorized renders a log-in
            // link that also closes the dialog.
            content.AddAttribute(197, "Authorized", (RenderFragment<AuthenticationState>)(context => item =>
            {
                item.OpenElement(198, "li");
                item.AddAttribute(199, "class", "nav-item");
                item.OpenElement(200, "a");
                item.AddAttribute(201, "class", "nav-link");
                item.AddAttribute(202, "style", "cursor:pointer;");
                item.AddAttribute(203, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => LogOutAsync()));
                item.AddMarkupContent(204, "<i class=\"ci-sign-out text-white me-2\"></i> ");
                item.AddContent(205, IsSelroRel ? "Log Out" : "Đăng xuất");
                item.CloseElement();
                item.CloseElement();
                item.AddMarkupContent(206, "\n                                <form action=\"Identity/Account/LogOut\" id=\"logoutform\"></form>");
            }));
            content.AddAttribute(207, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => item =>
            {
                item.OpenElement(208, "li");
                item.AddAttribute(209, "class", "nav-item");
                item.OpenElement(210, "a");
                item.AddAttribute(211, "class", "nav-link");
                item.AddAttribute(212, "href", _navs.Routes["login"]);
                item.AddAttribute(213, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelMenuDialog()));
                item.AddMarkupContent(214, "<i class=\"ci-user text-white me-2\"></i> ");
                item.AddContent(215, IsSelroRel ? "Login/Register" : "Đăng nhập/Đăng kí");
                item.CloseElement();
                item.CloseElement();
            }));
            // While the authentication state is still resolving, a loading indicator is shown
            // instead of either the log-in or the log-out item.
            content.AddAttribute(216, "Authorizing", (RenderFragment)(item =>
            {
                item.OpenElement(217, "div");
                item.AddAttribute(218, "class", "row");
                item.OpenElement(219, "div");
                item.AddAttribute(220, "class", "col text-center");
                item.OpenComponent<Loadding>(221);
                item.CloseComponent();
                item.CloseElement();
                item.CloseElement();
            }));
            content.CloseComponent();

            // Language switch, shown on mobile only
            if (!StringExtension.IsNotMobile(NavigationManager.BaseUri))
            {
                content.OpenElement(222, "li");
                content.AddAttribute(223, "class", "nav-item text-center");
                content.OpenComponent<RadzenSelectBar<bool>>(224);
                // Item values map true to English and false to Vietnamese, matching the meaning of
                // IsSelroRel.
                content.AddComponentParameter(225, "Value", IsSelroRel);
                // The new value from the select bar is ignored, and SwitchLanguage just flips the
                // current flag. This works because there are exactly two items, so any change is a
                // toggle.
                content.AddComponentParameter(226, "Change", EventCallback.Factory.Create<bool>(this, () => SwitchLanguage()));
                content.AddAttribute(227, "Items", (RenderFragment)(items =>
                {
                    items.OpenComponent<RadzenSelectBarItem>(228);
                    items.AddComponentParameter(229, "Text", "English");
                    items.AddComponentParameter(230, "Value", true);
                    items.CloseComponent();
                    items.AddMarkupContent(231, "\n                                        ");
                    items.OpenComponent<RadzenSelectBarItem>(232);
                    items.AddComponentParameter(233, "Text", "Tiếng Việt");
                    items.AddComponentParameter(234, "Value", false);
                    items.CloseComponent();
                }));
                content.CloseComponent();
                content.CloseElement();
            }

            // Closes the ul opened at the top of the content before the close button is added
            // outside the list.
            content.CloseElement();
            content.AddMarkupContent(235, "\n                    ");

            // Close button
            content.OpenElement(236, "div");
            content.AddAttribute(237, "style", "position: absolute; bottom: 12px; width: 100%;");
            content.OpenElement(238, "button");
            content.AddAttribute(239, "class", "btn btn-secondary");
            content.AddAttribute(240, "style", "width: 97%;");
            content.AddAttribute(241, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelMenuDialog));
            content.AddMarkupContent(242, "Đóng");
            content.CloseElement();
            content.CloseElement();

            // Closes the column, row and container divs, in that order.
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
        }

        /// <summary>
        /// Called by the framework when it persists state after prerendering. It serialises the
        /// current category list so the interactive render can restore it with TryTakeFromJson
        /// under the same key.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson("ListCategoryHeader", ListCategory);

            return Task.CompletedTask;
        }
        /// <summary>
        /// Flips the flag and records the choice in two places: local storage and a process-level
        /// environment variable. Vietnamese is stored as null and English as "true". The page is
        /// then reloaded through JS so the whole UI is rebuilt in the new language.
        /// </summary>
        public async Task SwitchLanguage()
        {
            if (IsSelroRel)
            {
                IsSelroRel = false;
                await _localStorage.SetItem<string>("YGO_LANGUAGE", null);
                // Passing null to SetEnvironmentVariable removes the variable. This variable
                // belongs to the process, not to a single user.
                Environment.SetEnvironmentVariable("YGO_LANGUAGE", null);
            }
            else
            {
                IsSelroRel = true;
                await _localStorage.SetItem("YGO_LANGUAGE", "true");
                Environment.SetEnvironmentVariable("YGO_LANGUAGE", "true");
            }
            // Reloading discards the component, so setting IsSelroRel above matters only if the JS
            // call does not reload the page.
            await JSRuntime.InvokeVoidAsync("refeshCurrentPage");
        }

        /// <summary>
        /// Replaces ListCategory with whatever the gameplay service returns. If that result is
        /// null, RenderCategoryMenu's null check renders the dropdown empty.
        /// </summary>
        public async Task GetData()
        {
            ListCategory = await _gameplayService.GetShowGamePlay();
        }

        /// <summary>
        /// Delegates the whole log-out process to the injected service.
        /// </summary>
        public async Task LogOutAsync()
        {
            await _logOutService.LogOutAsync();
        }

        /// <summary>
        /// Runs on every parameter set. It re-reads the language flag from the URI, subscribes
        /// Persist, and restores the categories from persisted state or fetches them.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // The flag is derived from the current URI here, so on each parameter set the URI, not
            // the last toggle, decides the language.
            IsSelroRel = NavigationManager.Uri.IsSelroRel();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // The restored data exists only once, after prerendering; TryTakeFromJson removes the
            // entry, so later passes fall through to GetData.
            if (ApplicationState.TryTakeFromJson<List<GameplayTypeV2>>("ListCategoryHeader", out var restored))
            {
                ListCategory = restored;
            }
            else
            {
                await GetData();
            }
            // Requests a re-render after the awaited load so the dropdown shows the categories
            // that were just assigned.
            StateHasChanged();
        }
        /// <summary>
        /// Explicit interface implementation, so the framework calls it through IDisposable when
        /// the component is removed.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
        /// <summary>
        /// Closes the modal through the captured reference. It is wired to the close button and to
        /// the navigation items in the mobile menu.
        /// </summary>
        private async Task CancelMenuDialog()
        {
            await _mobileMenuDialog.Close();
        }
        /// <summary>
        /// Counterpart of CancelMenuDialog, triggered by the mobile menu button.
        /// </summary>
        private async Task OpenMenuDialog()
        {
            await _mobileMenuDialog.Open();
        }
    }
}
