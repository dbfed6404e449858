/*
 * Renders a sidebar of four shop links: shop home, deck builder, sample decks and order tracking.
 * Each link has both an href and an onclick handler. A click calls Navigate, which flips
 * IsDownloading. Because each handler is created with the component as its receiver, the component
 * re-renders after the click, and BuildRenderTree then adds or drops the Preloader after the
 * aside.
 */
using System;
using System.Linq;
using InterfaceService;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public class ShopNav : ComponentBase
    {
        public bool IsLoading = false;
        public bool IsDownloading = false;
        [Inject] NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Route strings passed to Navigate; they match the literal hrefs written beside each link,
        /// so a change here must be made in both places.
        /// </summary>
        public string Shop = "/shop";
        public string DeckBuilder = "/shop/deckbuilder";
        public string Archetype = "/shop/archetype";
        public string TrackOrder = "/shop/trackorder";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "aside");
            builder.AddAttribute(1, "class", "col-lg-2");
            // This menu button shows only below the lg breakpoint, and its collapse toggle targets
            // the element with id account-menu opened further down.
            builder.AddMarkupContent(2, "<div class=\"d-block d-lg-none p-4\"><a class=\"btn btn-outline-accent d-block\" href=\"#account-menu\" data-bs-toggle=\"collapse\"><i class=\"ci-menu me-2\"></i>Menu</a></div>\n    \n    ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "h-100 border-end mb-2");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-lg-block collapse manage-page-scroll-hidden");
            // This id is the target of the small-screen toggle above; on lg screens and wider,
            // d-lg-block keeps the list visible without the toggle.
            builder.AddAttribute(7, "id", "account-menu");

            builder.OpenElement(8, "ul");
            builder.AddAttribute(9, "class", "list-unstyled mb-0");
            builder.OpenElement(10, "li");
            builder.AddAttribute(11, "class", "border-bottom mb-0");
            builder.OpenElement(12, "a");
            builder.AddAttribute(13, "class", "nav-link-style d-flex align-items-center px-4 py-3");
            builder.AddAttribute(14, "style", "margin-top:7px;");
            // The lambda captures the field's value at click time, and the Blazor event callback
            // re-renders this component once Navigate returns.
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate(Shop)));
            builder.AddAttribute(16, "href", "/shop");
            builder.AddMarkupContent(17, "<i class=\"ci-home opacity-60 me-2\"></i>Shop");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(18, "\n            ");
            // Static header between the home link and the main list; its sequence numbers stay
            // fixed, so diffing keeps matching the elements after it.
            builder.AddMarkupContent(19, "<div class=\"bg-secondary p-4\"><h3 class=\"fs-sm mb-0 text-muted\">Menu Chính</h3></div>\n            ");

            builder.OpenElement(20, "ul");
            builder.AddAttribute(21, "class", "list-unstyled mb-0");
            builder.OpenElement(22, "li");
            builder.AddAttribute(23, "class", "border-bottom mb-0");
            builder.OpenElement(24, "a");
            builder.AddAttribute(25, "class", "nav-link-style d-flex align-items-center px-4 py-3");
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate(DeckBuilder)));
            builder.AddAttribute(27, "href", "/shop/deckbuilder");
            builder.AddMarkupContent(28, "<i class=\"ci-tag opacity-60 me-2\"></i>Tạo bộ bài để in");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\n                ");
            builder.OpenElement(30, "li");
            builder.AddAttribute(31, "class", "border-bottom mb-0");
            builder.OpenElement(32, "a");
            builder.AddAttribute(33, "class", "nav-link-style d-flex align-items-center px-4 py-3");
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate(Archetype)));
            builder.AddAttribute(35, "href", "/shop/archetype");
            builder.AddMarkupContent(36, "<i class=\"ci-view-list opacity-60 me-2\"></i>Xem bộ bài mẫu");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(37, "\n                ");
            builder.OpenElement(38, "li");
            builder.AddAttribute(39, "class", "border-bottom mb-0");
            builder.OpenElement(40, "a");
            builder.AddAttribute(41, "class", "nav-link-style d-flex align-items-center px-4 py-3");
            builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate(TrackOrder)));
            builder.AddAttribute(43, "href", "/shop/trackorder");
            builder.AddMarkupContent(44, "<i class=\"ci-package opacity-60 me-2\"></i>Theo dõi đơn hàng");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These three closes end, in order, the account-menu div, the bordered div and the
            // aside.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The preloader sits outside the aside, so it renders after the sidebar rather than
            // inside the collapsible menu.
            if (IsDownloading)
            {
                builder.OpenComponent<ShareLoading.Preloader>(45);
                builder.CloseComponent();
            }
        }

        public void Navigate(string url)
        {
            // A click while the preloader is showing only clears the flag and does not check the
            // URL.
            if (IsDownloading)
            {
                IsDownloading = false;
            }
            else
            {
                // This is a substring test, so "/shop" matches every page under /shop. For
                // example, with the current URI ending in /shop/deckbuilder, a click on the shop
                // link leaves the flag false, while a click on /shop/archetype sets it true.
                if (!(NavigationManager.Uri.Contains(url)))
                {
                    IsDownloading = true;
                }
            }
        }

    }
}
