/*
 * Renders one deck as a Blazor component whose render tree is built by hand: a compact row for
 * small screens that opens a quick-view modal through JavaScript, a wider row whose tooltip panel
 * lists the whole deck, a card-detail dialog and a delete-confirmation dialog. When the Deck
 * parameter changes, OnParametersSetAsync runs GetData, which sets the label texts, copies
 * archetype, skill and gameplay from Deck, fetches the deck's cards and builds DeckCard. Every
 * render helper reads DeckCard and IsLoadding. Both ModalDialog references are captured during
 * rendering, so the handlers that open, close or inspect a dialog only work after the first
 * render. Each helper opens its own region, so its sequence numbers restart at 0 and only need to
 * be unique inside that helper.
 */
using Majorsoft.Blazor.Components.Loading;
using Majorsoft.Blazor.Components.Modal;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public class DeckViewAccount : ComponentBase
    {
        /// <summary>
        /// Panel style shared by the card grids of the quick view and the wide view. The wide
        /// view's side-deck panel passes its own inline variant with different padding.
        /// </summary>
        private const string PanelStyle = "border: 1px solid #1c3662; background-color: #020e1a; padding: 0 5px;";
        private const string CardCellStyle = "padding-left: 2px; padding-right: 2px;padding-bottom: 2px;";
        /// <summary>
        /// Comma-separated role list given to AuthorizeView. A user in any one of these roles sees
        /// the create-combo link.
        /// </summary>
        private const string ComboRoles = "Administrator,Moderator,CTV,CTV-Post,CTV-Guide";

        [Inject]
        NavigationManager NavigationManager { get; set; }

        [Inject]
        IUserService _userService { get; set; }

        [Inject]
        IDeckService _deckService { get; set; }

        /// <summary>
        /// Used by GetData to fetch the cards of the current deck by its Id.
        /// </summary>
        [Inject]
        ICardService _cardService { get; set; }

        [Inject]
        IJSRuntime JSRuntime { get; set; }

        [Inject]
        IImageService _imageService { get; set; }



        /// <summary>
        /// The default instances only cover the first moments of the component's life. GetData
        /// overwrites Archetype, Skill and Gameplay with the matching objects from Deck, so values
        /// a parent passes in are replaced once loading starts.
        /// </summary>
        [Parameter]
        public DeckArchetype Archetype { get; set; } = new DeckArchetype();

        [Parameter]
        public CharacterSkill Skill { get; set; } = new CharacterSkill();

        [Parameter]
        public GameplayType Gameplay { get; set; } = new GameplayType();

        /// <summary>
        /// Every part of the render depends on this deck. Deck.GameplayType must be non-null
        /// because several helpers read its Slug without a null check. GetData also reads
        /// Deck.CustomUser.
        /// </summary>
        [Parameter]
        public Deck Deck { get; set; } = new Deck();

        /// <summary>
        /// Read only by Delete, which decrements DeckCount, saves the new count and calls
        /// RemoveSingleUserByEmail with this user's Email.
        /// </summary>
        [Parameter]
        public CustomUser User { get; set; } = new CustomUser();
        /// <summary>
        /// Replaced in GetData by Deck.CustomUser.ShowName, and shown after the "created by" label
        /// in the wide view.
        /// </summary>
        [Parameter]
        public string PlayerName { get; set; }

        /// <summary>
        /// Settings passed to both ModalDialog instances. The delete dialog uses half of
        /// _modalWitdth, so 800 becomes 400, and it hides the close button.
        /// </summary>
        private double _overlayOpacity = 0.3;
        private double _modalWitdth = 800;
        private bool _modalCloseOnClick = true;
        private bool _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalCentered = true;
        private bool _modalShowClose = true;
        /// <summary>
        /// The card shown by the card-detail dialog. OpenModal assigns it before opening the
        /// dialog.
        /// </summary>
        public Card currentCard = new Card();

        /// <summary>
        /// While true, BuildRenderTree adds the Preloader overlay. Navigate flips it when the
        /// create-combo link is clicked, and GetData resets it to false at the end.
        /// </summary>
        public bool IsDownloading = false;
        /// <summary>
        /// Never assigned here, so it keeps its default of false and both dialogs receive Animate =
        /// false.
        /// </summary>
        private bool _modalAnimate;
        /// <summary>
        /// Filled by the reference capture in RenderCardDialog. It stays null until the first
        /// render, so any handler that touches it before then would fail.
        /// </summary>
        private ModalDialog _dialog;
        private ModalDialog _dialogDelete;
        /// <summary>
        /// Starts as an empty model, so the card lists are null and no card groups render until
        /// GetData assigns the built model.
        /// </summary>
        public DeckCardModel DeckCard = new DeckCardModel();
        /// <summary>
        /// Label texts chosen in GetData from IsSelroRel. The button fragments read them at render
        /// time.
        /// </summary>
        public string EditText;
        public string DeleteText;
        public string LoadingText;
        public string CreateComboText;
        public string CloseText;
        public string containerPadding = "0";
        /// <summary>
        /// When true, the English labels are used. Otherwise the other-language strings in the
        /// render code and GetData are used.
        /// </summary>
        [Parameter]
        public bool IsSelroRel { get; set; }
        /// <summary>
        /// Set to true before GetData's first await. Blazor renders when OnParametersSetAsync first
        /// yields, so that render shows the Loadding component in place of the card groups.
        /// </summary>
        public bool IsLoadding = false;
        /// <summary>
        /// OpenModal sets this to true. ShowToggle flips it, but only while the card dialog is
        /// closed.
        /// </summary>
        public bool IsShow = false;
        /// <summary>
        /// Absolute link to the deck's details page, built from the current base URI and Deck.Id,
        /// and handed to the copy-to-clipboard button. For example, deck 42 gives the base URI
        /// followed by deck/details/42.
        /// </summary>
        public string url => $"{NavigationManager.Uri.GetBaseUrl()}deck/details/{Deck.Id}";

        /// <summary>
        /// Hides every skill block when Skill is null, when its name is empty, or when its name
        /// passes StringExtension.IsNone.
        /// </summary>
        private bool HasSkill => Skill != null && !string.IsNullOrEmpty(Skill.Name) && !StringExtension.IsNone(Skill.Name);

        /// <summary>
        /// Decides how a card group lays out. When grouped, each distinct card appears once with a
        /// count badge. Otherwise each copy gets its own cell. A 40-card main deck or any rush-duel
        /// gameplay is grouped, while a 20-card main deck is not. The side deck follows the same
        /// rule. The quick view's extra deck uses its own threshold instead.
        /// </summary>
        private bool IsGroupedDeck => DeckCard.MainDeckCount > 30 || CardExtension.isRushDuel(Deck.GameplayType.Slug);

        /// <summary>
        /// Emits its parts in a fixed order: small-screen row, quick-view modal, wide-screen view,
        /// card dialog, the optional Preloader, then the delete dialog. The Bootstrap display
        /// classes d-lg-none and d-none d-lg-block choose which row is visible at a given screen
        /// width.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-lg-none");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "d-lg-none nav-link-style");
            // A plain string attribute, so the browser runs it as JavaScript calling
            // openDeckQuickView with the deck Id. No .NET handler is involved. The modal it
            // targets uses an id built from the same Deck.Id.
            builder.AddAttribute(4, "onclick", $"openDeckQuickView({Deck.Id})");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.AddAttribute(7, "style", "border-bottom: 1px solid; padding-bottom: 10px;");
            RenderArchetypeImage(builder, 8, "col-sm-3 col-md-2 col-lg-1 col-4");
            RenderSkillAndGameplay(builder, 9);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            RenderQuickView(builder, 10);
            RenderDesktopView(builder, 11);
            RenderCardDialog(builder, 12);

            // Shown while the create-combo link has set IsDownloading. It is cleared when GetData
            // completes or when the link is clicked a second time.
            if (IsDownloading)
            {
                builder.OpenComponent<ShareLoading.Preloader>(13);
                builder.CloseComponent();
            }

            RenderDeleteDialog(builder, 14);
        }

        /// <summary>
        /// Used by both the small-screen and the wide-screen rows, each passing its own column
        /// classes. A null Archetype gives a null src, which Blazor leaves out of the img tag.
        /// </summary>
        private void RenderArchetypeImage(RenderTreeBuilder builder, int sequence, string columnClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenElement(2, "img");
            builder.AddAttribute(3, "class", "img-fluid");
            builder.AddAttribute(4, "style", "width:100%;border-radius:8px;");
            builder.AddAttribute(5, "src", Archetype == null ? null : ImageExtension.GetCDNLink(Archetype.Image));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The skill column appears only when HasSkill is true. The gameplay name column always
        /// appears, and its text is read null-safely, so a missing GameplayType just leaves the
        /// heading empty.
        /// </summary>
        private void RenderSkillAndGameplay(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            if (HasSkill)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "col");
                builder.OpenElement(2, "h5");
                builder.AddAttribute(3, "style", "margin-top:2%;");
                builder.AddContent(4, Skill?.Name);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col");
            builder.OpenElement(7, "h5");
            builder.AddAttribute(8, "style", "margin-top:2%;");
            builder.AddContent(9, Deck?.GameplayType?.Name);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds the title row only when Deck.Title is non-empty. Both the quick view and the
        /// wide-screen tooltip use it, each with its own row classes.
        /// </summary>
        private void RenderDeckTitle(RenderTreeBuilder builder, int sequence, string rowClass)
        {
            builder.OpenRegion(sequence);
            if (!string.IsNullOrEmpty(Deck.Title))
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", rowClass);
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col-md text-center");
                builder.OpenComponent<DeckTitle>(4);
                builder.AddAttribute(5, "Gameplay", Deck.GameplayType.Slug);
                builder.AddAttribute(6, "Title", Deck.Title);
                builder.AddAttribute(7, "TournamentId", Deck.TournamentId);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the action column. The copy-link button is always present. Edit appears when
        /// IsNotEditable compares equal to false, and delete when IsNotDeletable does, so a null
        /// Deck hides both. The create-combo link is shown only to the roles in ComboRoles.
        /// </summary>
        private void RenderDeckActions(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CopyToClipBoardButton>(0);
            builder.AddAttribute(1, "Text", url);
            builder.CloseComponent();

            if (Deck?.IsNotEditable == false)
            {
                builder.OpenElement(2, "a");
                builder.AddAttribute(3, "href", $"/deck/edit/{Deck?.Id}");
                builder.AddAttribute(4, "class", "btn btn-primary mt-2 btn-block text-white");
                builder.AddMarkupContent(5, "<i class=\"ci-edit\"></i> ");
                builder.AddContent(6, EditText);
                builder.CloseElement();
            }

            if (Deck?.IsNotDeletable == false)
            {
                builder.OpenComponent<LoadingButton>(7);
                builder.AddAttribute(8, "class", "btn btn-danger mt-2 btn-block text-white");
                builder.AddAttribute(9, "Type", ButtonTypes.Button);
                // This button only opens the confirmation dialog. The deck is deleted only when
                // that dialog's form is submitted successfully.
                builder.AddAttribute(10, "OnClicked", EventCallback.Factory.Create(this, OpenDeleteDialog));
                builder.AddAttribute(11, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(0, "<i class=\"ci-edit\"></i> ");
                    content.AddContent(1, DeleteText);
                }));
                builder.AddAttribute(12, "LoadingContent", (RenderFragment)(loading =>
                {
                    loading.AddMarkupContent(0, "<i class=\"fa fa-spinner fa-spin\"></i> ");
                    loading.AddContent(1, LoadingText);
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<AuthorizeView>(13);
            builder.AddAttribute(14, "Roles", ComboRoles);
            // The AuthenticationState context is not used. The link targets _top. Its click
            // handler runs Navigate, so the Preloader appears while the combo page loads.
            builder.AddAttribute(15, "Authorized", (RenderFragment<AuthenticationState>)(context => combo =>
            {
                combo.OpenElement(0, "a");
                combo.AddAttribute(1, "class", "btn btn-success mt-2 btn-block text-white");
                combo.AddAttribute(2, "target", "_top");
                combo.AddAttribute(3, "href", $"/combo/create/{Deck.Id}");
                combo.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
                combo.AddContent(5, CreateComboText);
                combo.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The modal starts hidden through the d-none class. It is shown and hidden by the
        /// JavaScript functions openDeckQuickView and closeDeckQuickView, which find it by the id
        /// quick-view-deck-{Id}. A click anywhere inside it also runs ShowToggle.
        /// </summary>
        private void RenderQuickView(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-quick-view modal d-none");
            builder.AddAttribute(2, "style", "padding-left: 0;");
            builder.AddAttribute(3, "id", $"quick-view-deck-{Deck.Id}");
            builder.AddAttribute(4, "tabindex", "-1");
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowToggle));
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "modal-dialog modal-xl");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "modal-content");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "modal-header");
            builder.OpenElement(12, "h4");
            builder.AddAttribute(13, "class", "modal-title product-title");
            builder.OpenElement(14, "a");
            builder.AddAttribute(15, "href", $"/deck/details/{Deck.Id}");
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowToggle));
            builder.AddAttribute(17, "data-bs-toggle", "tooltip");
            builder.AddAttribute(18, "data-bs-placement", "right");
            builder.AddAttribute(19, "title", $"Xem Deck #{Deck.Id}");
            builder.AddContent(20, "Xem Deck #");
            builder.AddContent(21, Deck.Id);
            builder.AddMarkupContent(22, "<i class=\"ci-arrow-right fs-lg ms-2\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "class", "btn-close");
            builder.AddAttribute(25, "style", "background-color: white;");
            builder.AddAttribute(26, "type", "button");
            // Like the opening link, this close button is a JavaScript string keyed by Deck.Id,
            // not a .NET event.
            builder.AddAttribute(27, "onclick", $"closeDeckQuickView({Deck.Id})");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "modal-body");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "container-fluid");
            builder.AddAttribute(32, "style", "padding: 0;");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "row pb-2");
            builder.AddAttribute(35, "id", $"quick-view-deck-scroll-container-{Deck.Id}");
            builder.AddAttribute(36, "style", "height: 78vh;overflow-y: scroll; overflow-x: hidden;");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col");
            builder.AddAttribute(39, "style", "padding: 3px;");

            RenderDeckTitle(builder, 40, "row mt-2 mb-2 justify-content-center");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "row");
            // SkillView receives Gameplay.Slug, which GetData copied from Deck.GameplayType.
            if (HasSkill)
            {
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "col-md-7");
                builder.AddAttribute(45, "style", "text-align:center;");
                builder.OpenComponent<SkillView>(46);
                builder.AddAttribute(47, "GameplayRarity", Gameplay.Slug);
                builder.AddAttribute(48, "Name", Skill.Name);
                builder.AddAttribute(49, "Description", Skill.Description);
                builder.AddAttribute(50, "CardList", Skill.CardList);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();

            // While loading, only the spinner shows. Afterwards the groups and action buttons
            // render only if both MainCards and ExtraCards are non-null, and the side group is
            // added only when it has at least one entry.
            if (IsLoadding)
            {
                builder.OpenComponent<ShareLoading.Loadding>(51);
                builder.CloseComponent();
            }
            else if (DeckCard.MainCards != null && DeckCard.ExtraCards != null)
            {
                RenderQuickViewGroup(builder, 52, "margin:0 -2px;", "padding:0 4%;", DeckCard.MainCards, IsGroupedDeck);
                // The extra deck is grouped when it holds more than 8 cards, whatever
                // IsGroupedDeck says. For example, 10 extra cards show count badges, while 6 show
                // one cell per copy.
                RenderQuickViewGroup(builder, 53, "margin: 5px -2px;", "padding: 0 4%;padding-top:0;", DeckCard.ExtraCards, DeckCard.ExtraDeckCount > 8);
                if (DeckCard.SideCards != null && DeckCard.SideCards.Any())
                {
                    RenderQuickViewGroup(builder, 54, "margin: 5px -2px;", "padding: 0 4%; padding-top: 0;", DeckCard.SideCards, IsGroupedDeck);
                }

                builder.OpenElement(55, "div");
                builder.AddAttribute(56, "class", "row mt-4 justify-content-center");
                builder.OpenElement(57, "div");
                builder.AddAttribute(58, "class", "col-12 text-center");
                RenderDeckActions(builder, 59);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "row mt-2 justify-content-center");
                builder.OpenElement(62, "div");
                builder.AddAttribute(63, "class", "col-12 text-center");
                builder.OpenElement(64, "button");
                builder.AddAttribute(65, "class", "btn btn-secondary btn-block");
                builder.AddAttribute(66, "type", "button");
                builder.AddAttribute(67, "onclick", $"closeDeckQuickView({Deck.Id})");
                builder.AddContent(68, CloseText);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the seven elements still open: the column, the scroll row, the container, the
            // body, the content, the dialog and the outer modal div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lays out one deck section inside a bordered panel. With grouped set, a DeckCard with
        /// Count 3 gives one cell with NumberOfCard 3. Without it, the same entry gives three cells
        /// with no badge, and a Count of 0 gives no cell at all.
        /// </summary>
        private void RenderQuickViewGroup(RenderTreeBuilder builder, int sequence, string rowStyle, string columnStyle, IEnumerable<DeckCard> cards, bool grouped)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.AddAttribute(2, "style", rowStyle);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-md");
            builder.AddAttribute(5, "style", columnStyle);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row pt-2 pb-2");
            builder.AddAttribute(8, "style", PanelStyle);
            foreach (var deckCard in cards)
            {
                if (grouped)
                {
                    // The grouped and per-copy branches use different sequence numbers, so
                    // Blazor's diff does not mix their cells. Cells inside one loop share a
                    // sequence and, having no key, are matched by position.
                    RenderQuickViewCard(builder, 9, deckCard.Card, deckCard.Count);
                }
                else
                {
                    for (int i = 0; i < deckCard.Count; i++)
                    {
                        RenderQuickViewCard(builder, 10, deckCard.Card, null);
                    }
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// One clickable card cell. The lambda captures this card, so a click runs OpenModal for
        /// exactly that card. NumberOfCard is added only when a count is given, so per-copy cells
        /// keep CardView's own default.
        /// </summary>
        private void RenderQuickViewCard(RenderTreeBuilder builder, int sequence, Card card, int? count)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-2");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(card)));
            builder.AddAttribute(3, "style", CardCellStyle);
            builder.OpenComponent<CardView>(4);
            builder.AddAttribute(5, "GameplayRarity", Deck.GameplayType.Slug);
            builder.AddAttribute(6, "Card", card);
            if (count.HasValue)
            {
                builder.AddAttribute(7, "NumberOfCard", count.Value);
            }
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the wide-screen layout: a summary row holding the action buttons, the archetype
        /// image and the skill and gameplay columns, followed by a span styled as a tooltip that
        /// holds the title, creator, skill link and full card panels.
        /// </summary>
        private void RenderDesktopView(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-none d-lg-block");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "tooltip-special");
            builder.AddAttribute(4, "style", "border-bottom:none;width:100%;");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-2 mb-2 zoom");
            builder.AddAttribute(7, "style", "border-bottom: 1px solid; padding-bottom: 10px;");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm-3 col-md-3 col-lg-3 col-3");
            RenderDeckActions(builder, 10);
            builder.CloseElement();
            RenderArchetypeImage(builder, 11, "col-sm-3 col-md-2 col-lg-2 col-4");
            RenderSkillAndGameplay(builder, 12);
            builder.CloseElement();

            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "tooltiptext-special-deck tooltip-right text-center");
            RenderDeckTitle(builder, 15, "row mb-1 justify-content-center");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-md");
            builder.AddAttribute(20, "style", "text-align:left");
            builder.OpenElement(21, "a");
            builder.OpenElement(22, "h5");
            builder.AddAttribute(23, "style", "color: white; cursor: pointer;margin-top:12px");
            // The label language follows IsSelroRel, followed by a space and PlayerName as GetData
            // set it.
            builder.AddContent(24, IsSelroRel ? "Created By:" : "Được tạo bởi:");
            builder.AddContent(25, " ");
            builder.AddContent(26, PlayerName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            if (HasSkill)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "col-md-7");
                builder.AddAttribute(29, "style", "text-align:left");
                builder.OpenElement(30, "a");
                // The skill page path is built from Gameplay.Slug and NameUltilities.FixName of
                // the skill name. Clicking the link also calls the JavaScript function
                // removeBackDrop.
                builder.AddAttribute(31, "href", $"/gameplay/{Gameplay.Slug}/skills/{NameUltilities.FixName(Skill.Name)}");
                builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, removeBackDrop));
                builder.OpenElement(33, "h5");
                builder.AddAttribute(34, "style", "color: white; cursor: pointer;margin-top:12px");
                builder.OpenElement(35, "img");
                builder.AddAttribute(36, "style", "margin-top: -1%;");
                builder.AddAttribute(37, "src", "https://cdn.example/storage/Assets/skill.png");
                builder.AddAttribute(38, "width", "20");
                builder.CloseElement();
                builder.AddContent(39, " ");
                builder.AddContent(40, Skill.Name);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            // Applies the same loading and null checks as the quick view before the three card
            // panels are built.
            if (IsLoadding)
            {
                builder.OpenComponent<ShareLoading.Loadding>(41);
                builder.CloseComponent();
            }
            else if (DeckCard.MainCards != null && DeckCard.ExtraCards != null)
            {
                // Each panel is shown only when its section has cards: MainDeckCount above 0,
                // ExtraDeckCount above 0, and SideCards?.Count above 0. A null SideCards makes
                // that last comparison false, so its panel is skipped.
                RenderDeckViewGroup(builder, 42, "padding:0px 20px;padding-bottom:0;", DeckCard.MainDeckCount > 0,
                    "row pt-4", PanelStyle, DeckCard.MainCards,
                    "margin-top: -17px; padding-left: 2px; padding-right: 2px;",
                    "col-sm-1 col-2 text-center shining-img",
                    "margin-top: -17px;margin-bottom: 22px; padding-left: 2px; padding-right: 2px;");
                RenderDeckViewGroup(builder, 43, "padding: 20px;padding-top:0;padding-bottom:0;", DeckCard.ExtraDeckCount > 0,
                    "row mt-2 pb-2 pt-3", PanelStyle, DeckCard.ExtraCards,
                    "margin-top: -10px; padding-left: 2px; padding-right: 2px;",
                    "col-sm-1 col-2 text-center shining-img",
                    "margin-top: -10px; padding-left: 2px; padding-right: 2px;");
                RenderDeckViewGroup(builder, 44, "padding: 20px;padding-top:0;padding-bottom:0;", DeckCard.SideCards?.Count > 0,
                    "row mt-2", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;", DeckCard.SideCards,
                    "margin-top: -2px; padding-left: 2px; padding-right: 2px;",
                    "col-sm-1 col-2 shining-img",
                    "margin-top: -2px; padding-left: 2px; padding-right: 2px;");
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The outer row and column are always emitted, even when the section is hidden, so empty
        /// sections keep their spacing. Grouped cells use fixed column classes with groupedStyle,
        /// and per-copy cells use singleClass and singleStyle. Unlike the quick view, every section
        /// here, including the extra deck, follows IsGroupedDeck.
        /// </summary>
        private void RenderDeckViewGroup(RenderTreeBuilder builder, int sequence, string columnStyle, bool visible,
            string panelClass, string panelStyle, IEnumerable<DeckCard> cards,
            string groupedStyle, string singleClass, string singleStyle)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-md");
            builder.AddAttribute(4, "style", columnStyle);
            if (visible)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", panelClass);
                builder.AddAttribute(7, "style", panelStyle);
                // Read once before the loop, because the property reads DeckCard and Deck on every
                // access.
                bool grouped = IsGroupedDeck;
                foreach (var deckCard in cards)
                {
                    if (grouped)
                    {
                        RenderDeckViewCard(builder, 8, deckCard.Card, deckCard.Count, "col-sm-1 col-2", groupedStyle);
                    }
                    else
                    {
                        for (int i = 0; i < deckCard.Count; i++)
                        {
                            // Cards is enumerated only when visible is true. That keeps a null
                            // SideCards from being looped over, since its visible flag is false.
                            RenderDeckViewCard(builder, 9, deckCard.Card, null, singleClass, singleStyle);
                        }
                    }
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same shape as the quick-view cell, but it uses CardViewDeckView and has no click
        /// handler, so the wide view does not open the card dialog.
        /// </summary>
        private void RenderDeckViewCard(RenderTreeBuilder builder, int sequence, Card card, int? count, string cssClass, string style)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "style", style);
            builder.OpenComponent<CardViewDeckView>(3);
            builder.AddAttribute(4, "GameplayRarity", Deck.GameplayType.Slug);
            builder.AddAttribute(5, "Card", card);
            if (count.HasValue)
            {
                builder.AddAttribute(6, "NumberOfCard", count.Value);
            }
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The content fragment reads currentCard each time it renders, which is why OpenModal
        /// assigns the card before opening the dialog. The Close button inside runs CloseModal.
        /// </summary>
        private void RenderCardDialog(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ModalDialog>(0);
            builder.AddAttribute(1, "OverlayOpacity", _overlayOpacity);
            builder.AddAttribute(2, "Width", _modalWitdth);
            builder.AddAttribute(3, "CloseOnOverlayClick", _modalCloseOnClick);
            builder.AddAttribute(4, "CloseOnEscapeKey", _modalCloseOnEsc);
            builder.AddAttribute(5, "Focus", _modalFocus);
            builder.AddAttribute(6, "Animate", _modalAnimate);
            builder.AddAttribute(7, "Centered", _modalCentered);
            builder.AddAttribute(8, "ShowCloseButton", _modalShowClose);
            builder.AddAttribute(9, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(0, "h4");
                header.AddContent(1, IsSelroRel ? "Card Information" : "Thông tin lá bài");
                header.CloseElement();
            }));
            builder.AddAttribute(10, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "container-fluid");
                content.AddAttribute(2, "style", "padding:4px");
                content.OpenElement(3, "div");
                content.AddAttribute(4, "class", "row pb-2");
                content.AddAttribute(5, "style", "height: 78vh;overflow-y:scroll;overflow-x:hidden;");
                content.OpenElement(6, "div");
                content.AddAttribute(7, "class", "col");
                content.AddAttribute(8, "style", "padding: 5px;");
                content.OpenComponent<CardModal>(9);
                content.AddAttribute(10, "GameplayRarity", Deck.GameplayType.Slug);
                content.AddAttribute(11, "Card", currentCard);
                content.CloseComponent();
                content.OpenElement(12, "div");
                content.AddAttribute(13, "class", "row");
                content.OpenElement(14, "div");
                content.AddAttribute(15, "class", "col");
                content.OpenElement(16, "button");
                content.AddAttribute(17, "class", "btn btn-secondary btn-block");
                content.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
                content.AddContent(19, CloseText);
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            // Stores the created ModalDialog in _dialog. OpenModal, CloseModal and ShowToggle all
            // depend on this capture having happened.
            builder.AddComponentReferenceCapture(11, value => _dialog = (ModalDialog)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The EditForm is bound to Deck with data-annotation validation. Its OnValidSubmit runs
        /// Delete, so the deck is removed only if validation passes. The button below the form only
        /// closes the dialog.
        /// </summary>
        private void RenderDeleteDialog(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ModalDialog>(0);
            builder.AddAttribute(1, "OverlayOpacity", _overlayOpacity);
            builder.AddAttribute(2, "Width", _modalWitdth / 2);
            builder.AddAttribute(3, "CloseOnOverlayClick", _modalCloseOnClick);
            builder.AddAttribute(4, "CloseOnEscapeKey", _modalCloseOnEsc);
            builder.AddAttribute(5, "Focus", _modalFocus);
            builder.AddAttribute(6, "Animate", _modalAnimate);
            builder.AddAttribute(7, "Centered", _modalCentered);
            builder.AddAttribute(8, "ShowCloseButton", false);
            builder.AddAttribute(9, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "container-fluid");
                content.OpenElement(2, "div");
                content.AddAttribute(3, "class", "row pb-2");
                content.AddAttribute(4, "style", " overflow: scroll; max-height: 80vh;");
                content.OpenElement(5, "div");
                content.AddAttribute(6, "class", "col-md");
                content.OpenComponent<EditForm>(7);
                content.AddAttribute(8, "Model", Deck);
                content.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Delete));
                content.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenComponent<DataAnnotationsValidator>(0);
                    form.CloseComponent();
                    form.OpenComponent<ValidationSummary>(1);
                    form.CloseComponent();
                    // Added as raw markup. The submit button in the second block sits inside the
                    // EditForm's form element, so clicking it submits that form.
                    form.AddMarkupContent(2, "<div class=\"row\"><div class=\"col-md text-center\"><p>Bạn có chắc là muốn xoá deck này không?</p></div></div>\n                        <br>\n                        ");
                    form.AddMarkupContent(3, "<div class=\"row\"><div class=\"col-md text-center\"><button type=\"submit\" class=\"btn btn-danger btn-block\">Có, tôi muốn xoá deck này</button></div></div>\n                        <br>");
                }));
                content.CloseComponent();
                content.OpenElement(11, "div");
                content.AddAttribute(12, "class", "row");
                content.OpenElement(13, "div");
                content.AddAttribute(14, "class", "col-md");
                content.OpenElement(15, "button");
                content.AddAttribute(16, "class", "btn btn-secondary btn-block");
                content.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelDeleteDialog));
                content.AddMarkupContent(18, "Không, tôi không muốn xoá");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            // Stores the delete dialog in _dialogDelete, which OpenDeleteDialog and
            // CancelDeleteDialog require.
            builder.AddComponentReferenceCapture(10, value => _dialogDelete = (ModalDialog)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Opens the confirmation dialog and then asks for a re-render, so the component reflects
        /// the dialog's open state.
        /// </summary>
        async Task OpenDeleteDialog()
        {
            await _dialogDelete.Open();
            StateHasChanged();
        }

        /// <summary>
        /// Toggles IsDownloading. The first click shows the Preloader, and a second click before
        /// GetData resets the flag hides it again.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading)
            {
                IsDownloading = false;
                return;
            }
            IsDownloading = true;
        }
        /// <summary>
        /// Flips IsShow only while the card dialog is closed. A click that reaches the quick view
        /// while the dialog is open leaves IsShow as it is.
        /// </summary>
        public void ShowToggle()
        {
            if (IsShow == true)
            {
                if (_dialog.IsOpen == false)
                {
                    IsShow = false;
                }
            }
            else
            {
                if (_dialog.IsOpen == false)
                {
                    IsShow = true;
                }
            }

        }

        /// <summary>
        /// Runs in order: choose the labels, raise IsLoadding, copy the player name, archetype,
        /// skill and gameplay from Deck, fetch and build the card model, set the padding, then
        /// clear both flags. Deck.CustomUser and Deck.GameplayType must be non-null. If the fetch
        /// throws, IsLoadding stays true and the spinner remains.
        /// </summary>
        public async Task GetData()
        {
            this.EditText = IsSelroRel ? "Edit" : "Chỉnh sửa";
            this.DeleteText = IsSelroRel ? "Delete" : "Xoá";
            this.LoadingText = IsSelroRel ? "Loading..." : "Đợi tí xíu...";
            this.CreateComboText = IsSelroRel ? "Create Combo" : "Tạo Combo";
            CloseText = IsSelroRel ? "Close" : "Đóng";
            IsLoadding = true;

            PlayerName = Deck.CustomUser.ShowName;
            this.Archetype = Deck.DeckArchetype;
            this.Skill = Deck.CharacterSkill;
            this.Gameplay = Deck.GameplayType;

            var listCards = await _cardService.GetListCardByDeckId(Deck.Id);

            // GetDeckCard combines the fetched cards with the deck's main and side id lists. It
            // produces the MainCards, ExtraCards and SideCards lists and the counts that the
            // render helpers read.
            DeckCard = listCards.GetDeckCard(Deck.CardIDList, Deck.SideDeckCardIDList);

            containerPadding = "0";
            // The match is case-insensitive on the gameplay name. A Duel Links deck with 25 to 30
            // main cards gets the padding 0 27px. For example, 28 cards match, while 24 or 31 keep
            // 0.
            if (Gameplay.Name.ToLower() == "duel links" && DeckCard.MainDeckCount <= 30 && DeckCard.MainDeckCount > 24)
            {
                containerPadding = "0 27px";
            }
            IsLoadding = false;
            IsDownloading = false;
        }

        /// <summary>
        /// Remembers the Deck that was last loaded. If the parent passes the same Deck again, as
        /// compared by ==, GetData is skipped, so a re-render does not fetch the cards again.
        /// </summary>
        private Deck loadedDeck;
        protected override async Task OnParametersSetAsync()
        {
            if (loadedDeck == Deck) return;
            loadedDeck = Deck;
            await GetData();
        }

        /// <summary>
        /// Asks the JavaScript function GetScreenWidth for the width. The card dialog opens only
        /// below 768, so on wider screens a click does nothing. currentCard is set before Open so
        /// the dialog shows the clicked card.
        /// </summary>
        public async Task OpenModal(Card card)
        {
            if (await JSRuntime.InvokeAsync<double>("GetScreenWidth") < 768)
            {
                this.currentCard = card;
                this.IsShow = true;
                await _dialog.Open();
            }
        }

        /// <summary>
        /// Closes the card dialog through its captured reference.
        /// </summary>
        public async Task CloseModal()
        {
            await _dialog.Close();
        }

        /// <summary>
        /// Calls the JavaScript function removeBackDrop, which the skill link runs on click.
        /// </summary>
        public async Task removeBackDrop()
        {
            await JSRuntime.InvokeVoidAsync("removeBackDrop");
        }

        /// <summary>
        /// Clears three related objects on Deck before handing it to DeleteDeck. This changes the
        /// component's own instance too. It then decrements the user's DeckCount, saves the new
        /// count, calls RemoveSingleUserByEmail, calls the JavaScript function UserDeleteDeck and
        /// closes the dialog. If any awaited call throws, the steps after it do not run.
        /// </summary>
        async Task Delete()
        {
            Deck.CharacterSkill = null;
            Deck.CustomUser = null;
            Deck.DeckArchetype = null;
            await _deckService.DeleteDeck(Deck);
            User.DeckCount--;
            await _userService.UpdateUserDeck(User.Id, User.DeckCount);
            await _userService.RemoveSingleUserByEmail(User.Email);
            await JSRuntime.InvokeVoidAsync("UserDeleteDeck");
            await CancelDeleteDialog();
        }
        /// <summary>
        /// Closes the delete dialog. It is used by the cancel button and at the end of Delete.
        /// </summary>
        async Task CancelDeleteDialog()
        {
            await _dialogDelete.Close();
        }

    }
}
