/*
 * Renders a fixed loading layout shaped as a tournament details view: a centered banner block, a
 * title bar, a right-aligned bar, a column of bars of varied widths, two tall 400px blocks, then a
 * final group of bars after a horizontal rule. The whole layout is one constant HTML string that
 * BuildRenderTree emits as a single markup frame. There are no parameters, no state and no
 * per-render work, and every render gives the same output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace ShareComponent.Shared.Skeleton;
/// <summary>
/// Derives from ComponentBase and overrides only BuildRenderTree, so the base lifecycle runs
/// unchanged. Any re-render, including one triggered by a parent's parameter pass, reproduces the
/// same markup.
/// </summary>
public class TournamentDetailsSkeleton : ComponentBase
{
    /// <summary>
    /// Each block is a skeleton-dimension-holder sized by its inline width and height, wrapping a
    /// rounded shining-img skeleton-loading div that fills it. Widths are percentages of the
    /// surrounding Bootstrap column, so a 60% block inside col-sm-3 takes 60% of a quarter row from
    /// the sm breakpoint up. For example, the first block is 100% wide and 200px high inside
    /// col-sm-6 col-8: two-thirds of the row on extra-small screens, half of it from sm. The br and
    /// hr elements only add spacing between groups.
    /// </summary>
    private const string Markup =
        "<div class=\"container skeleton-block\"><div class=\"row pt-2 mt-5 mx-n2\"><div class=\"col\"><div class=\"row\"><div class=\"col-md text-center\"><div class=\"row justify-content-center\"><div class=\"col-sm-6 col-8\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:200px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div></div>\n" +
        "            <div class=\"row mt-2\"><div class=\"col-md text-center\"><div class=\"row justify-content-center\"><div class=\"col-sm-8 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:60px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div style=\"text-align: right;\"><div class=\"row justify-content-end\"><div class=\"col-sm-3 col-5\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div></div></div>\n" +
        "            <div class=\"row mt-2\"><div class=\"col-md\"><div class=\"row\"><div class=\"col-sm-2 col-5\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:50px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div class=\"row\"><div class=\"col-sm-3 col-4\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:60%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div class=\"row\"><div class=\"col-sm-2 col-5\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:50px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div class=\"row\"><div class=\"col-sm-3 col-4\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:80%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div class=\"row\"><div class=\"col-sm-3 col-4\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:70%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div class=\"row\"><div class=\"col-sm-3 col-4\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:80%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div><div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:80%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:70%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:50%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:60%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:75%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div><br></div>\n" +
        "\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div><br></div>\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:80%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                        <div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:20%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div>\n" +
        "                    <div><div class=\"row\"><div class=\"col-sm-6 col-10\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:70%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "\n" +
        "                        <div class=\"row\"><div class=\"col-sm-7 col-11\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "\n" +
        "                        <div class=\"row\"><div class=\"col-sm-7 col-11\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:80%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div>\n" +
        "                    <div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:400px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:100%;height:400px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <br>\n" +
        "                    <hr><br>\n" +
        "                    <div class=\"row\"><div class=\"col-sm-7 col-11\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:30%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "\n" +
        "                    <div class=\"row\"><div class=\"col-sm-7 col-11\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:20%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "\n" +
        "                    <div class=\"row\"><div class=\"col-sm-7 col-11\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:40%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div>\n" +
        "                    <div><br></div>\n" +
        "\n" +
        "                    <div class=\"row\"><div class=\"col-sm-7 col-11\"><div class=\"skeleton-dimension-holder px-1 py-2\" style=\"width:80%;height:40px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div></div>\n" +
        "            <div class=\"row\"><div class=\"col\"></div></div></div></div></div>";

    /// <summary>
    /// Explicit public parameterless constructor. Blazor's default activator creates components
    /// through such a constructor, and this one does no setup of its own.
    /// </summary>
    public TournamentDetailsSkeleton()
    {
    }

    /// <summary>
    /// Writing the render tree directly, with no Razor template, means the renderer receives the
    /// prebuilt markup with no per-element frames to build or diff.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A single markup frame at sequence 0 holds the entire string, inserted into the DOM as
        // raw HTML. Because the content is constant, diffing a later render finds identical markup
        // and leaves the DOM alone. Edits to Markup must close every tag they open, in order; an
        // unbalanced tag would change how the browser nests the content around this component.
        // Newlines and indentation inside the string only produce whitespace text between
        // elements.
        builder.AddMarkupContent(0, Markup);
    }
}
