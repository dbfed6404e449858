/*
 * Renders one static placeholder for a topic view: a skeleton-block div with a heading bar and a
 * single card placeholder shaped like the cards in GuideListSkeleton, with a 190px image area and
 * two text bars. It has no parameters, so every render writes the same single markup frame.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class GuideTopicViewSkeleton : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"skeleton-block\"><h1 class=\"skeleton-loading col-2 mb-3 mt-4 text-block\">&nbsp;</h1>\n    <div class=\"row\"><div class=\"col\"><div class=\"blog pb-2 mb-2\"><div class=\"card skeleton-block text-truncate\"><div class=\"thumbnail shining-img zoom\"><div class=\"skeleton-dimension-holder\" style=\"border:0; height: 190px\"><div class=\"skeleton-loading image\"></div></div>\n                        <div class=\"caption\" style=\"text-align:left;\"><h2 class=\"skeleton-loading col-7 text-block m-3\">&nbsp;</h2>\n                            <p class=\"skeleton-loading col-4 text-block mx-3 my-2\">&nbsp;</p></div></div></div></div></div></div></div>");
        }
    }
}
