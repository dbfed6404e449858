/*
 * Renders a fixed comment placeholder: a heading bar above a row holding a 50px circular avatar
 * block and an 85px-high body block. The markup is one constant string, added as a single markup
 * frame on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class DeckCommentSkeleton:ComponentBase
    {
        private const string Markup =
            "<div class=\"skeleton-block\">" +
            "<h4 class=\"skeleton-loading text-block col-5 col-md-2 col-lg-1\">&nbsp;</h4>\n\n    " +
            "<div class=\"row mb-5\">" +
            "<div class=\"col flex-grow-0\"><div class=\"skeleton-dimension-holder\" style=\"width:50px;height:50px;\"><div class=\"skeleton-loading image rounded-circle\"></div></div></div>\n\n        " +
            "<div class=\"col\"><div class=\"skeleton-dimension-holder\" style=\"height:85px;\"><div class=\"skeleton-loading image rounded\"></div></div></div>" +
            "</div></div>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Markup);
        }
    }
}
