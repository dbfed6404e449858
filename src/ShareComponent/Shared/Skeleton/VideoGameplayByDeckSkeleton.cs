/*
 * Renders a fixed loading layout: a heading bar above one 200px-high thumbnail card, emitted as a
 * single constant markup block.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace ShareComponent.Shared.Skeleton;
public class VideoGameplayByDeckSkeleton : ComponentBase
{
    private const string Markup =
        "<div class=\"skeleton-block\"><h1 class=\"skeleton-loading col-2 mb-3 mt-4 text-block\">&nbsp;</h1>\n" +
        "    <div class=\"row\"><div class=\"col\"><div class=\"blog pb-2 mb-2\"><div class=\"card skeleton-block text-truncate\"><div class=\"thumbnail shining-img zoom\"><div class=\"skeleton-dimension-holder\" style=\"border:0; height: 200px\"><div class=\"skeleton-loading image\"></div></div></div></div></div></div></div></div>";

    public VideoGameplayByDeckSkeleton()
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Every render emits the same raw-markup frame, so diffing leaves the DOM unchanged.
        builder.AddMarkupContent(0, Markup);
    }
}
