/*
 * Renders a fixed loading placeholder for a details page. The left column holds a 500px image
 * block above six 50px button-sized blocks. The right column holds a card with circle and bar
 * markers, text lines of several widths separated by rules, and two more button blocks. The markup
 * is concatenated into one static string at type initialization from two constants and the Image
 * and TextLine helpers. BuildRenderTree emits that string as a single markup frame, so no
 * parameters or instance state change the output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class CardDetailsSkeleton : ComponentBase
    {
        private const string Circle =
            "<div class=\"skeleton-dimension-holder\" style=\"width:20px;height:20px;\"><div class=\"skeleton-loading image rounded-circle\"></div></div>";

        private const string Bar =
            "<div class=\"skeleton-dimension-holder\" style=\"height:20px;\"><div class=\"skeleton-loading image rounded\"></div></div>";

        /// <summary>
        /// Button must stay declared above Markup. Static readonly initializers run in textual
        /// order, and if Markup read Button before it was set, it would concatenate null. String
        /// concatenation treats null as empty, so every button block would silently disappear.
        /// </summary>
        private static readonly string Button = Image(50);

        /// <summary>
        /// The left column is col-lg-4 and the right is col-lg-8, together filling the
        /// twelve-column grid on large screens; below that breakpoint they stack vertically.
        /// </summary>
        private static readonly string Markup =
            "<div class=\"container mt-2 pb-5 mb-2 mb-md-4 skeleton-block\"><div class=\"row\"><div class=\"col-lg-4 mt-5 text-center\">" +
            "<div class=\"row mb-3 justify-content-center\"><div class=\"col-lg-12 col-8\">" + Image(500) + "</div></div>" +
            "\n            <div class=\"row justify-content-center\"><div class=\"col-12\"><div class=\"row justify-content-center\">" +
            "<div class=\"col-4 p-1\">" + Button + "</div>" +
            "\n                        <div class=\"col-4 p-1\">" + Button + "</div>" +
            "\n                        <div class=\"col-4 p-1\">" + Button + "</div></div>" +
            "\n                    <div class=\"row justify-content-center\" id=\"download-section-card-eng-15808381\">" +
            "<div class=\"col-md-6 p-1\">" + Button + "</div>" +
            "\n                        <div class=\"col-md-6 p-1\">" + Button + "</div>" +
            "\n                        <div class=\"col-md-12 p-1\">" + Button + "</div></div></div></div></div>" +
            "\n\n        <div class=\"col-lg-8 mt-5\"><div class=\"card\"><div class=\"card-body\"><div class=\"row\" style><div class=\"col-12\">" +
            "<div class=\"row\"><div class=\"col-12\" style=\"color: white;\"><div class=\"row mb-4\">" +
            "<div class=\"col flex-grow-0\">" + Circle + "</div>" +
            "\n\n                                        <div class=\"col-1 p-0\">" + Bar + "</div>" +
            "\n                                        <div class=\"col flex-grow-0\">" + Circle + "</div>" +
            "\n\n                                        <div class=\"col-1 p-0\">" + Bar + "</div></div></div></div>" +
            "\n                            <div class=\"row\"><div class=\"col-md-12\">" + TextLine(50, 30) +
            "\n                                    " + TextLine(20, 30) + "</div></div>" +
            "\n                            <div class=\"row\"><div class=\"col-md-12\">" + TextLine(30, 30) + "</div></div>" +
            "\n                            <div class=\"row\"><div class=\"col-md-12\">" + TextLine(40, 30) + "</div></div><br>" +
            "\n                            <hr style><br>" +
            "\n\n                            " + TextLine(20, 30) +
            "\n\n                            " + TextLine(100, 90) +
            "\n\n                            <hr style><br>" +
            "\n\n                            " + TextLine(20, 30) +
            "\n\n                            " + TextLine(100, 90) + "</div></div>" +
            "\n                    <br>\n                    <hr>\n                    <br>\n                    \n\n                    " +
            TextLine(20, 30) +
            "\n                    <div class=\"row justify-content-center\" id=\"download-section-card-eng-15808381\">" +
            "<div class=\"col-md-6 p-1\">" + Button + "</div>" +
            "\n                        <div class=\"col-md-6 p-1\">" + Button + "</div></div></div></div></div></div></div>";

        /// <summary>
        /// The height is written straight into the style as pixels. Image(50) is used for each
        /// button-sized block and Image(500) for the main picture, both at full width of their
        /// column.
        /// </summary>
        private static string Image(int height)
        {
            return "<div class=\"skeleton-dimension-holder\" style=\"width:100%;height:" + height + "px;\">" +
                "<div class=\"shining-img skeleton-loading image rounded\"></div></div>";
        }

        /// <summary>
        /// The width is a percentage of the container and the height is in pixels. For example,
        /// TextLine(20, 30) produces "width: 20%;" with a 30px span for a short line. TextLine(100,
        /// 90) produces a full-width 90px block standing in for a paragraph.
        /// </summary>
        private static string TextLine(int width, int height)
        {
            return "<div class=\"skeleton-dimension-holder\" style=\"border:0; width: " + width + "%;\">" +
                "<span class=\"d-block skeleton-loading-2 skeleton-loading text-block mb-3 mt-2 col-12\" style=\" height: " + height + "px\"> &nbsp;</span></div>";
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence number 0 marks the only frame; the same static string is emitted on every
            // render.
            __builder.AddMarkupContent(0, Markup);
        }
    }
}
