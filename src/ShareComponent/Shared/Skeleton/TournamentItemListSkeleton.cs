/*
 * Renders a fixed loading layout for one tournament list entry: a 300px-high image block in a
 * col-md-3 column beside a column of text bars, then br, hr and br to separate it from whatever
 * follows. The markup is one constant string emitted as a single markup frame, so every render
 * produces identical output and several instances can be stacked one after another.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace ShareComponent.Shared.Skeleton;
public class TournamentItemListSkeleton : ComponentBase
{
    /// <summary>
    /// Text bars are d-block spans with an inline height: 30px for the title line, 20px for most
    /// detail lines and 40px for the last. Each holds a non-breaking space so the span always has a
    /// text line. The middle row splits into four col-md-3 bars, a quarter row each from the md
    /// breakpoint up and full width below it. The closing a tag comes before the br, hr, br run, so
    /// that spacing sits outside the anchor.
    /// </summary>
    private const string Markup =
        "<a class=\"skeleton-block\" style=\"text-decoration: none;color:black;\"><div class=\"row mt-3 text-center zoom\"><div class=\"col-md-3 mt-3 text-center\"><div class=\"row justify-content-center\"><div class=\"col\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:300px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div>\n" +
        "        <div class=\"col-md mt-3 text-center\"><div class=\"row justify-content-center\"><div class=\"col-sm-8 col-10\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 30px\"> &nbsp;</span></div></div></div>\n" +
        "            <div class=\"row justify-content-center\"><div class=\"col-sm-4 col-6\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div>\n" +
        "            <div class=\"row justify-content-center\"><div class=\"col-sm-3 col-5\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div>\n" +
        "            <div class=\"row text-center\"><div class=\"col-md-3\"><div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div></div>\n" +
        "                <div class=\"col-md-3\"><div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div></div>\n" +
        "                <div class=\"col-md-3\"><div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div></div>\n" +
        "                <div class=\"col-md-3\"><div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div></div></div>\n" +
        "            <div class=\"row text-center\"><div class=\"col\"><div class=\"row justify-content-center\"><div class=\"col-sm-4 col-6\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 20px\"> &nbsp;</span></div></div></div></div></div>\n" +
        "            \n" +
        "            <div class=\"row justify-content-center\"><div class=\"col-md-4\"><div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 100%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 40px\"> &nbsp;</span></div></div></div></div></div></div></div></a>\n" +
        "<br>\n" +
        "<hr>\n" +
        "<br>";

    /// <summary>
    /// Parameterless constructor used when Blazor activates the component; it sets nothing.
    /// </summary>
    public TournamentItemListSkeleton()
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The whole string goes in at sequence 0 as raw HTML. It must stay well-formed, because
        // the renderer does not split it into separate element frames.
        builder.AddMarkupContent(0, Markup);
    }
}
