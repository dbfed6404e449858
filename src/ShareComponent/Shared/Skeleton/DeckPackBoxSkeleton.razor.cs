/*
 * Renders a pack list placeholder: a heading bar and a row of identical cards, each a 190px image
 * block with two caption bars. BuildMarkup concatenates the pieces once into a static string, and
 * each render emits it as a single markup frame.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text;

namespace ShareComponent.Shared.Skeleton
{
    public class DeckPackBoxSkeleton: ComponentBase
    {
        private const string PackCard =
            "<div class=\"col col-sm-6 col-12\"><div class=\"blog pb-2 mb-2\"><div class=\"card skeleton-block text-truncate\"><div class=\"thumbnail shining-img zoom\">" +
            "<div class=\"skeleton-dimension-holder\" style=\"border:0; height: 190px\"><div class=\"skeleton-loading image\"></div></div>\n                        " +
            "<div class=\"caption\" style=\"text-align:left;\"><h2 class=\"skeleton-loading col-7 text-block m-3\">&nbsp;</h2>\n                            " +
            "<p class=\"skeleton-loading col-4 text-block mx-3 my-2\">&nbsp;</p></div>" +
            "</div></div></div></div>";

        /// <summary>
        /// The loop writes this many PackCard copies. With 3, the row holds three cards separated
        /// by two newline-plus-spaces runs.
        /// </summary>
        private const int PackCardCount = 3;

        /// <summary>
        /// Because the field is static, every instance shares the one string built when the type is
        /// first used.
        /// </summary>
        private static readonly string Markup = BuildMarkup();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Markup);
        }

        private static string BuildMarkup()
        {
            var markup = new StringBuilder();
            markup.Append("<div class=\"skeleton-block\"><h1 class=\"skeleton-loading col-7 mb-3 text-block\">&nbsp;</h1>\n    ");
            markup.Append("<div class=\"row\">");
            for (int i = 0; i < PackCardCount; i++)
            {
                if (i > 0)
                {
                    markup.Append("\n        ");
                }
                markup.Append(PackCard);
            }
            // Closes the card row and then the outer skeleton-block div opened with the heading.
            markup.Append("</div></div>");
            return markup.ToString();
        }
    }
}
