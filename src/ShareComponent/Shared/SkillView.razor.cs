/*
 * Code-behind for a Blazor component that shows a skill's name, description, cards, percentage and
 * rarity, with a modal dialog for narrow screens. ShowToggle flips the IsShow flag only while the
 * dialog is closed. OpenModal asks JavaScript for the screen width, and below 768 it sets IsShow
 * and opens the dialog.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using YGOVN2.Shared.Extension;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public partial class SkillView
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Parameter]
        public string Name { get; set; }

        [Parameter]
        public string Description { get; set; }

        [Parameter]
        public List<Card> CardList { get; set; }

        [Parameter]
        public double Percentage { get; set; }

        [Parameter]
        public bool LeftAlign { get; set; } = false;

        [Parameter]
        public bool IsMetaDuelist { get; set; }

        [Parameter]
        public string GameplayRarity { get; set; }


        [Inject]
        private ISlugService _slugService { get; set; }
        /// <summary>
        /// Leaves IsShow unchanged while the dialog is open, so the flag stays as OpenModal set it
        /// until the dialog closes.
        /// </summary>
        public void ShowToggle()
        {
            if (IsShow)
            {
                if (!_dialog.IsOpen)
                {
                    IsShow = false;
                }
            }
            else
            {
                if (!_dialog.IsOpen)
                {
                    IsShow = true;
                }
            }
        }
        public bool IsShow;

        private double _overlayOpacity = 0.3;
        private double _modalWitdth = 800;
        private bool _modalAnimate = false;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalShowClose = true;

        private bool _modalCentered = false;
        /// <summary>
        /// Must be assigned before ShowToggle, OpenModal or CloseModal is called, since each of
        /// them dereferences it.
        /// </summary>
        private ModalDialog _dialog;

        /// <summary>
        /// Both results share the background color; when LeftAlign is true, right:0 and left: unset
        /// anchor the element to the right edge.
        /// </summary>
        public string Styling
        {
            get
            {
                if (LeftAlign == true)
                {
                    return "right:0;left: unset;background-color: #051028;";
                }
                else
                {
                    return "background-color: #051028;";
                }
            }
        }

        public async Task OpenModal()
        {
            // Needs a JavaScript function named GetScreenWidth on the page; for example, a width
            // of 600 opens the dialog and 1024 does nothing.
            var width = await JSRuntime.InvokeAsync<double>("GetScreenWidth");
            if (width < 768)
            {
                IsShow = true;
                await _dialog.Open();
            }
        }

        public async Task CloseModal()
        {
            await _dialog.Close();
        }
    }
}
