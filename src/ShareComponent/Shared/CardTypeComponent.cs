/*
 * Renders a tag section for a card, but only when at least one of its IsHandTrap, IsTech or
 * IsFloodGate flags is set; otherwise it renders nothing. IsMetaDuelist is read once from the
 * current URI when the component initializes, and it picks which label text heads the section.
 * IsCardDetailsPage changes the heading element and the button column width. The three flags then
 * each add their own button to a centered row.
 */
using YGOVN2.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace ShareComponent.Shared
{
    public class CardTypeComponent : ComponentBase
    {
        /// <summary>
        /// When null, the guard in BuildRenderTree skips all output.
        /// </summary>
        [Parameter]
        public Card currentItem { get; set; }

        /// <summary>
        /// True gives an h6 heading and col-md-3 buttons; false gives a small paragraph label and
        /// col-md-5 buttons.
        /// </summary>
        [Parameter]
        public bool IsCardDetailsPage { get; set; }

        public bool IsMetaDuelist { get; set; }

        /// <summary>
        /// There is no await, so this completes synchronously and IsMetaDuelist is set before the
        /// first render; it is not re-read if the URI changes while the component stays alive.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // With only IsTech true, for example, the section renders with a single Tech button.
            if (currentItem != null && (currentItem.IsHandTrap || currentItem.IsTech || currentItem.IsFloodGate))
            {
                var tag = (IsMetaDuelist ? "Tag(s):" : "Phân loại:");
                
                // Open and close calls must pair up: the two closes after the label end the inner
                // col-12 and row, and the three final closes end the button row, the outer col-12
                // and the outer row.
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "row");
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "col-12");
                __builder.AddMarkupContent(4, "<hr>\n                <br>\n                ");
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "row");
                __builder.OpenElement(7, "div");
                __builder.AddAttribute(8, "class", "col-12");

                // The two branches use distinct sequence numbers (9–12 and 13–16) so the
                // renderer's diff can tell them apart.
                if (IsCardDetailsPage)
                {

                    __builder.OpenElement(9, "h6");
                    __builder.AddAttribute(10, "class", "h6");
                    __builder.OpenElement(11, "strong");
                    __builder.AddContent(12, tag);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {


                    __builder.OpenElement(13, "p");
                    __builder.AddAttribute(14, "style", "margin-bottom: 6px; font-size:12px;");
                    __builder.OpenElement(15, "strong");
                    __builder.AddContent(16, tag);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(17, "\n                ");
                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "row justify-content-center");

                // Each flag is tested on its own, so any mix of buttons can appear. With all three
                // set on a non-details page, three col-md-5 columns overflow the 12-unit grid, so
                // the third wraps.
                if (currentItem.IsHandTrap)
                {
                    __builder.OpenElement(20, "div");
                    __builder.AddAttribute(21, "class", "col-md-" + (IsCardDetailsPage ? "3" : "5") + " m-1");
                    __builder.AddMarkupContent(22, "<a class=\"btn btn-success btn-block btn-sm\"><i class=\"fas fa-hand-paper\"></i> Hand Trap</a>");
                    __builder.CloseElement();
                }

                if (currentItem.IsTech)
                {
                    __builder.OpenElement(23, "div");
                    __builder.AddAttribute(24, "class", "col-md-" + (IsCardDetailsPage ? "3" : "5") + " m-1");
                    __builder.AddMarkupContent(25, "<a class=\"btn btn-info btn-block btn-sm\"><i class=\"fas fa-swatchbook\"></i> Tech</a>");
                    __builder.CloseElement();
                }

                if (currentItem.IsFloodGate)
                {
                    __builder.OpenElement(26, "div");
                    __builder.AddAttribute(27, "class", "col-md-" + (IsCardDetailsPage ? "3" : "5") + " m-1");
                    __builder.AddMarkupContent(28, "<a class=\"btn btn-danger btn-block btn-sm\"><i class=\"fas fa-biohazard\"></i> Floodgate</a>");
                    __builder.CloseElement();
                }

                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

        }

    }
}
