/*
 * Renders a deck title as a single paragraph; when a tournament id is set, the tournament name
 * taken from the title becomes a link to that tournament's statistics page, otherwise the whole
 * title is shown as text.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ShareComponent.Shared
{
    public class DeckTitle : ComponentBase
    {
        [Parameter] public int TournamentId { get; set; }
        [Parameter] public string Gameplay { get; set; }
        [Parameter] public string Title { get; set; }
        /// <summary>
        /// Recomputed from Title on every read.
        /// </summary>
        private string TournamentName => NameUltilities.GetTournamentName(this.Title);
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", "m-0");
            // Zero is treated as no tournament.
            if (TournamentId != 0)
            {
                builder.AddContent(2, NameUltilities.GetDeckTitleWithOutTournament(Title));
                builder.OpenElement(3, "a");
                builder.AddAttribute(4, "href", "/gameplay/" + Gameplay + "/tournament/statistics/" + TournamentId.ToString() + "/" + TournamentName);
                builder.AddContent(5, TournamentName);
                builder.CloseElement();
            }
            else
            {
                // Keeps its own sequence number, apart from the other branch, so render diffing
                // can tell the two branches apart.
                builder.AddContent(6, Title);
            }
            builder.CloseElement();
        }
    }
}
