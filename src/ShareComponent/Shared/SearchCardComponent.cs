/*
 * Renders search-result thumbnails for a list of cards, each a CardImage inside a link to the
 * card's page. Nothing is rendered when Cards is null or empty.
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
    public class SearchCardComponent : ComponentBase
    {
        [Parameter]
        public List<Card> Cards { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Cards == null || !CollectionExtension.Any(Cards))
            {
                return;
            }

            foreach (var card in Cards)
            {
                // The URL uses NameUltilities.FixName on the card name, while alt keeps the raw
                // name.
                string link = "/card/" + NameUltilities.FixName(card.Name);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "col-sm-2 col-3");
                builder.AddAttribute(2, "style", "margin-bottom: 10px;padding: 5px;");
                builder.OpenElement(3, "a");
                builder.AddAttribute(4, "href", link);
                // This string onclick runs the page's JavaScript closeQuickViewSearch, as in the
                // box results.
                builder.AddAttribute(5, "onclick", "closeQuickViewSearch()");
                builder.OpenComponent<CardImage>(6);
                builder.AddComponentParameter(7, "src", ImageExtension.GetCDNLink(card.Image));
                builder.AddComponentParameter(8, "alt", card.Name);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
