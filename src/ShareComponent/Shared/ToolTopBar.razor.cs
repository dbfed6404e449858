/*
 * Draws a dark top bar with a contact dropdown and community links to Discord and Facebook. Each
 * dropdown's open state is a boolean field that a click handler flips, and each menu list is
 * rendered only while its field is true, so the open state lives in the component rather than in
 * the page. From medium width up the community links appear inline, while on small screens they
 * sit behind the second toggle.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Radzen;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Takes no parameters and no injected services; all of its state is the two flags.
    /// </summary>
    public class ToolTopBar : ComponentBase
    {
        /// <summary>
        /// Open state of the contact dropdown. It starts false, so the menu is hidden on first
        /// render.
        /// </summary>
        public bool IsShowContact = false;
        /// <summary>
        /// Open state of the small-screen community dropdown. It is independent of the contact one,
        /// so opening one leaves the other as it is.
        /// </summary>
        public bool IsShowCommunity = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "topbar topbar-dark bg-dark");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container");
            builder.OpenElement(4, "div");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "topbar-text dropdown disable-autohide");
            builder.OpenElement(7, "a");
            // Adds "show" to the toggle link while the dropdown is open, so the link's styling
            // follows the flag.
            builder.AddAttribute(8, "class", "topbar-link dropdown-toggle " + (IsShowContact ? "show" : string.Empty));
            builder.AddAttribute(9, "style", "cursor: pointer;");
            // Creating the callback with this component as receiver makes Blazor re-render the
            // component after the handler runs, which is what brings the flipped flag onto the
            // page.
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowToggleContact));
            builder.AddMarkupContent(11, "<i class=\"ci-navigation mt-n1\"></i> Liên hệ mình\n                ");
            builder.CloseElement();
            // The list exists only while the dropdown is open, so the "show" test inside it is
            // true whenever it renders.
            if (IsShowContact)
            {
                builder.OpenElement(12, "ul");
                builder.AddAttribute(13, "class", "dropdown-menu my-1 " + (IsShowContact ? "show" : string.Empty));
                builder.AddMarkupContent(14, "<li><a class=\"dropdown-item pb-1\" href=\"mailto:contact@mail.example\"><i class=\"ci-mail\"></i> contact@mail.example</a></li>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n        ");
            builder.OpenElement(16, "div");
            // d-md-none keeps this dropdown to small screens; the inline links further down cover
            // medium width and up.
            builder.AddAttribute(17, "class", "topbar-text dropdown d-md-none ms-auto");
            builder.OpenElement(18, "a");
            builder.AddAttribute(19, "class", "topbar-link dropdown-toggle " + (IsShowCommunity ? "show" : string.Empty));
            builder.AddAttribute(20, "style", "cursor: pointer;");
            builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowToggleCommunity));
            builder.AddMarkupContent(22, "<i class=\"ci-discord mt-n1\"></i>Discord <i class=\"ci-facebook mt-n1\"></i>Facebook\n            ");
            builder.CloseElement();
            if (IsShowCommunity)
            {
                builder.OpenElement(23, "ul");
                builder.AddAttribute(24, "class", "dropdown-menu dropdown-menu-end " + (IsShowCommunity ? "show" : string.Empty));
                builder.AddMarkupContent(25, "<li><a class=\"dropdown-item\" target=\"_blank\" href=\"https://discord.gg/communityinvite\"><i class=\"ci-discord mt-n1\"></i> Tham gia Discord</a></li>\n                    ");
                builder.AddMarkupContent(26, "<li><a class=\"dropdown-item\" target=\"_blank\" href=\"https://www.facebook.com/groups/000000000000000\"><i class=\"ci-facebook mt-n1\"></i> Tham gia Facebook</a></li>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(27, "\n        ");
            // Static markup for medium width and up, repeating the same two community links
            // without a toggle.
            builder.AddMarkupContent(28, "<div class=\"d-none d-md-block ms-3 text-nowrap\"><a class=\"topbar-link ms-3 ps-3 border-start border-light d-none d-md-inline-block\" target=\"_blank\" href=\"https://discord.gg/communityinvite\"><i class=\"ci-discord mt-n1\"></i> \n                Tham gia Discord\n            </a>\n            <a class=\"topbar-link ms-3 ps-3 border-start border-light d-none d-md-inline-block\" target=\"_blank\" href=\"https://www.facebook.com/groups/000000000000000\"><i class=\"ci-facebook mt-n1\"></i>\n                Tham gia Facebook\n            </a></div>");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Flips IsShowContact: true becomes false and returns early, and false becomes true.
        /// </summary>
        public void ShowToggleContact()
        {
            if (IsShowContact)
            {
                IsShowContact = false;
                return;
            }
            IsShowContact = true;
        }

        /// <summary>
        /// Same toggle as ShowToggleContact, applied to IsShowCommunity.
        /// </summary>
        public void ShowToggleCommunity()
        {
            if (IsShowCommunity)
            {
                IsShowCommunity = false;
                return;
            }
            IsShowCommunity = true;
        }
    }
}
