/*
 * Renders a shop banner block whose content depends on three flags that OnInitializedAsync
 * computes from the current URI. A heading appears only for URIs that are neither iPhone nor
 * MetaDuelist. The banner opens in a new tab for non-mobile, non-MetaDuelist URIs and in the same
 * tab for other non-iPhone ones. The column stays empty for MetaDuelist URIs or for URIs that are
 * both mobile and iPhone.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class ShopHomePageComponent : ComponentBase
    {
        [Parameter] public Action Navigate { get; set; } = default!;
        /// <summary>
        /// Calls the parent-supplied Navigate action; the null-conditional makes this do nothing
        /// when no action was passed.
        /// </summary>
        private void InvokeParentMethod()
        {
            Navigate?.Invoke();
        }
        [Inject] NavigationManager NavigationManager { get; set; }
        public bool IsNotMobile = false;
        public bool IsNotIphone = false;
        public bool IsNotMetaDuelist = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<br>");
            if (IsNotIphone && IsNotMetaDuelist)
            {
                builder.AddMarkupContent(1, "<div class=\"row mt-3 mr-0 ml-0\"><div class=\"col text-center\"><h3>Cửa hàng Thẻ Bài Mẫu</h3></div></div>");
            }
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-center mb-3 mr-0 ml-0");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-md-6 text-center");
            // The non-mobile check comes first, so a non-mobile, non-MetaDuelist URI gets the
            // new-tab link even when IsNotIphone is false.
            if (IsNotMobile && IsNotMetaDuelist)
            {
                builder.AddMarkupContent(6, "<a href=\"https://shopee.vn/example-shop\" target=\"_blank\"><div class=\"zoom  shining-img\" style=\"background-image: url('https://cdn.example/storage/Shop/test-shop-home-page.jpg')\"><img src=\"https://cdn.example/storage/Shop/test-shop-home-page.jpg\" style=\"width: 100%;visibility: hidden;\"></div></a>");
            }
            else if (IsNotIphone && IsNotMetaDuelist)
            {
                builder.AddMarkupContent(7, "<a href=\"https://shopee.vn/example-shop\"><div class=\"zoom  shining-img\" style=\"background-image: url('https://cdn.example/storage/Shop/test-shop-home-page.jpg')\"><img src=\"https://cdn.example/storage/Shop/test-shop-home-page.jpg\" style=\"width: 100%;visibility: hidden;\"></div></a>");
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// All three flags are set without awaiting anything, so the first render already uses
        /// them.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsNotMobile = NavigationManager.Uri.IsNotMobile();
            IsNotIphone = NavigationManager.Uri.IsNotIphone();
            IsNotMetaDuelist = !NavigationManager.Uri.IsMetaDuelist();
            StateHasChanged();
        }
    }
}
