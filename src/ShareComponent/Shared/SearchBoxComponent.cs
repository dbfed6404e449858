/*
 * Renders search-result tiles for a list of boxes, one column per box with its CDN image and a
 * caption of box type and name. Each tile links to the box's gameplay page. Nothing is rendered
 * when Boxes is null or empty.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class SearchBoxComponent : ComponentBase
    {
        [Parameter]
        public List<Box> Boxes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The tiles are bare columns with no wrapping row, so they flow inside whatever
            // container holds this component.
            if (Boxes == null || !CollectionExtension.Any(Boxes))
            {
                return;
            }

            foreach (var box in Boxes)
            {
                // The box name goes through NameUltilities.FixName for the URL but is used as-is
                // in the alt text and caption.
                string link = "/gameplay/" + box.GameplayType.Slug + "/box/" + NameUltilities.FixName(box.Name);
                // The same sequence numbers repeat on every iteration, because they mark source
                // positions, not items. With no keys, the diff matches tiles by position when the
                // list changes.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "col-sm-4 col-6");
                builder.OpenElement(2, "a");
                builder.AddAttribute(3, "href", link);
                // A plain string onclick is written out as an HTML attribute, so the browser runs
                // the JavaScript function closeQuickViewSearch instead of a .NET handler.
                builder.AddAttribute(4, "onclick", "closeQuickViewSearch()");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "thumbnail text-center mt-3 zoom");
                builder.OpenElement(7, "img");
                builder.AddAttribute(8, "style", "border-radius: 8px;");
                builder.AddAttribute(9, "src", ImageExtension.GetCDNLink(box.Image));
                builder.AddAttribute(10, "alt", box.Name);
                builder.AddAttribute(11, "class", "img-responsive");
                builder.AddAttribute(12, "loading", "lazy");
                builder.CloseElement();
                builder.AddMarkupContent(13, "\n                    ");
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "caption");
                builder.AddAttribute(16, "style", "text-align:left;");
                builder.OpenElement(17, "h6");
                builder.AddAttribute(18, "class", "menu-game-note");
                builder.AddAttribute(19, "style", "margin-top:0.5vw");
                builder.AddAttribute(20, "itemprop", "name");
                builder.AddContent(21, box.BoxType.Name + " - " + box.Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
