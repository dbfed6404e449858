using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Radzen;

namespace ShareComponent.Shared
{
    public class ToolTopBar : ComponentBase
    {
        public bool IsShow = false;
        public bool IsShow2 = false;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "topbar topbar-dark bg-dark");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "container");
            __builder.OpenElement(4, "div");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "topbar-text dropdown disable-autohide");
            __builder.OpenElement(7, "a");
            __builder.AddAttribute(8, "class", "topbar-link dropdown-toggle " + (IsShow ? "show" : string.Empty));
            __builder.AddAttribute(9, "style", "cursor: pointer;");
            __builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowToggle));
            __builder.AddMarkupContent(11, "<i class=\"ci-navigation mt-n1\"></i> Liên hệ mình\n                ");
            __builder.CloseElement();
            if (IsShow)
            {
                __builder.OpenElement(12, "ul");
                __builder.AddAttribute(13, "class", "dropdown-menu my-1 " + (IsShow ? "show" : string.Empty));
                __builder.AddMarkupContent(14, "<li><a class=\"dropdown-item pb-1\" href=\"mailto:contact@mail.example\"><i class=\"ci-mail\"></i> contact@mail.example</a></li>");
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(15, "\n        ");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "class", "topbar-text dropdown d-md-none ms-auto");
            __builder.OpenElement(18, "a");
            __builder.AddAttribute(19, "class", "topbar-link dropdown-toggle " + (IsShow2 ? "show" : string.Empty));
            __builder.AddAttribute(20, "style", "cursor: pointer;");
            __builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowToggle2));
            __builder.AddMarkupContent(22, "<i class=\"ci-discord mt-n1\"></i>Discord <i class=\"ci-facebook mt-n1\"></i>Facebook\n            ");
            __builder.CloseElement();
            if (IsShow2)
            {
                __builder.OpenElement(23, "ul");
                __builder.AddAttribute(24, "class", "dropdown-menu dropdown-menu-end " + (IsShow2 ? "show" : string.Empty));
                __builder.AddMarkupContent(25, "<li><a class=\"dropdown-item\" target=\"_blank\" href=\"https://discord.gg/communityinvite\"><i class=\"ci-discord mt-n1\"></i> Tham gia Discord</a></li>\n                    ");
                __builder.AddMarkupContent(26, "<li><a class=\"dropdown-item\" target=\"_blank\" href=\"https://www.facebook.com/groups/000000000000000\"><i class=\"ci-facebook mt-n1\"></i> Tham gia Facebook</a></li>");
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(27, "\n        ");
            __builder.AddMarkupContent(28, "<div class=\"d-none d-md-block ms-3 text-nowrap\"><a class=\"topbar-link ms-3 ps-3 border-start border-light d-none d-md-inline-block\" target=\"_blank\" href=\"https://discord.gg/communityinvite\"><i class=\"ci-discord mt-n1\"></i> \n                Tham gia Discord\n            </a>\n            <a class=\"topbar-link ms-3 ps-3 border-start border-light d-none d-md-inline-block\" target=\"_blank\" href=\"https://www.facebook.com/groups/000000000000000\"><i class=\"ci-facebook mt-n1\"></i>\n                Tham gia Facebook\n            </a></div>");
            __builder.CloseElement();
            __builder.CloseElement();
        }

        public void ShowToggle()
        {
            if (IsShow)
            {
                IsShow = false;
                return;
            }
            IsShow = true;
        }

        public void ShowToggle2()
        {
            if (IsShow2)
            {
                IsShow2 = false;
                return;
            }
            IsShow2 = true;
        }
    }
}
