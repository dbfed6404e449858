/*
 * Renders a static loading grid of deck cards: a title bar, then 16 identical card shapes, each an
 * image square beside a text bar. The whole grid is assembled once into a single markup string.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace ShareComponent.Shared.Skeleton;
public class TopDeckSkeleton : ComponentBase
{
    /// <summary>
    /// At the col-xl-3 width each row holds 12/3 = 4 cards, so 16 cards fill four rows.
    /// </summary>
    private const int CardCount = 16;

    private const string Header =
        "<div class=\"skeleton-block\"><div class=\"row\"><div class=\"col text-center\" itemscope><div class=\"skeleton-block d-flex align-items-center justify-content-center\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 50%;\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: 30px\"> &nbsp;</span></div></div></div></div>\n" +
        "    <div class=\"row mt-2\"><div class=\"col\" itemscope><div class=\"row mt-1 mb-3\"><div class=\"col\"><article class=\"skeleton-block\"><div class=\"row\">";

    private const string Card =
        "<div class=\"col-xl-3 col-lg-4 col-sm-6 col-12 px-2 mt-2\"><div class=\"card-body archetype\"><div class=\"shining-img\"><div class=\"row\"><div class=\"col-lg-3 col-4\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 59px; height: 59px\"><div class=\"skeleton-loading image\"></div></div></div>\n" +
        "                                            <div class=\"col-lg-9 col-8 d-flex align-items-center justify-content-center\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block col-6\"> &nbsp;</span></div></div></div></div></div>";

    private const string CardSeparator = "\n                            ";

    private const string Footer = "</div></article></div></div></div></div></div>";

    /// <summary>
    /// Built once per type. Header opens the containers, the 16 cards are joined by 15 separators
    /// with none after the last, and Footer closes what Header opened.
    /// </summary>
    private static readonly string Markup = Header + string.Join(CardSeparator, Enumerable.Repeat(Card, CardCount)) + Footer;

    public TopDeckSkeleton()
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The string goes in as one raw markup block, so it must stay well-formed.
        builder.AddMarkupContent(0, Markup);
    }
}
