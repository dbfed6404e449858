/*
 * Declares the parameters a card image component accepts: string attributes for the image source,
 * alt text, style, class, id and two mouse handlers, plus a NoLazyLoad switch.
 */
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class CardImage
    {
        [Parameter]
        public string src { get; set; }
        [Parameter]
        public string alt { get; set; }
        [Parameter]
        public string style { get; set; }
        [Parameter]
        public string Class { get; set; }
        [Parameter]
        public string id { get; set; }
        /// <summary>
        /// Both mouse handlers are plain strings, not EventCallback, so they carry text rather than
        /// delegates.
        /// </summary>
        [Parameter]
        public string onmouseout { get; set; }
        [Parameter]
        public string onmouseenter { get; set; }
        [Parameter]
        public bool NoLazyLoad { get; set; }
    }
}
