/*
 * Builds the site-wide page frame with a RenderTreeBuilder: a styling component, a header, a
 * Bootstrap row holding the routed page body, then the Radzen hosts and the modal, toolbar and
 * loading components. OnInitializedAsync decides from the base URI whether the layout is
 * non-mobile, before the first render. That flag adds the load progress bar and two side ad
 * columns, and sets the width of the body column. After the first render on a mobile base URI, the
 * language saved in local storage is copied into the URI's query string.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Radzen.Blazor;
using YGOVN2.Shared;

namespace ShareComponent.Shared;

public class MainLayout : LayoutComponentBase
{
    private const string AdsStyle = "display:inline-block;width:100%;height:700px;";

    [Inject]
    private ILocalStorage _localStorage { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Starts true; OnInitializedAsync overwrites it from the base URI before any render, so
    /// BuildRenderTree already sees the final value.
    /// </summary>
    public bool IsNotMobile = true;
    /// <summary>
    /// Body column class: full width (col-12) on mobile, col-lg-8 on desktop so that 2 + 8 + 2
    /// columns fill the 12-column row.
    /// </summary>
    public string mainColmumn = "col-12 p-0";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position, including inside the conditional blocks,
        // so Blazor's diff can match elements whether or not the desktop-only parts appear.
        builder.OpenComponent<CSS_Class>(0);
        builder.CloseComponent();
        builder.AddMarkupContent(1, "\n");

        builder.OpenElement(2, "main");
        builder.AddAttribute(3, "class", "page-wrapper");
        builder.AddAttribute(4, "style", "overflow: hidden;");

        if (IsNotMobile)
        {
            // The inner bar's width follows the --blazor-load-percentage CSS variable that Blazor
            // WebAssembly updates while loading.
            builder.AddMarkupContent(5, "<div id=\"app-progress-bar\" class=\"progress\" style=\"width: 100%;height: 6px;transition: opacity 1s ease-out;\"><div class=\"progress-bar bg-success\" role=\"progressbar\" style=\"width: var(--blazor-load-percentage, 0%);transition: scale ease-out 0.5s;\" aria-valuenow=\"25\" aria-valuemin=\"0\" aria-valuemax=\"100\"></div></div>");
        }

        builder.OpenComponent<Header>(6);
        builder.CloseComponent();
        builder.AddMarkupContent(7, "\n    ");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "container-fluid mb-2 p-0");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "row");

        if (IsNotMobile)
        {
            builder.OpenElement(12, "div");
            // d-none d-lg-block hides this column below the large breakpoint, where col-lg-8 on
            // the body also falls back to full width.
            builder.AddAttribute(13, "class", "col-lg-2 d-none d-lg-block");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "position: relative;width: 100%;top: 10%;");
            builder.OpenComponent<Ads.AdsComponent>(16);
            builder.AddComponentParameter(17, "Slot", "YOUR_LEFT_AD_SLOT");
            builder.AddComponentParameter(18, "Style", AdsStyle);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", mainColmumn);
        builder.AddContent(21, Body);
        builder.CloseElement();

        if (IsNotMobile)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-lg-2 d-none d-lg-block");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "style", "position: relative;width: 100%;top: 10%;text-align: right;");
            builder.OpenComponent<Ads.AdsComponent>(26);
            builder.AddComponentParameter(27, "Slot", "YOUR_RIGHT_AD_SLOT");
            builder.AddComponentParameter(28, "Style", AdsStyle);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(29, "\n    \n    ");

        builder.OpenComponent<RadzenTooltip>(30);
        builder.CloseComponent();
        builder.AddMarkupContent(31, "\n    ");
        builder.OpenComponent<RadzenDialog>(32);
        builder.CloseComponent();
        builder.AddMarkupContent(33, "\n    ");
        builder.OpenComponent<RadzenNotification>(34);
        builder.CloseComponent();
        builder.AddMarkupContent(35, "\n    ");
        builder.OpenComponent<RadzenContextMenu>(36);
        builder.CloseComponent();
        builder.AddMarkupContent(37, "\n\n    ");

        builder.OpenComponent<MobileToolBar>(38);
        builder.CloseComponent();
        builder.AddMarkupContent(39, "\n    ");
        builder.OpenComponent<SearchModal>(40);
        builder.CloseComponent();
        builder.AddMarkupContent(41, "\n    ");
        builder.OpenComponent<MenuModal>(42);
        builder.CloseComponent();
        builder.AddMarkupContent(43, "\n    ");
        builder.OpenComponent<BaseUrl>(44);
        builder.CloseComponent();
        builder.AddMarkupContent(45, "\n    ");
        builder.OpenComponent<HiddenLoading>(46);
        builder.CloseComponent();

        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        IsNotMobile = StringExtension.IsNotMobile(NavigationManager.BaseUri);
        if (IsNotMobile)
        {
            mainColmumn = "col-lg-8 p-0";
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Repeats the mobile check instead of reading IsNotMobile, and runs it only on the first
        // render.
        if (firstRender && !StringExtension.IsNotMobile(NavigationManager.BaseUri))
        {
            // One name, YGO_LANGUAGE, serves as the local storage key, the environment variable
            // and the query parameter.
            var currentLanguage = await _localStorage.GetItem<string>("YGO_LANGUAGE");
            Environment.SetEnvironmentVariable("YGO_LANGUAGE", currentLanguage);

            string languageUri = NavigationManager.GetUriWithQueryParameter("YGO_LANGUAGE", currentLanguage);
            if (!NavigationManager.Uri.Equals(languageUri, StringComparison.OrdinalIgnoreCase)) {
                // forceLoad false keeps this a client-side navigation; the JS function
                // refeshCurrentPage is invoked right after it.
                NavigationManager.NavigateTo(languageUri, false);
                await JSRuntime.InvokeVoidAsync("refeshCurrentPage");
            }
            
        }
    }
}
