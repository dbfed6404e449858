/*
 * Composes the deck page placeholder from other skeleton components inside one row. A col-lg-5
 * column holds SingleDeckSkeleton and ExampleDeckViewSkeleton. A col-lg-7 column holds a 98px
 * banner block, DeckPackBoxSkeleton and GuideTopicViewSkeleton. DeckCommentSkeleton comes after
 * both columns. Unlike its siblings, this component builds the render tree frame by frame.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared.Skeleton
{
    public class DeckDetailsSkeleton:ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0–17 are literal constants in source order, which lets the
            // renderer's diffing match frames across renders. They must stay unique and must not
            // be computed at runtime.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container mb-2 p-0");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row skeleton-block");

            // Left column: the deck itself and example decks.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-5");
            builder.OpenComponent<SingleDeckSkeleton>(6);
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\n\n            \n            ");
            builder.OpenComponent<ExampleDeckViewSkeleton>(8);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(9, "\n\n\n        ");

            // Right column: banner, packs and guides.
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-lg-7");
            builder.AddMarkupContent(12, "<div class=\"skeleton-dimension-holder mb-5\" style=\"height: 98px;\"><div class=\"skeleton-loading image rounded\"></div></div>\n\n            ");
            builder.OpenComponent<DeckPackBoxSkeleton>(13);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n\n            ");
            builder.OpenComponent<GuideTopicViewSkeleton>(15);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(16, "\n\n        ");
            // The comment skeleton sits inside the row element rather than in either column, so it
            // follows them as the row's third child.
            builder.OpenComponent<DeckCommentSkeleton>(17);
            builder.CloseComponent();

            // Closes the row and then the container. Each OpenElement needs a matching
            // CloseElement in reverse order.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
