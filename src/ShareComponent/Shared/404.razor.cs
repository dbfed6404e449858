/*
 * Renders a not-found page by writing a Blazor render tree in code. On initialization it runs
 * IsMetaDuelist on the current URI and stores the result, and at render time that flag picks
 * English or Vietnamese for every visible string. The page shows an image, a heading and hints,
 * then a row of link cards drawn by RenderLinkCard. Two card slots sit inside AuthorizeView: the
 * deck card appears only for authorized users, and the last slot shows either an account card or a
 * login card whose address comes from the navigation service's route table.
 */
using InterfaceService.Services.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using YGOVN2.Shared;

namespace ShareComponent.Shared;

public class _404: ComponentBase
{
    [Inject] NavigationManager NavigationManager { get; set; }
    [Inject] INavigationService _navs { get; set; }
    /// <summary>
    /// Defaults to false, so the Vietnamese strings are shown unless the URI check sets it to true.
    /// </summary>
    public bool IsMetaDuelist = false;


    /// <summary>
    /// This method has no await, so it finishes synchronously and the flag is already set when
    /// BuildRenderTree first runs.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

    }

    /// <summary>
    /// Sequence numbers are fixed literals per call site so the renderer can match frames between
    /// renders. Each RenderLinkCard call takes only one outer number, because the helper puts its
    /// frames in their own region.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container py-5 mb-lg-3");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row justify-content-center pt-lg-4 text-center");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-8 col-md-8 col-sm-9");
        builder.AddMarkupContent(6, "<img class=\"d-block mx-auto mb-5\" src=\"https://cdn.example/storage/404.png\" width=\"340\" alt=\"404 Error\">\n");
        builder.AddMarkupContent(7, "<h1 class=\"h3\">404 error</h1>\n");
        builder.OpenElement(8, "h3");
        builder.AddAttribute(9, "class", "h5 fw-normal mb-4");
        builder.AddContent(10, IsMetaDuelist ? "Cannot find what you are looking for." : "Mình không tìm thấy thứ bạn đang tìm kiếm.");
        builder.CloseElement();
        builder.AddMarkupContent(11, "\n");
        builder.OpenElement(12, "p");
        builder.AddAttribute(13, "class", "text-muted  mb-2");
        builder.AddContent(14, IsMetaDuelist ? "Tip: search in English instead of Vietnamese to get the most accurate results" : "Mẹo: hãy tìm kiếm bằng tiếng anh thay vì tiếng việt để có kết quả chính xác nhất");
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n");
        builder.OpenElement(16, "p");
        builder.AddAttribute(17, "class", "fs-md mb-4");
        builder.OpenElement(18, "u");
        builder.AddContent(19, IsMetaDuelist ? "Here are some pages you might find what you're looking for:" : "Đây có thể là những nơi bạn có thể tìm thấy thứ cần tìm:");
        builder.CloseElement();
        builder.CloseElement();
        // These close the column and the first row. The outer container stays open until the last
        // four closes at the end of the method.
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(20, "\n");

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "row justify-content-center");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "col-xl-12 col-lg-12");
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "row justify-content-center");

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "col-md-3 mb-3");
        RenderLinkCard(builder, 29, "/", "ci-home", IsMetaDuelist ? "Home" : "Trang chủ");
        builder.CloseElement();
        builder.AddMarkupContent(42, "\n");

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "col-md-3 mb-3");
        RenderLinkCard(builder, 45, "/about", "ci-rocket", IsMetaDuelist ? "About Us" : "Về chúng tôi");
        builder.CloseElement();
        builder.AddMarkupContent(58, "\n");

        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "col-md-3 mb-3");
        RenderLinkCard(builder, 61, "/contact", "ci-phone", IsMetaDuelist ? "Contact" : "Liên Hệ");
        builder.CloseElement();
        builder.AddMarkupContent(74, "\n");

        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", "col-md-3 mb-3");
        // Only Authorized is set, so for anonymous users this column div renders empty.
        builder.OpenComponent<AuthorizeView>(77);
        // The fragment gets its own builder, and RenderLinkCard writes into that one. Sequence 79
        // therefore counts inside the fragment, not the outer tree.
        builder.AddAttribute(78, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
            RenderLinkCard(authorizedBuilder, 79, "/deck", "ci-book", IsMetaDuelist ? "Manage your Decks" : "Quản lý Deck")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(92, "\n");

        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "class", "col-md-3 mb-3");
        builder.OpenComponent<AuthorizeView>(95);
        builder.AddAttribute(96, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
            RenderLinkCard(authorizedBuilder, 97, "/account/information", "ci-user", IsMetaDuelist ? "Account" : "Tài khoản")));
        // The login route is looked up each time this fragment renders, not once at
        // initialization.
        builder.AddAttribute(110, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
            RenderLinkCard(notAuthorizedBuilder, 111, _navs.Routes["login"], "ci-user", IsMetaDuelist ? "Login/Register" : "Đăng nhập/Đăng kí")));
        builder.CloseComponent();
        builder.CloseElement();

        // The four closes unwind, in order, the inner row, the full-width column, the second row
        // and the outer container.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion starts a fresh sequence space, so the literals 0 to 12 below do not clash with
    /// the caller's numbers. They also stay the same on every call, which lets the five cards share
    /// them. href and title are added as an attribute and as text. icon is written straight into
    /// the raw markup string as a class name.
    /// </summary>
    private static void RenderLinkCard(RenderTreeBuilder builder, int sequence, string href, string icon, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "class", "card h-100 border-0 shadow-sm");
        builder.AddAttribute(2, "href", href);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "card-body");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "d-flex align-items-center");
        builder.AddMarkupContent(7, $"<i class=\"{icon} text-primary h4 mb-0\"></i>\n");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "ps-3");
        builder.OpenElement(10, "h5");
        builder.AddAttribute(11, "class", "fs-sm mb-0");
        builder.AddContent(12, title);
        // Five closes end the h5, the ps-3 div, the flex div, card-body and the anchor. The region
        // is closed after them.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
