/*
 * Renders a static placeholder for a single deck view: two full-width, rounded 45px bars, then a
 * centred heading bar six columns wide and a centred text bar four columns wide. Empty paragraphs
 * on each side fill the rest of the twelve-column row (3+6+3 and 4+4+4) so the bars stay centred.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class SingleDeckSkeleton : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"skeleton-block\"><div class=\"skeleton-dimension-holder mb-2\" style=\"height:45px;\"><div class=\"skeleton-loading image rounded\"></div></div>\n    <div class=\"skeleton-dimension-holder mb-5\" style=\"height:45px;\"><div class=\"skeleton-loading image rounded\"></div></div>\n\n    <div class=\"row text-center\"><p class=\"col-3\">&nbsp;</p>\n        <h4 class=\"skeleton-loading col-6 text-block\">&nbsp;</h4>\n        <p class=\"col-3\">&nbsp;</p></div>\n\n    <div class=\"row text-center  mb-4\"><p class=\"col-4\">&nbsp;</p>\n        <p class=\"skeleton-loading col-4 text-block\">&nbsp;</p>\n        <p class=\"col-4\">&nbsp;</p></div></div>");
        }
    }
}
