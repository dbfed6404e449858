/*
 * Renders a fixed loading placeholder for a tile page: one static HTML string, built once during
 * type initialization from a wide title bar, a row of two tiles, a narrower title bar and a row of
 * fourteen tiles, is emitted as a single markup frame. No parameters or instance state affect it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;

namespace ShareComponent.Shared.Skeleton
{
    public class BoxPageSkeleton : ComponentBase
    {
        private const string BoxTile =
            "<div class=\"col-sm-4 col-6 px-2\"><article class=\"blog pb-4 mb-5\"><div class=\"card skeleton-block text-truncate\">" +
            "<div class=\"thumbnail shining-img zoom\"><div class=\"skeleton-dimension-holder\" style=\"border:0; height: 190px\">" +
            "<div class=\"skeleton-loading image\"></div></div>\n                        " +
            "<div class=\"caption  d-flex align-items-center justify-content-center\">" +
            "<h2 class=\"skeleton-loading col-7 text-block m-3\">&nbsp;</h2></div></div></div></article></div>";

        /// <summary>
        /// BoxTile is a const, so it is already set when this initializer calls TileRow; the two
        /// title bars differ only in row padding, bar width (70% then 50%) and spacing classes.
        /// </summary>
        private static readonly string Markup =
            "<div class=\"container mb-5 pb-3\">" +
            TitleRow("row pt-5 pb-4 mx-n2", 70, "mb-3 mt-2") +
            "\n    " + TileRow(2) +
            "\n\n    " + TitleRow("row pb-4 mx-n2", 50, "mb-3") +
            "\n    " + TileRow(14) +
            "</div>";

        private static string TitleRow(string rowClass, int width, string spacing)
        {
            return "<div class=\"" + rowClass + "\"><div class=\"col p-0\">" +
                "<div class=\"skeleton-block d-flex align-items-center justify-content-center\">" +
                "<div class=\"skeleton-dimension-holder\" style=\"border:0; width: " + width + "%;\">" +
                "<span class=\"d-block skeleton-loading-2 skeleton-loading text-block " + spacing + " col-12\" style=\" height: 40px\"> &nbsp;</span>" +
                "</div></div></div></div>";
        }

        private static string TileRow(int count)
        {
            // For count 14, Enumerable.Repeat gives fourteen copies of BoxTile joined by a newline
            // and indent; a count of 0 would leave an empty row div.
            return "<div class=\"row mt-2 mb-2 justify-content-center\">" +
                string.Join("\n        ", Enumerable.Repeat(BoxTile, count)) +
                "</div>";
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The whole page is one markup frame at sequence 0, so every render emits the same
            // cached string.
            __builder.AddMarkupContent(0, Markup);
        }
    }
}
