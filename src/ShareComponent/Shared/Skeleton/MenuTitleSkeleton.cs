/*
 * Renders a static placeholder for a menu title: one left-aligned bar, 40px high, in a holder 30%
 * of the row's width, written as a single markup frame with no parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class MenuTitleSkeleton : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"row pt-2 pb-3 mx-n2\"><div class=\"col p-0\"><div class=\"skeleton-block d-flex\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 30%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 40px\"> &nbsp;</span></div></div></div></div>");
        }
    }
}
