/*
 * Renders a fixed loading placeholder that is built as one HTML string. BuildMarkup writes a
 * header of three text bars. It then adds five identical sections, each an image column next to a
 * card that holds three bars and six archetype tiles. The string is built once into a static
 * field, and every render passes that same string to the render tree, so instances hold no state
 * of their own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using System.Text;

namespace ShareComponent.Shared.Skeleton
{
    public class TopCardSkeleton : ComponentBase
    {
        /// <summary>
        /// Number of image-plus-card sections that BuildMarkup appends.
        /// </summary>
        private const int SectionCount = 5;
        /// <summary>
        /// Archetype tiles per section; at col-xl-4 three fit on a row, so six give two rows on
        /// wide screens, and at col-6 they give three rows on small ones.
        /// </summary>
        private const int ArchetypeCount = 6;

        /// <summary>
        /// Built once by the static initializer, so edits to the builder methods never vary between
        /// renders or instances.
        /// </summary>
        private static readonly string Markup = BuildMarkup();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Markup content goes in as raw HTML without encoding, so the string must stay
            // well-formed and balanced.
            builder.AddMarkupContent(0, Markup);
        }

        /// <summary>
        /// Gives a newline plus that many spaces; for example, Indent(4) yields a newline and four
        /// spaces, used only as whitespace between tags.
        /// </summary>
        private static string Indent(int spaces)
        {
            return "\n" + new string(' ', spaces);
        }

        /// <summary>
        /// Width and height are spliced in as CSS values; for example, ("60%", "50px") gives a
        /// holder 60% wide around a bar 50px tall.
        /// </summary>
        private static string TextBlock(string width, string height)
        {
            return "<div class=\"skeleton-dimension-holder\" style=\"border:0; width: " + width + ";\">"
                + "<span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: " + height + "\"> &nbsp;</span></div>";
        }

        private static string BuildMarkup()
        {
            var markup = new StringBuilder();

            markup.Append("<div class=\"container mb-5 skeleton-block\"><div class=\"row mt-2 mb-5 align-items-center justify-content-center\">");
            markup.Append(TextBlock("60%", "50px"));
            markup.Append("</div>\n\n    <div class=\"row mt-3 justify-content-center\">");
            markup.Append(TextBlock("40%", "50px"));
            markup.Append("</div>\n\n    <div class=\"row mt-5 mb-2\"><div class=\"col\">");
            markup.Append(TextBlock("20%", "30px"));
            markup.Append("</div></div>\n\n    ");

            // Section 0 follows the header directly, section 1 is preceded by three newlines and
            // each later section by four.
            for (int i = 0; i < SectionCount; i++)
            {
                if (i == 1)
                {
                    markup.Append("\n\n\n    ");
                }
                else if (i > 1)
                {
                    markup.Append("\n\n\n\n    ");
                }

                AppendSection(markup);
            }

            // Closes the outer container div, the only one the header left open.
            markup.Append("</div>");
            return markup.ToString();
        }

        private static void AppendSection(StringBuilder markup)
        {
            markup.Append("<div class=\"row mt-2 mb-2\"><div class=\"col-md-2 text-center\"><div class=\"row justify-content-center\">"
                + "<div class=\"col-xl-12 col-lg-12 col-md-12 col-4 mb-3\" style=\"text-align:left;\">"
                + "<div class=\"skeleton-dimension-holder\" style=\"width:100%;height:250px;\"><div class=\"shining-img skeleton-loading image rounded\"></div></div></div></div></div>");

            markup.Append("\n\n        <div class=\"col-md-10\"><div class=\"card\"><div class=\"card-body\"><div class=\"row\"><div class=\"col\">");
            markup.Append(TextBlock("20%", "30px"));
            markup.Append(Indent(28));
            markup.Append(TextBlock("35%", "30px"));
            markup.Append(Indent(28));
            markup.Append("<div class=\"row mt-2\"><div class=\"col\">");
            markup.Append(TextBlock("30%", "30px"));
            markup.Append(Indent(36));
            markup.Append("<div class=\"row justify-content-center\">");

            for (int i = 0; i < ArchetypeCount; i++)
            {
                if (i > 0)
                {
                    markup.Append(Indent(40));
                }

                AppendArchetype(markup);
            }

            // Closes the nine divs still open: the tile row, the inner row and column, the card's
            // row, column, body and card, the col-md-10 column and the section row.
            markup.Append("</div></div></div></div></div></div></div></div></div>");
        }

        private static void AppendArchetype(StringBuilder markup)
        {
            // Each tile is a 59px square image placeholder beside a centred half-width text bar.
            markup.Append("<div class=\"col-xl-4 col-lg-4 col-md-4 col-6 p-1\"><div class=\"card-body archetype\"><div class=\"shining-img\"><div class=\"row\">"
                + "<div class=\"col-lg-3 col-4\"><div class=\"skeleton-dimension-holder\" style=\"border:0; width: 59px; height: 59px\"><div class=\"skeleton-loading image\"></div></div></div>");
            markup.Append(Indent(56));
            markup.Append("<div class=\"col-lg-9 col-8 d-flex align-items-center justify-content-center\"><span class=\"d-block skeleton-loading-2 skeleton-loading text-block col-6\">");
            markup.Append(Indent(64));
            markup.Append("&nbsp;");
            markup.Append(Indent(60));
            markup.Append("</span></div></div></div></div></div>");
        }
    }
}
