/*
 * Works out display flags for one card once, when the component first initializes: kind flags from
 * the card's Type string and a meta-duelist flag from the current page URI. The flags are public
 * properties that the markup can read. They are set only in OnInitializedAsync, so a later change
 * to currentItem does not update them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class CardInformation
    {
        [Parameter]
        public Card currentItem { get; set; }
        [Parameter]
        public bool IsCardDetail { get; set; }
        [Inject]
        NavigationManager NavigationManager { get; set; }
        public bool IsMetaDuelist { get; set; }
        public bool IsLink { get; set; }
        public bool IsSpell { get; set; }
        public bool IsTrap { get; set; }
        public bool IsSpellTrap { get; set; }
        public bool IsMonster { get; set; }
        public bool IsXyz { get; set; }

        /// <summary>
        /// currentItem and its Type must be non-null at this point, since every check reads them.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            IsSpell = currentItem.Type.IsSpell();
            IsTrap = currentItem.Type.IsTrap();
            IsSpellTrap = IsSpell || IsTrap;
            IsLink = currentItem.Type.IsLink();
            // Monster and Xyz use case-insensitive substring matching, so a Type of "XYZ Monster"
            // sets both IsMonster and IsXyz.
            IsMonster = currentItem.Type.Contains("Monster", StringComparison.OrdinalIgnoreCase);
            IsXyz = currentItem.Type.Contains("Xyz", StringComparison.OrdinalIgnoreCase);
        }
    }
}
