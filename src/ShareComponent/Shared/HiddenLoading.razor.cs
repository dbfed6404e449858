/*
 * Renders a hidden div with id "hidden-loading" that wraps the Loadding component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ShareLoading;

namespace ShareComponent.Shared
{
    public class HiddenLoading:ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "hidden-loading");
            // The inline display:none keeps the wrapper invisible until something outside this
            // component changes its style.
            builder.AddAttribute(2, "style", "display:none;");
            builder.OpenComponent<Loadding>(3);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
