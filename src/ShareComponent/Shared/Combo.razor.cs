/*
 * Blazor component that shows a recorded combo on a play board and lets signed-in users create or
 * edit one. OnParametersSetAsync picks the combo from one of three sources: the persisted
 * prerender state, a lookup by ComboId, or a break-down lookup by Archetype and Gameplay. It then
 * loads the signed-in user and fills the page title and meta tags through ShowSEO.
 * OnAfterRenderAsync runs on the first interactive render, repeats the lookup if no combo has been
 * loaded yet, and hands DeckId and the board JSON to the JavaScript initBoard function. SaveCombo
 * reads the board state back from JavaScript, saves it through the combo service and keeps the
 * returned combo as the current item. Persist, registered for the prerender-to-interactive
 * handoff, stores the combo and user under keys derived from ComboId, and OnParametersSetAsync
 * reads them back.
 */
using System;
using System.Text.Json;
using InterfaceService.Services;
using YGOVN2.Shared;
using Majorsoft.Blazor.Components.Loading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Built directly on ComponentBase with a hand-written BuildRenderTree, so all markup comes
    /// from that method and the lifecycle overrides below. IDisposable is implemented only to drop
    /// the state-persistence registration.
    /// </summary>
    public class Combo : ComponentBase, IDisposable
    {
        #region Prop
        [Inject]
        IAuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject]
        PersistentComponentState ApplicationState { get; set; }
        [Inject]
        IUserService userService { get; set; }
        [Inject]
        IComboService comboService { get; set; }
        [Inject]
        NavigationManager NavigationManager { get; set; }
        [Inject]
        IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Starts as an empty combo rather than null, so the "Id is 0" checks throughout the class
        /// treat a fresh component as the create case until a lookup replaces it.
        /// </summary>
        public YGOVN2.Shared.Combo CurrentItem = new YGOVN2.Shared.Combo();
        /// <summary>
        /// Starts as an empty user so that User.Id and User.NickName can be read in SaveCombo and
        /// rendering before or without a successful lookup; it is only replaced when the visitor is
        /// authenticated or state is restored.
        /// </summary>
        public YGOVN2.Shared.CustomUser User = new YGOVN2.Shared.CustomUser();
        public AuthenticationState authentication;
        /// <summary>
        /// Title, Description and Keywords are filled once by ShowSEO; an empty Title also
        /// suppresses the title and metadata components in BuildRenderTree.
        /// </summary>
        public string Title;
        public string Description;
        public string Keywords;
        [Parameter]
        public bool IsEdit { get; set; }
        [Parameter]
        public bool IsDetailsPage { get; set; }
        [Parameter]
        public bool HideLinkDeck { get; set; }
        /// <summary>
        /// A non-zero ComboId means "load this saved combo"; it also forms the persisted-state
        /// keys, so each combo id gets its own pair of entries.
        /// </summary>
        [Parameter]
        public int ComboId { get; set; }
        [Parameter]
        public int DeckId { get; set; }
        [Parameter]
        public string Archetype { get; set; }
        [Parameter]
        public string Gameplay { get; set; }
        /// <summary>
        /// Chooses between the two label sets used in ShowSEO and BuildRenderTree; it is recomputed
        /// from the current URI on every parameter set.
        /// </summary>
        public bool IsMetaDuelist;
        #endregion
        #region Func
        /// <summary>
        /// Returns the board JSON only for a combo that has an id and a parsed board, and an empty
        /// string otherwise. For example, a new combo (Id 0) passes an empty string to initBoard
        /// even if Board was somehow set, and a saved combo with Id 7 and a board passes the raw
        /// text of its root element.
        /// </summary>
        public string ComboJson => (CurrentItem?.Id ?? 0) != 0 && CurrentItem.Board?.RootElement != null? CurrentItem.Board.RootElement.GetRawText() : string.Empty;
        /// <summary>
        /// With ComboId 42 the two keys are "Combo-42" and "Combo-User-42"; distinct keys keep the
        /// combo and its user from overwriting each other in the persisted state.
        /// </summary>
        public string ComboKey => $"Combo-{ComboId}";
        public string ComboUserKey => $"Combo-User-{ComboId}";
        /// <summary>
        /// Holds the registration for Persist so it can be replaced on each parameter set and
        /// released in Dispose.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;
        /// <summary>
        /// Invoked by the persistent state service when it collects state at the end of
        /// prerendering. It writes the current combo and user as JSON so that the next
        /// OnParametersSetAsync can restore them without repeating the service calls.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(ComboKey, CurrentItem);
            ApplicationState.PersistAsJson(ComboUserKey, User);
            return Task.CompletedTask;
        }
        /// <summary>
        /// The board state lives in JavaScript, so it is pulled out first and parsed into a
        /// JsonDocument before the owner and deck fields are stamped onto the combo. The saved
        /// combo returned by the service replaces CurrentItem, so a newly created combo gets its id
        /// here. Any exception, including invalid JSON from the export or a failed service call, is
        /// swallowed and reported only through the SomethingWentWrong script function. In that case
        /// CurrentItem keeps whatever fields were already assigned before the failure.
        /// </summary>
        public async Task SaveCombo()
        {
            try
            {
                var result = await JSRuntime.InvokeAsync<string>("board.exportState", "json");
                CurrentItem.Board = JsonDocument.Parse(result);
                // Owner and deck are taken from the component at save time, so a save always
                // records the currently loaded User and the DeckId parameter, whatever the combo
                // held before.
                CurrentItem.CustomUserId = User.Id;
                CurrentItem.DeckId = DeckId;
                CurrentItem.CustomUserName = User.NickName;
                CurrentItem = await comboService.SaveCombo(CurrentItem);
                // Runs only after the service call returns without throwing, so the success notice
                // never appears for a failed save.
                await JSRuntime.InvokeVoidAsync("AddingSuccess");
            }
            catch (Exception ex)
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
        }
        protected async override Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // Releases any earlier registration before registering again, so repeated parameter
            // updates don't stack several Persist callbacks on the same component.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // Restoration needs both entries; if either is absent the method falls through to the
            // normal loading path. On a successful restore the authentication check below is
            // skipped, and User comes only from the persisted copy.
            if (ApplicationState.TryTakeFromJson<YGOVN2.Shared.Combo>(ComboKey, out var restored) && ApplicationState.TryTakeFromJson<YGOVN2.Shared.CustomUser>(ComboUserKey, out var user))
            {
                CurrentItem = restored;
                User = user;
                ShowSEO();
                return;
            }
            // Fetches by id only while no combo with an id is loaded, so later parameter updates
            // don't reload a combo already in memory. Example: ComboId 12 with an empty
            // CurrentItem triggers GetComboById(12), and a null result or one with Id 0 redirects
            // to /404.
            if ((CurrentItem?.Id ?? 0) == 0 && ComboId != 0)
            {
                CurrentItem = await comboService.GetComboById(ComboId);
                if ((CurrentItem?.Id ?? 0) == 0)
                {
                    NavigationManager.NavigateTo("/404", false);
                }
            }
            //Break Down custom
            else if ((CurrentItem?.Id ?? 0) == 0 && !String.IsNullOrWhiteSpace(Archetype) && !string.IsNullOrWhiteSpace(Gameplay))
            {
                // Used when there is no ComboId but both Archetype and Gameplay are given. A
                // missing break-down is not an error here: it falls back to a fresh empty combo,
                // which renders only in edit mode.
                CurrentItem = await comboService.GetBreakDownComboByArchetypeGameplay(Archetype, Gameplay);
                if((CurrentItem?.Id ?? 0) == 0)
                {
                    CurrentItem = new YGOVN2.Shared.Combo();
                }
            }
            // Runs before the user lookup because the title depends only on the combo, IsEdit and
            // IsDetailsPage.
            ShowSEO();
            //Check permision
            (bool isAuthenticated, string email) = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            if (isAuthenticated)
            {
                User = await userService.GetSingleUserByEmail(email);
            }
            else if (IsEdit)
            {
                NavigationManager.NavigateTo("/404", false);
            }
        }
        /// <summary>
        /// Explicit interface implementation, called by the framework when the component is
        /// removed, so the Persist callback is not kept registered after the component is gone.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
        /// <summary>
        /// Does nothing once Title has a value, so the first call to produce a title wins and later
        /// calls from OnParametersSetAsync or OnAfterRenderAsync don't overwrite it. The create
        /// case is a combo with Id 0 and IsEdit true, the edit case is a combo with an id and
        /// IsEdit true, and the details case is a combo with an id shown with IsDetailsPage true.
        /// </summary>
        public void ShowSEO()
        {
            if(String.IsNullOrWhiteSpace(Title))
            {
                var isCreate = (CurrentItem?.Id ?? 0) == 0;
                if (isCreate && IsEdit)
                {
                    Title = IsMetaDuelist ? "Create Combo" : "Tạo Combo";
                    Description = Title;
                }
                else if (!isCreate && IsEdit)
                {
                    Title = IsMetaDuelist ? "Edit Combo" : "Chỉnh sửa Combo";
                    Description = Title;
                }
                else if(!isCreate && !IsEdit && IsDetailsPage) 
                {
                    // Example: combo 5 named "Opening" by user "Ann" gives "Combo #5 - Opening -
                    // Duelist: Ann", which also serves as the description.
                    Title = $"Combo #{CurrentItem.Id} - {CurrentItem.Name} - Duelist: {CurrentItem.CustomUserName}";
                    Description = Title;
                }
                // Set whenever Title was empty on entry, even if no branch above matched. In that
                // case Title stays empty, so the title components are skipped and the next call
                // runs the whole calculation again.
                Keywords = "combo, yugioh combo, combo deck, deck combo, " +Title;
            }
        }
        /// <summary>
        /// Work is limited to the first render, so initBoard is called once per component instance,
        /// after the board markup has been written to the page.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Repeats the same loading rules as OnParametersSetAsync for the case where the
                // combo still has no id at this point. When nothing is found, ComboId again leads
                // to /404, while the archetype and gameplay path falls back to an empty combo.
                var isCreate = (CurrentItem?.Id ?? 0) == 0;
                if (isCreate && ComboId != 0)
                {
                    CurrentItem = await comboService.GetComboById(ComboId);
                    if ((CurrentItem?.Id ?? 0) == 0)
                    {
                        NavigationManager.NavigateTo("/404", false);
                    }
                }
                else if (isCreate && !string.IsNullOrWhiteSpace(Archetype) && !string.IsNullOrWhiteSpace(Gameplay))
                {
                    CurrentItem = await comboService.GetBreakDownComboByArchetypeGameplay(Archetype, Gameplay);
                    if ((CurrentItem?.Id ?? 0) == 0)
                    {
                        CurrentItem = new YGOVN2.Shared.Combo();
                    }
                }
                // Called again because the title may still be empty if the combo was only loaded
                // just above.
                ShowSEO();
                // DeckId and the board JSON are handed to the script here. A new combo passes an
                // empty JSON string, as computed by ComboJson.
                await JSRuntime.InvokeVoidAsync("initBoard", DeckId, ComboJson);
            }
        }
        #endregion
        #region Render
        /// <summary>
        /// Sequence numbers are constants tied to each source position and are used by the renderer
        /// to diff frames. When editing, keep each one unique and unchanged for the same call,
        /// rather than computing them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The title and metadata components are emitted only after ShowSEO has produced a
            // title.
            if (!string.IsNullOrWhiteSpace(Title))
            {
                builder.OpenComponent<YGOTitle>(0);
                builder.AddComponentParameter(1, "Title", Title);
                builder.CloseComponent();
                builder.AddMarkupContent(2, "\n    ");
                builder.OpenComponent<MetaData>(3);
                builder.AddComponentParameter(4, "Title", Title);
                builder.AddComponentParameter(5, "Description", Description);
                builder.AddComponentParameter(6, "Keywords", Keywords);
                builder.CloseComponent();
            }
            // The whole board appears only for a loaded combo, or for any combo (even an empty
            // one) in edit mode. A missing combo in view mode therefore renders nothing beyond the
            // title.
            if (CurrentItem != null && (CurrentItem.Id != 0 || IsEdit))
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "row");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col-12");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "row mt-5");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "col-12 text-center");
                if (IsEdit)
                {
                    // In edit mode the deck link appears only when the combo already belongs to a
                    // deck; it always points at the combo's own DeckId, not the DeckId parameter.
                    if (CurrentItem.DeckId != 0)
                    {
                        builder.OpenElement(15, "div");
                        builder.AddAttribute(16, "class", "row");
                        builder.OpenElement(17, "div");
                        builder.AddAttribute(18, "class", "col-12");
                        builder.AddAttribute(19, "style", "text-align: right;");
                        builder.OpenElement(20, "a");
                        builder.AddAttribute(21, "class", "btn btn-primary");
                        builder.AddAttribute(22, "href", "/deck/details/" + CurrentItem.DeckId.ToString());
                        builder.AddContent(23, IsMetaDuelist ? "See Deck" : "Xem Deck");
                        builder.AddContent(24, " #");
                        builder.AddContent(25, CurrentItem.DeckId);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.OpenElement(26, "input");
                    builder.AddAttribute(27, "class", "form-control w-100");
                    builder.AddAttribute(28, "required");
                    builder.AddAttribute(29, "placeholder", IsMetaDuelist ? "Combo Name" : "Tên Combo");
                    // The name is formatted as the value, and an onchange binder writes the typed
                    // text back into CurrentItem.Name. SetUpdatesAttributeName tells the renderer
                    // that this event updates the value attribute, so the text the user typed
                    // isn't reset on the next diff.
                    builder.AddAttribute(30, "value", BindConverter.FormatValue(CurrentItem.Name));
                    builder.AddAttribute(31, "onchange", EventCallback.Factory.CreateBinder(this, value => CurrentItem.Name = value, CurrentItem.Name));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.AddMarkupContent(32, "\n                        ");
                    // The save button is wrapped in AuthorizeView with no roles, so only
                    // authenticated users see it. Anonymous users already reach /404 from
                    // OnParametersSetAsync when IsEdit is set.
                    builder.OpenComponent<AuthorizeView>(33);
                    builder.AddAttribute(34, "Authorized", (RenderFragment<AuthenticationState>)(context => saveBuilder =>
                    {
                        saveBuilder.OpenComponent<LoadingButton>(35);
                        saveBuilder.AddComponentParameter(36, "class", "btn btn-primary mt-3");
                        saveBuilder.AddComponentParameter(37, "Type", ButtonTypes.Button);
                        // The click handler is SaveCombo, and LoadingButton swaps in
                        // LoadingContent while that task runs.
                        saveBuilder.AddComponentParameter(38, "OnClicked", EventCallback.Factory.Create(this, SaveCombo));
                        saveBuilder.AddAttribute(39, "Content", (RenderFragment)(contentBuilder =>
                        {
                            contentBuilder.AddMarkupContent(40, "<i class=\"ci-add-circle\"></i> ");
                            contentBuilder.AddContent(41, IsMetaDuelist ? "Save Record" : "Lưu lại Combo");
                        }));
                        saveBuilder.AddAttribute(42, "LoadingContent", (RenderFragment)(contentBuilder =>
                        {
                            contentBuilder.AddMarkupContent(43, "<i class=\"fa fa-spinner fa-spin\"></i> ");
                            contentBuilder.AddContent(44, IsMetaDuelist ? "Loading" : "Đợi tí xíu...");
                        }));
                        saveBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();
                }
                else
                {
                    // View mode shows the name as a heading; the deck, edit and moderator links
                    // below are all inside the DeckId check, so a combo with no deck shows none of
                    // them.
                    builder.OpenElement(45, "h4");
                    builder.AddContent(46, CurrentItem.Name);
                    builder.CloseElement();
                    if (CurrentItem.DeckId != 0)
                    {
                        builder.OpenElement(47, "div");
                        builder.AddAttribute(48, "class", "row");
                        builder.OpenElement(49, "div");
                        builder.AddAttribute(50, "class", "col-12");
                        builder.AddAttribute(51, "style", "text-align: right;");
                        if (!HideLinkDeck)
                        {
                            builder.OpenElement(52, "a");
                            builder.AddAttribute(53, "class", "btn btn-primary");
                            builder.AddAttribute(54, "target", "_top");
                            builder.AddAttribute(55, "href", "/deck/details/" + CurrentItem.DeckId.ToString());
                            builder.AddContent(56, IsMetaDuelist ? "See Deck" : "Xem Deck");
                            builder.AddContent(57, " #");
                            builder.AddContent(58, CurrentItem.DeckId);
                            builder.CloseElement();
                        }
                        // The owner is matched by comparing the combo's CustomUserId with the
                        // loaded user's id. The owner gets a direct edit link, and everyone else
                        // goes through the role check below.
                        if (CurrentItem.CustomUserId == User?.Id)
                        {
                            builder.OpenElement(59, "a");
                            builder.AddAttribute(60, "class", "btn btn-secondary");
                            builder.AddAttribute(61, "target", "_top");
                            builder.AddAttribute(62, "href", "/combo/edit/" + CurrentItem.Id.ToString());
                            builder.AddContent(63, IsMetaDuelist ? "Edit" : "Chỉnh sửa");
                            builder.CloseElement();
                        }
                        else
                        {
                            // Non-owners see the edit link only if they hold the Administrator or
                            // Moderator role, as listed in the Roles parameter.
                            builder.OpenComponent<AuthorizeView>(64);
                            builder.AddComponentParameter(65, "Roles", "Administrator,Moderator");
                            builder.AddAttribute(66, "Authorized", (RenderFragment<AuthenticationState>)(context => editBuilder =>
                            {
                                editBuilder.OpenElement(67, "a");
                                editBuilder.AddAttribute(68, "class", "btn btn-secondary");
                                editBuilder.AddAttribute(69, "target", "_top");
                                editBuilder.AddAttribute(70, "href", "/combo/edit/" + CurrentItem.Id.ToString());
                                editBuilder.AddContent(71, IsMetaDuelist ? "Edit" : "Chỉnh sửa");
                                editBuilder.CloseElement();
                            }));
                            builder.CloseComponent();
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(72, "\n            ");
                // From here on the board layout is static markup, apart from a few localized
                // labels and the edit-only controls. Its ids, classes and data-order or
                // data-position attributes are not read anywhere in this class.
                builder.OpenElement(73, "div");
                builder.AddAttribute(74, "class", "play-board-container");
                builder.OpenElement(75, "div");
                builder.AddAttribute(76, "id", "playtest");
                builder.AddAttribute(77, "class", "play-board");
                builder.AddAttribute(78, "x-title", "Play test Alpha");
                builder.OpenElement(79, "div");
                builder.AddAttribute(80, "class", "game-board");
                builder.AddAttribute(81, "id", "game-board");
                builder.AddMarkupContent(82, "<div class=\"game-resource hidden\"><audio class=\"animation-sound declare-sound-effect\" src=\"sound/declare-sound-effect.mp3\"></audio>\n                            <audio class=\"animation-sound reveal-sound-effect\" src=\"sound/reveal-sound-effect.mp3\"></audio>\n                            <audio class=\"animation-sound target-sound-effect\" src=\"sound/target-sound-effect.mp3\"></audio>\n                            <audio class=\"animation-sound phase-sound-effect\" src=\"sound/phase-sound-effect.mp3\"></audio></div>\n                        ");
                builder.OpenElement(83, "div");
                builder.AddAttribute(84, "class", "row actions");
                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "class", "col col-12 action-btns");
                // The "Start Again" button appears only in edit mode and only for authenticated
                // users; it carries the id "new" and has no C# handler.
                if (IsEdit)
                {
                    builder.OpenComponent<AuthorizeView>(87);
                    builder.AddAttribute(88, "Authorized", (RenderFragment<AuthenticationState>)(context => newBuilder =>
                    {
                        newBuilder.OpenElement(89, "input");
                        newBuilder.AddAttribute(90, "type", "button");
                        newBuilder.AddAttribute(91, "value", IsMetaDuelist ? "Start Again" : "Bắt đầu lại");
                        newBuilder.AddAttribute(92, "id", "new");
                        newBuilder.CloseElement();
                    }));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.AddMarkupContent(93, "\n                            <div class=\"tools col col-12\"></div>");
                builder.CloseElement();
                builder.AddMarkupContent(94, "\n                        ");
                builder.AddMarkupContent(95, "<div class=\"card-slot-row row\"><div class=\"col-2\"></div>\n                            <div class=\"phase-slot col-8\"><div class=\"phase-container\"><input type=\"button\" class=\"phase-btn sp stand-by  rounded-circle\" title=\"Draw Phase\" value=\"dp\">\n                                    <input type=\"button\" class=\"phase-btn sp stand-by rounded-circle\" title=\"Stand By\" value=\"sp\">\n                                    <input type=\"button\" class=\"phase-btn m1 stand-by  rounded-circle\" title=\"Main Phase 1\" value=\"m1\">\n                                    <input type=\"button\" class=\"phase-btn bp stand-by rounded-circle\" title=\"Battle Phase\" value=\"bp\">\n                                    <input type=\"button\" class=\"phase-btn m2 stand-by  rounded-circle\" title=\"Main Phase 2\" value=\"m2\">\n                                    <input type=\"button\" class=\"phase-btn ep stand-by rounded-circle\" title=\"End Phase\" value=\"ep\"></div></div>\n                            <div class=\"col-2\"></div></div>\n                        ");
                builder.AddMarkupContent(96, "<div class=\"card-slot-row\"><div class=\"holder-slot no-card-slot\"></div>\n                            <div class=\"holder-slot no-card-slot\"></div>\n                            <div class=\"holder-slot card-slot summon-slot summonex-slot summonex1-slot\" data-order=\"exss1\" data-position=\"summon\"></div>\n                            <div class=\"holder-slot no-card-slot\"></div>\n                            <div class=\"holder-slot card-slot summon-slot summonex-slot summonex2-slot\" data-order=\"exss2\" data-position=\"summon\"></div>\n                            <div class=\"holder-slot no-card-slot\"></div>\n\n                            <div class=\"holder-slot card-slot banish card-collection-slot\" id=\"banish-slot\"><div class=\"collection-count\"><div></div></div>\n                                <em class=\"ddescription\">Banished</em></div></div>\n                        ");
                builder.AddMarkupContent(97, "<div class=\"card-slot-row\" id=\"field\"><div class=\"holder-slot card-slot moitruong fz-slot\" data-order=\"fz1\" data-position=\"fz\"><p class=\"description\">Field Zone</p></div>\n                            <div class=\"holder-slot card-slot summon-slot summon1-slot\" data-order=\"ss1\" data-position=\"summon\"></div>\n                            <div class=\"holder-slot card-slot summon-slot summon2-slot\" data-order=\"ss2\" data-position=\"summon\"></div>\n                            <div class=\"holder-slot card-slot summon-slot summon3-slot\" id=\"center-m-z\" data-order=\"ss3\" data-position=\"summon\"></div>\n                            <div class=\"holder-slot card-slot summon-slot summon4-slot\" data-order=\"ss4\" data-position=\"summon\"></div>\n                            <div class=\"holder-slot card-slot summon-slot summon5-slot\" data-order=\"ss5\" data-position=\"summon\"></div>\n\n                            <div class=\"holder-slot card-slot graveyard card-collection-slot\" id=\"graveyard-slot\"><p class=\"description\">Graveyard</p>\n                                <div class=\"collection-count\"><div></div></div>\n                                <em class=\"ddescription\">Graveyard</em></div></div>\n                        ");
                builder.AddMarkupContent(98, "<div class=\"card-slot-row\"><div class=\"holder-slot card-slot card-collection-slot exdeck\" id=\"extra-deck-slot\"><div class=\"collection-count\"><div></div></div>\n                                <em class=\"ddescription\">Ex Deck</em></div>\n                            <div class=\"holder-slot card-slot st-slot st1-slot\" data-order=\"st1\" data-position=\"st\"></div>\n                            <div class=\"holder-slot card-slot st-slot st2-slot\" data-order=\"st2\" data-position=\"st\"></div>\n                            <div class=\"holder-slot card-slot st-slot st3-slot\" data-order=\"st3\" data-position=\"st\"></div>\n                            <div class=\"holder-slot card-slot st-slot st4-slot\" data-order=\"st4\" data-position=\"st\"></div>\n                            <div class=\"holder-slot card-slot st-slot st5-slot\" data-order=\"st5\" data-position=\"st\"></div>\n\n                            <div class=\"holder-slot card-slot card-collection-slot deck\" id=\"deck-slot\"><div class=\"collection-count\"><div></div></div>\n                                <em class=\"ddescription\">Deck</em></div></div>\n                        ");
                builder.AddMarkupContent(99, "<div id=\"hand\"><div class=\"hand-board\" id=\"hand-board\"></div></div>\n                        ");
                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "simulator-water-mark");
                builder.OpenElement(102, "p");
                // The literal "@" is part of the visible text, since AddContent writes plain text
                // rather than Razor syntax.
                builder.AddContent(103, "@Powered by ");
                builder.OpenElement(104, "a");
                // An external link opened in a new tab, whose label switches with IsMetaDuelist.
                builder.AddAttribute(105, "href", "https://simulator-source.example/yugioh-simulator");
                builder.AddAttribute(106, "target", "_blank");
                builder.AddContent(107, IsMetaDuelist ? "Meta Duelist" : "YGO Việt Nam");
                builder.AddContent(108, " Simulator");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(109, "\n                ");
                builder.OpenElement(110, "aside");
                builder.AddAttribute(111, "class", "play-board-side");
                builder.OpenElement(112, "div");
                builder.AddAttribute(113, "class", "log-message-container");
                builder.OpenElement(114, "div");
                builder.AddAttribute(115, "class", "log-message-header");
                builder.AddMarkupContent(116, "<h4 class=\"log-title\"><i class=\"fas fa-info-circle\" aria-hidden=\"true\"></i>\n                                Log\n                            </h4>");
                // The record start and stop links are added only in edit mode; the stop link
                // starts with the hidden class. None of these links has a C# handler, since each
                // uses a javascript:void(0) href.
                if (IsEdit)
                {
                    builder.OpenElement(117, "a");
                    builder.AddAttribute(118, "class", "start-record-button");
                    builder.AddAttribute(119, "href", "javascript:void(0)");
                    builder.AddAttribute(120, "title", "Record");
                    builder.AddMarkupContent(121, "<i class=\"fas fa-play-circle\"></i>\n                                    ");
                    builder.AddContent(122, IsMetaDuelist ? "Start" : "Bắt đầu");
                    builder.CloseElement();
                    builder.OpenElement(123, "a");
                    builder.AddAttribute(124, "class", "stop-record-button hidden");
                    builder.AddAttribute(125, "href", "javascript:void(0)");
                    builder.AddAttribute(126, "title", "Stop");
                    builder.AddMarkupContent(127, "<i class=\"fas fa-stop-circle\"></i>\n                                    ");
                    builder.AddContent(128, IsMetaDuelist ? "Stop" : "Dừng lại");
                    builder.CloseElement();
                }
                // Replay, pause and resume are rendered in both modes; pause and resume start
                // hidden.
                builder.OpenElement(129, "a");
                builder.AddAttribute(130, "class", "replay-button");
                builder.AddAttribute(131, "href", "javascript:void(0)");
                builder.AddAttribute(132, "title", "Replay");
                builder.AddMarkupContent(133, "<i class=\"fas fa-play-circle\"></i>\n                                ");
                builder.AddContent(134, IsMetaDuelist ? "Play" : "Chạy Combo");
                builder.CloseElement();
                builder.AddMarkupContent(135, "\n\n                            ");
                builder.OpenElement(136, "a");
                builder.AddAttribute(137, "class", "pause-button hidden");
                builder.AddAttribute(138, "href", "javascript:void(0)");
                builder.AddAttribute(139, "title", "Pause");
                builder.AddMarkupContent(140, "<i class=\"fas fa-pause\"></i>\n                                ");
                builder.AddContent(141, IsMetaDuelist ? "Pause" : "Tạm ngừng");
                builder.CloseElement();
                builder.AddMarkupContent(142, "\n\n                            ");
                builder.OpenElement(143, "a");
                builder.AddAttribute(144, "class", "resume-button hidden");
                builder.AddAttribute(145, "href", "javascript:void(0)");
                builder.AddAttribute(146, "title", "Resume");
                builder.AddMarkupContent(147, "<i class=\"fas fa-play\"></i>\n                                ");
                builder.AddContent(148, IsMetaDuelist ? "Resume" : "Tiếp tục");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(149, "\n                        ");
                // The log body, chat input and card information panel are fixed markup filled from
                // outside this class; the C# code never writes to them.
                builder.AddMarkupContent(150, "<div class=\"log-message-body\" id=\"log-message-body\"><code name=\"log-message\" id=\"log-message\" class=\"log-message\" cols=\"30\" rows=\"10\">\n                                Message holder\n                            </code></div>\n\n                        ");
                builder.AddMarkupContent(151, "<div class=\"log-message-fotter\" id=\"chat-input-message\"><div class=\"input\"><input name=\"chat-input\" class=\"chat-input\" id=\"chat-input\" autocomplete=\"off\" placeholder=\"Message\"></div>\n                            <a class=\"chat-btn\" href=\"javascript:void(0);\" title=\"Send\"><i class=\"fas fa-paper-plane\"></i></a></div>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(152, "\n\n                ");
                builder.AddMarkupContent(153, "<aside class=\"play-board-side lcard-informations\"><div class=\"lcard-information-container\"><div class=\"lcard-header\"><div class=\"lcard-image\"></div></div>\n                        <div class=\"lcard-descriptons-cont\"><code name=\"lcard-descriptons\" id=\"lcard-descriptons\" class=\"lcard-descriptons\" cols=\"30\" rows=\"10\">\n                                &nbsp;\n                            </code></div></div></aside>\n\n                ");
                // The four collection menus and the two menu dialogs are empty containers, and
                // nothing in this component fills them.
                builder.AddMarkupContent(154, "<div id=\"deckmenu\" class=\"collection-menu\" title=\"Deck\"><div class=\"collection-container\"></div></div>\n                ");
                builder.AddMarkupContent(155, "<div id=\"extradeckmenu\" class=\"collection-menu\" title=\"Extra Deck\"><div class=\"collection-container\"></div></div>\n                ");
                builder.AddMarkupContent(156, "<div id=\"graveyardmenu\" class=\"collection-menu\" title=\"Graveyard\"><div class=\"collection-container\"></div></div>\n                ");
                builder.AddMarkupContent(157, "<div id=\"banishmenu\" class=\"collection-menu\" title=\"Banished\"><div class=\"collection-container\"></div></div>\n                ");
                builder.AddMarkupContent(158, "<div id=\"cardMenu\" class=\"card-menu menu-dialog\"><div class=\"menu-dialog-inner\"><ul class=\"menu-list\"></ul></div></div>\n\n                ");
                builder.AddMarkupContent(159, "<div id=\"collectionMenu\" class=\"collection-menu menu-dialog\"><div class=\"menu-dialog-inner\"><ul class=\"menu-list\"></ul></div></div>");
                // These three closes end the col-12 column, the outer row and the play-board
                // container opened at the start of the board branch, so they must stay paired with
                // those opens.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        #endregion
    }
}
