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
        [Parameter]
        public Card currentItem { get; set; }

        [Parameter]
        public bool IsCardDetailsPage { get; set; }

        public bool IsMetaDuelist { get; set; }

        protected override async Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (currentItem != null && (currentItem.IsHandTrap || currentItem.IsTech || currentItem.IsFloodGate))
            {
                var tag = (IsMetaDuelist ? "Tag(s):" : "Phân loại:");
                
            #pragma warning disable 414, 219
                int __seq0 = 0;
                int __seq1 = 1;
                int __seq2 = 2;
                int __seq3 = 3;
                int __seq4 = 4;
                int __seq5 = 5;
                int __seq6 = 6;
                int __seq7 = 7;
                int __seq8 = 8;
                int __seq9 = 9;
                int __seq10 = 10;
                int __seq11 = 11;
                int __seq12 = 12;
                int __seq13 = 13;
                int __seq14 = 14;
                int __seq15 = 15;
                int __seq16 = 16;
                int __seq17 = 17;
                int __seq18 = 18;
                int __seq19 = 19;
                int __seq20 = 20;
                int __seq21 = 21;
                int __seq22 = 22;
                int __seq23 = 23;
                int __seq24 = 24;
                int __seq25 = 25;
                int __seq26 = 26;
                int __seq27 = 27;
                int __seq28 = 28;


                __builder.OpenElement(__seq0, "div");
                __builder.AddAttribute(__seq1, "class", "row");
                __builder.OpenElement(__seq2, "div");
                __builder.AddAttribute(__seq3, "class", "col-12");
                __builder.AddMarkupContent(__seq4, "<hr>\n                <br>\n                ");
                __builder.OpenElement(__seq5, "div");
                __builder.AddAttribute(__seq6, "class", "row");
                __builder.OpenElement(__seq7, "div");
                __builder.AddAttribute(__seq8, "class", "col-12");

                if (IsCardDetailsPage)
                {

                    __builder.OpenElement(__seq9, "h6");
                    __builder.AddAttribute(__seq10, "class", "h6");
                    __builder.OpenElement(__seq11, "strong");
                    __builder.AddContent(__seq12, tag);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {


                    __builder.OpenElement(__seq13, "p");
                    __builder.AddAttribute(__seq14, "style", "margin-bottom: 6px; font-size:12px;");
                    __builder.OpenElement(__seq15, "strong");
                    __builder.AddContent(__seq16, tag);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(__seq17, "\n                ");
                __builder.OpenElement(__seq18, "div");
                __builder.AddAttribute(__seq19, "class", "row justify-content-center");

                if (currentItem.IsHandTrap)
                {
                    __builder.OpenElement(__seq20, "div");
                    __builder.AddAttribute(__seq21, "class", "col-md-" + (IsCardDetailsPage ? "3" : "5") + " m-1");
                    __builder.AddMarkupContent(__seq22, "<a class=\"btn btn-success btn-block btn-sm\"><i class=\"fas fa-hand-paper\"></i> Hand Trap</a>");
                    __builder.CloseElement();
                }

                if (currentItem.IsTech)
                {
                    __builder.OpenElement(__seq23, "div");
                    __builder.AddAttribute(__seq24, "class", "col-md-" + (IsCardDetailsPage ? "3" : "5") + " m-1");
                    __builder.AddMarkupContent(__seq25, "<a class=\"btn btn-info btn-block btn-sm\"><i class=\"fas fa-swatchbook\"></i> Tech</a>");
                    __builder.CloseElement();
                }

                if (currentItem.IsFloodGate)
                {
                    __builder.OpenElement(__seq26, "div");
                    __builder.AddAttribute(__seq27, "class", "col-md-" + (IsCardDetailsPage ? "3" : "5") + " m-1");
                    __builder.AddMarkupContent(__seq28, "<a class=\"btn btn-danger btn-block btn-sm\"><i class=\"fas fa-biohazard\"></i> Floodgate</a>");
                    __builder.CloseElement();
                }

                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            #pragma warning restore 414, 219
            }

        }

    }
}
