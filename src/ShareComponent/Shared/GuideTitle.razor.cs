/*
 * Renders an h4 guide title. One to three cards gives their names joined with a conjunction,
 * followed by NumberOfCard in parentheses. None, or more than three, gives only NumberOfCard. A
 * null list renders nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public partial class GuideTitle : ComponentBase
    {
        [Parameter]
        public List<Card> cardList { get; set; }
        [Parameter]
        public string NumberOfCard { get; set; }
        [Parameter]

        public bool IsMetaDuelist { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (cardList != null)
            {
                if (cardList.Count > 0 && cardList.Count < 4)
                {
                    string cardName = string.Empty;
                    foreach (var card in cardList)
                    {
                        // Every name gets a trailing ", ", so A and B give "A, B, ".
                        cardName += card.Name + ", ";
                    }
                    if (cardList.Count > 1)
                    {
                        // Split gives ["A", "B", ""], so the second-to-last entry is the final
                        // name, "B".
                        var valueToReplace = cardName.Split(", ").ToList()[cardName.Split(", ").Count() - 2];
                        // IsMetaDuelist picks English "and"; otherwise Vietnamese "và" is used.
                        var valueReplace = (IsMetaDuelist ? "and" : "và") + " " + valueToReplace;
                        // "A, B, " becomes "A, and B, "; the cleanup below then yields "A and B",
                        // and three names give "A, B and C".
                        cardName = cardName.Substring(0, cardName.LastIndexOf(valueToReplace)) + valueReplace + ", ";
                    }
                                    if (cardList.Count == 1)
                                    {
                                        // A single name "A, " loses its comma, and the trailing
                                        // spaces are trimmed below.
                                        cardName = cardName.Replace(",", string.Empty);
                                    }
                    cardName = cardName.Replace(", và", " và").Replace(", and", " and").TrimEnd(',').TrimEnd(' ').TrimEnd(',');
                    __builder.OpenElement(0, "h4");
                    __builder.AddContent(1, cardName);
                    __builder.AddContent(2, " (");
                    __builder.AddContent(3, NumberOfCard);
                    __builder.AddContent(4, ")");
                    __builder.CloseElement();
                }
                if (cardList.Count == 0 || cardList.Count > 3)
                {
                    __builder.OpenElement(5, "h4");
                    __builder.AddContent(6, NumberOfCard);
                    __builder.CloseElement();
                }
            }
        }
    }
}
