/*
 * Code-behind for a Razor component that receives a card, a detail-view flag and a rarity string
 * from its parent, and keeps one public flag that Navigate flips on each call.
 */
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace ShareComponent.Shared
{
    public partial class CardBanlistComponent
    {
        [Parameter] public Card currentItem { get; set; }
        [Parameter] public bool IsCardDetail { get; set; } = false;
        [Parameter] public string GameplayRarity { get; set; }
        public bool IsDownloading;
        /// <summary>
        /// Each call inverts IsDownloading, so an even number of calls leaves it false again.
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
