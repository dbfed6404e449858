/*
 * Holds the card, gameplay rarity and meta-duelist flag that a card modal receives, plus an
 * IsDownloading flag that Navigate flips.
 */
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class CardModal
    {

        [Parameter]
        public Card Card { get; set; }
        [Parameter]
        public string GameplayRarity { get; set; }

        [Parameter]
        public bool IsMetaDuelist { get; set; }
        public bool IsDownloading;
        /// <summary>
        /// Each call inverts IsDownloading, so two calls restore its starting value, false by
        /// default.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading)
            {
                IsDownloading = false;
            }
            else
            {
                IsDownloading = true;
            }
        }
    }
}
