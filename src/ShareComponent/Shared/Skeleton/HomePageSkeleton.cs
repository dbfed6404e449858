/*
 * Renders a fixed placeholder for a home page: a centred banner bar followed by a centred row of
 * five rounded 144px image tiles. It takes no parameters and writes two static markup frames,
 * sequences 0 and 1, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class HomePageSkeleton : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The banner is a 60px-high bar inside a holder limited to 40% of the width, centred
            // horizontally and vertically by the d-flex and alignment classes.
            __builder.AddMarkupContent(0, "<div class=\"row mt-3 mr-0 ml-0 mb-2\"><div class=\"col text-center\"><div class=\"skeleton-block d-flex align-items-center justify-content-center\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 40%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 60px\"> &nbsp;</span></div></div></div></div>\n\n");
            // Tiles take col-6 on the narrowest screens and col-sm-4 from the small breakpoint up,
            // so the five tiles wrap as 2-2-1 or 3-2, and justify-content-center centres the short
            // last row.
            __builder.AddMarkupContent(1, "<div class=\"row justify-content-center mr-0 ml-0\"><div class=\"col-sm-4 col-6 mb-4\"><div class=\"skeleton-block\"><div class=\"skeleton-dimension-holder shining-img zoom\" style=\"border:0; height: 144px;border-radius: 10px;\"><div class=\"skeleton-loading image\"></div></div></div></div>\n    <div class=\"col-sm-4 col-6 mb-4\"><div class=\"skeleton-block\"><div class=\"skeleton-dimension-holder shining-img zoom\" style=\"border:0; height: 144px;border-radius: 10px;\"><div class=\"skeleton-loading image\"></div></div></div></div>\n    <div class=\"col-sm-4 col-6 mb-4\"><div class=\"skeleton-block\"><div class=\"skeleton-dimension-holder shining-img zoom\" style=\"border:0; height: 144px;border-radius: 10px;\"><div class=\"skeleton-loading image\"></div></div></div></div>\n    <div class=\"col-sm-4 col-6 mb-4\"><div class=\"skeleton-block\"><div class=\"skeleton-dimension-holder shining-img zoom\" style=\"border:0; height: 144px;border-radius: 10px;\"><div class=\"skeleton-loading image\"></div></div></div></div>\n    <div class=\"col-sm-4 col-6 mb-4\"><div class=\"skeleton-block\"><div class=\"skeleton-dimension-holder shining-img zoom\" style=\"border:0; height: 144px;border-radius: 10px;\"><div class=\"skeleton-loading image\"></div></div></div></div></div>");
        }
    }
}
