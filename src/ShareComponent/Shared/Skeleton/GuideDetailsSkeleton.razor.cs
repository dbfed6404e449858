/*
 * Renders a fixed loading placeholder for a guide details view: a container with a row holding an
 * image-sized block and several text-line blocks, a nested GuideItemsSkeleton inside that row, and
 * an ExampleDeckSkeleton after the container. With no parameters or state, every render yields the
 * same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace ShareComponent.Shared.Skeleton
{
    public class GuideDetailsSkeleton : ComponentBase
    {
        /// <summary>
        /// Sequence numbers 0 to 10 must stay unique and in source order because the renderer diffs
        /// frames by them.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "container");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "skeleton-block");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "row mt-3");
            // The 150px height reserves the image area so layout doesn't jump when real content
            // replaces it.
            __builder.AddMarkupContent(6, "<div class=\"col-md-4\"><div class=\"skeleton-dimension-holder\" style=\"height:150px;\"><div class=\"skeleton-loading image rounded\"></div></div></div>\n            ");
            // Each &nbsp; gives an otherwise empty block one line of height, so the grey bar is
            // visible.
            __builder.AddMarkupContent(7, "<div class=\"col-md-8\"><h1 class=\"skeleton-loading col-7 text-block mb-3\">&nbsp;</h1>\n                <p class=\"skeleton-loading col-4 text-block mb-5\">&nbsp;</p>\n                <p class=\"skeleton-loading col-7 text-block mb-3\">&nbsp;</p>\n                <div class=\"skeleton-padding\" style=\"height: 30px\"></div>\n                <p class=\"skeleton-loading col-3 col-md-2 text-block mb-5\">&nbsp;</p></div>\n\n            ");
            __builder.OpenComponent<ShareComponent.Shared.Skeleton.GuideItemsSkeleton>(8);
            __builder.CloseComponent();
            // Closes the row, then skeleton-block, then the container, in reverse order of
            // opening.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(9, "\n\n");
            // Placed after the container closes, so it renders as the container's sibling, not
            // inside it.
            __builder.OpenComponent<ShareComponent.Shared.Skeleton.ExampleDeckSkeleton>(10);
            __builder.CloseComponent();
        }
    }
}
