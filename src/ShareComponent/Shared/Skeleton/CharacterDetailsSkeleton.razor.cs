/*
 * Renders a fixed loading placeholder for a character details page. The layout has two centred
 * image blocks, then a left column with a heading, three paragraph groups and two stat columns,
 * and a right column with two headed gallery rows of ten image cards each. BuildMarkup assembles
 * the whole HTML string once into a static field when the type is first used. Every render then
 * pushes that same string as a single markup frame. Small helpers build the repeated pieces, and
 * Indent adds newline-plus-spaces runs between elements.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text;

namespace ShareComponent.Shared.Skeleton
{
    public class CharacterDetailsSkeleton:ComponentBase
    {
        /// <summary>
        /// AppendGallery opens the bordered gallery row with this string and later closes it with
        /// one "&lt;/div&gt;" after the cards.
        /// </summary>
        private const string GalleryRowStart = "<div class=\"row mt-2\" style=\"border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;\">";

        /// <summary>
        /// Each card is a closed, self-contained fragment: three nested divs around a 220px-high
        /// shimmering image block.
        /// </summary>
        private const string GalleryCard =
            "<div class=\"col-sm-2 col-md-3 col-4 mt-3\" style=\"padding: 2px;\">" +
            "<div class=\"d-flex flex-wrap mb-3\">" +
            "<div class=\"skeleton-dimension-holder\" style=\"width:100%;height:220px;\">" +
            "<div class=\"shining-img skeleton-loading image rounded\"></div>" +
            "</div></div></div>";

        private const int GalleryCardCount = 10;

        /// <summary>
        /// Each inner array is one paragraph of three bars. The last bar in each carries a larger
        /// bottom margin (mb-3 or mb-4) than the two before it.
        /// </summary>
        private static readonly string[][] ParagraphGroups =
        {
            new[] { "col-9 col-md-9 text-block mb-2", "col-7 col-md-7 text-block mb-2", "col-11 col-md-11 text-block mb-3" },
            new[] { "col-8 col-md-8 text-block mb-2", "col-10 col-md-10 text-block mb-2", "col-7 col-md-7 text-block mb-3" },
            new[] { "col-9 col-md-9 text-block mb-2", "col-11 col-md-6 text-block mb-2", "col-5 col-md-7 text-block mb-4" }
        };

        /// <summary>
        /// Both stat columns reuse these six bars. AppendStatColumn then adds a seventh line whose
        /// classes differ per column.
        /// </summary>
        private static readonly string[] StatLines =
        {
            "col-5 text-block", "col-7 text-block", "col-6 text-block", "col-3 text-block", "col-7 text-block", "col-5 text-block"
        };

        /// <summary>
        /// The static initializer computes this once per type, so the string is built once however
        /// many instances render.
        /// </summary>
        private static readonly string Markup = BuildMarkup();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence 0 is enough because this component's tree holds only this one frame.
            builder.AddMarkupContent(0, Markup);
        }

        private static string BuildMarkup()
        {
            var markup = new StringBuilder();

            markup.Append("<div class=\"container mb-5 skeleton-block\"><article itemscope>");
            markup.Append("<div class=\"row mt-5 align-items-center justify-content-center\"><div class=\"col-6 col-sm-3 text-center\">")
                  .Append(Holder(60))
                  .Append("</div></div>");
            markup.Append(Indent(8))
                  .Append("<div class=\"row mt-3 align-items-center justify-content-center\"><div class=\"col-4 col-sm-2 text-center\">")
                  .Append(Holder(120))
                  .Append("</div></div>");

            markup.Append(Indent(8))
                  .Append("<div class=\"row mt-5\"><div class=\"col-md-6\"><div class=\"row\"><div class=\"col\"><div class=\"row\"><div class=\"col\">")
                  .Append(Placeholder("h3", "col-5 text-block mb-3"))
                  .Append("</div></div>");
            markup.Append(Indent(24)).Append("<div class=\"row mt-2\"><div class=\"col-12\">");
            // Example: group 0 emits three p bars separated by Indent(32). Before group 1 an extra
            // '\n' plus Indent(32) adds a blank line, giving nine bars in total.
            for (int group = 0; group < ParagraphGroups.Length; group++)
            {
                if (group > 0)
                {
                    markup.Append('\n').Append(Indent(32));
                }
                for (int line = 0; line < ParagraphGroups[group].Length; line++)
                {
                    if (line > 0)
                    {
                        markup.Append(Indent(32));
                    }
                    markup.Append(Placeholder("p", ParagraphGroups[group][line]));
                }
            }
            // This closes the paragraph column and row, plus the column and row opened before the
            // h3. The outer mt-5 row and its first col-md-6 stay open for the stats section.
            markup.Append("</div></div></div></div>");

            markup.Append(Indent(16))
                  .Append("<div class=\"row mt-5\"><div class=\"col\"><div class=\"row\"><div class=\"col\">")
                  .Append(Placeholder("h4", "col-5 text-block"))
                  .Append("</div></div>");
            markup.Append(Indent(24)).Append("<div class=\"row\">");
            // The two calls differ only in the header width and in the seventh line's classes. The
            // second column's last bar drops mb-4.
            AppendStatColumn(markup, "col-4 text-block mb-4", "col-3 text-block mb-4");
            markup.Append(Indent(28));
            AppendStatColumn(markup, "col-2 text-block mb-4", "col-3 text-block");
            markup.Append("</div></div></div>");
            // The last extra "</div>" closes the left col-md-6, so the next column sits beside it
            // in the same mt-5 row.
            markup.Append(Indent(16)).Append("<div class=\"row mt-4\"><div class=\"col\"></div></div></div>");

            markup.Append(Indent(12))
                  .Append("<div class=\"col-md-6\"><div class=\"row\"><div class=\"col\">")
                  .Append(Placeholder("h2", "col-4 text-block mb-4"))
                  .Append("</div></div>");
            AppendGallery(markup);
            markup.Append(Indent(16))
                  .Append("<div class=\"row mt-4\"><div class=\"col\">")
                  .Append(Placeholder("h2", "col-4 text-block mb-4"))
                  .Append("</div></div>");
            AppendGallery(markup);

            // This closes the right col-md-6, the outer row, the article and the container. It
            // relies on every helper balancing its own tags.
            markup.Append("</div></div></article></div>");
            return markup.ToString();
        }

        private static void AppendStatColumn(StringBuilder markup, string headerClasses, string lastLineClasses)
        {
            markup.Append("<div class=\"col-md-6\"><div class=\"row\"><div class=\"col\">")
                  .Append(Placeholder("h6", headerClasses))
                  .Append("</div></div>");
            markup.Append(Indent(32)).Append("<div class=\"row\"><div class=\"col\">");
            foreach (var lineClasses in StatLines)
            {
                // Indent(40) follows each of the six lines, so the seventh line also starts on its
                // own indented line.
                markup.Append(StatLine(lineClasses)).Append(Indent(40));
            }
            markup.Append(StatLine(lastLineClasses));
            markup.Append("</div></div></div>");
        }

        private static void AppendGallery(StringBuilder markup)
        {
            markup.Append(Indent(16)).Append(GalleryRowStart);
            for (int i = 0; i < GalleryCardCount; i++)
            {
                if (i > 0)
                {
                    markup.Append(Indent(20));
                }
                markup.Append(GalleryCard);
            }
            markup.Append("</div>");
        }

        private static string StatLine(string classes)
        {
            return "<div class=\"row\"><div class=\"col\">" + Placeholder("h6", classes) + "</div></div>";
        }

        private static string Holder(int height)
        {
            // The height goes into the inline style as pixels; for example, Holder(60) gives
            // height:60px.
            return "<div class=\"skeleton-dimension-holder\" style=\"width:100%;height:" + height + "px;\"><div class=\"skeleton-loading image rounded\"></div></div>";
        }

        private static string Placeholder(string tag, string classes)
        {
            // &nbsp; keeps the element non-empty so it takes a line's height. For example,
            // Placeholder("h6", "col-5 text-block") yields an h6 with class "skeleton-loading
            // col-5 text-block".
            return "<" + tag + " class=\"skeleton-loading " + classes + "\">&nbsp;</" + tag + ">";
        }

        private static string Indent(int spaces)
        {
            // Indent(8) returns "\n" followed by eight spaces.
            return "\n" + new string(' ', spaces);
        }
    }
}
