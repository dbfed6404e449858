/*
 * Builds the site's top navigation bar. It holds two logo links to the root, one for wider screens
 * and one for small screens. A toolbar follows with a back link and the LoginDisplay component.
 * Both logo images come from StringExtension.GetLogo applied to the base URI, so the logo follows
 * the host the app runs under.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class Header:ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        IJSRuntime JSRuntime { get; set; }

        [Inject] private InterfaceService.Services.ICardService _cardService { get; set; } = default!;

        [Inject] private InterfaceService.Services.IGameplayService _gameplayService { get; set; } = default!;

        [Inject] private InterfaceService.Services.ICardSuggestionService _cardSuggestion { get; set; } = default!;

        [Inject] private InterfaceService.Services.IImageService _imageService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var logo = StringExtension.GetLogo(NavigationManager.BaseUri);

            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "class", "shadow-sm");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "navbar-sticky bg-light");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "navbar navbar-expand-lg navbar-light");
            builder.AddAttribute(6, "id", "top-nav");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "container");

            builder.OpenElement(9, "a");
            // With these Bootstrap display classes, this link shows from the small breakpoint up
            // and the d-sm-none link below shows only under it, so only one logo is visible at a
            // time.
            builder.AddAttribute(10, "class", "navbar-brand d-none d-sm-block me-3 flex-shrink-0");
            builder.AddAttribute(11, "href", "/");
            builder.OpenElement(12, "img");
            builder.AddAttribute(13, "src", logo);
            builder.AddAttribute(14, "width", "142");
            builder.AddAttribute(15, "alt", "Duel Portal");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(16, "\n                ");
            builder.OpenElement(17, "a");
            builder.AddAttribute(18, "class", "d-sm-none");
            builder.AddAttribute(19, "href", "/");
            builder.OpenElement(20, "img");
            builder.AddAttribute(21, "src", StringExtension.GetLogo(NavigationManager.BaseUri));
            builder.AddAttribute(22, "style", "height: 13px; width: 155px;");
            builder.AddAttribute(23, "alt", "Duel Portal");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(24, "\n                \n                ");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "navbar-toolbar d-flex flex-shrink-0 align-items-center");
            // This is raw HTML inserted as markup, so its onclick is a plain DOM attribute that
            // calls a page-level goBack function rather than a Blazor handler; d-lg-none hides the
            // back link on large screens.
            builder.AddMarkupContent(27, "<div class=\"d-lg-none\" style=\"display: inline-flex;\"><a class=\"navbar-tool\" onclick=\"goBack();\"><span class=\"navbar-tool-tooltip\">Back</span>\n                            <div class=\"navbar-tool-icon-box\"><i class=\"navbar-tool-icon ci-arrow-left\"></i></div></a></div>\n\n                    ");
            builder.OpenComponent<LoginDisplay>(28);
            builder.CloseComponent();
            builder.CloseElement();

            // These close the toolbar's enclosing container, navbar, sticky wrapper and header
            // elements, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
