/*
 * Renders a leaderboard card with one table row per entry, plus one hidden modal per entry that
 * lists that player's archetypes, grouped by gameplay. OnParametersSetAsync picks English or
 * Vietnamese text from a check on the current URI. It then registers a persistence callback and
 * restores the list saved under Key, or fetches it from the injected service when nothing was
 * saved. BuildRenderTree shows a loading component or the table, a "top 100" link when Amount is
 * 0, and then the per-entry modals. Dispose releases the persistence registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ShareLoading;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class LeaderBoard : ComponentBase, IDisposable
    {
        /// <summary>
        /// Raw style block emitted at the top of every render; quotes are doubled because this is a
        /// verbatim string. The ribbon is absolutely positioned, 5.5rem tall from -0.5rem against
        /// 5rem cells, so it sits behind the first table row, which is why that row's text is
        /// white. Its ::before and ::after squares, rotated 45 degrees at z-index -1, form the
        /// folded ends. The 740, 500 and 390px breakpoints shrink the text and widen the ribbon
        /// past 100% to keep the -1rem overhang on both sides.
        /// </summary>
        private const string StyleMarkup = @"<style>
    
    main.main-leaderboard {
      width: 100%;
      background-color: #ededed;
      -webkit-box-shadow: 0px 5px 15px 8px #e4e7fb;
      box-shadow: 0px 5px 15px 8px #e4e7fb;
      display: flex;
      flex-direction: column;
      align-items: center;
      border-radius: 0.5rem;
      color: black;
    }

    .leaderboard-header {
      width: 100%;
      display: flex;
      align-items: center;
      justify-content: space-between;
      padding: 2.5rem 2rem;
    }

    .leaderboard-title {
        font-size: 1.5rem;
        color: #141a39;
        text-transform: uppercase;
        cursor: default;
    }

    .leaderboard-content {
      width: 100%;
      position: relative;
    }

    .main-leaderboard table {
      width: 100%;
      border-collapse: collapse;
      table-layout: fixed;
      color: #141a39;
      cursor: default;
    }

    .main-leaderboard tr {
      transition: all 0.2s ease-in-out;
      border-radius: 0.2rem;
    }

    .main-leaderboard tr:not(:first-child):hover {
      background-color: #fff;
      transform: scale(1.1);
      -webkit-box-shadow: 0px 5px 15px 8px #e4e7fb;
      box-shadow: 0px 5px 15px 8px #e4e7fb;
    }

    .main-leaderboard tr:nth-child(odd) {
      background-color: #f9f9f9;
    }

    .main-leaderboard tr:nth-child(1) {
      color: #fff;
    }

    .main-leaderboard td {
      height: 5rem;
      font-family: ""Rubik"", sans-serif;
      font-size: 1.4rem;
      padding: 1rem 2rem;
      position: relative;
    }

    .leaderboard-number {
      width: 1rem;
      font-size: 2.2rem;
      font-weight: bold;
      text-align: left;
    }

    .leaderboard-name {
      text-align: left;
      font-size: 1.2rem;
    }

    .leaderboard-points {
      font-weight: bold;
      font-size: 1.3rem;
      display: flex;
      justify-content: flex-end;
      align-items: center;
    }

    .leaderboard-points:first-child {
      width: 10rem;
    }

    .leaderboard-gold-medal {
        margin-left: 1.5rem;
        font-size: 30px;
        margin-bottom: 0
    }

    .leaderboard-ribbon {
      width: 104%;
      height: 5.5rem;
      top: -0.5rem;
      background-color: #5c5be5;
      position: absolute;
      left: -1rem;
      -webkit-box-shadow: 0px 15px 11px -6px #7a7a7d;
      box-shadow: 0px 15px 11px -6px #7a7a7d;
    }

    .leaderboard-ribbon::before {
      content: """";
      height: 1.5rem;
      width: 1.5rem;
      bottom: -0.8rem;
      left: 0.35rem;
      transform: rotate(45deg);
      background-color: #5c5be5;
      position: absolute;
      z-index: -1;
    }

    .leaderboard-ribbon::after {
      content: """";
      height: 1.5rem;
      width: 1.5rem;
      bottom: -0.8rem;
      right: 0.35rem;
      transform: rotate(45deg);
      background-color: #5c5be5;
      position: absolute;
      z-index: -1;
    }


    @media (max-width: 740px) {
        .main-leaderboard > * {
          font-size: 70%;
        }

        .leaderboard-ribbon {
            width: 106%;
        }
    }

    @media (max-width: 500px) {
        .main-leaderboard > * {
          font-size: 55%;
        }

        .leaderboard-ribbon {
            width: 108%;
        }

        .main-leaderboard td {
            padding: 1rem 1rem;
            font-size: 1.2rem;
        }
    }

    @media (max-width: 390px) {
        .main-leaderboard > * {
          font-size: 45%;
        }

        .leaderboard-ribbon{
            width: 109%;
        }

        .main-leaderboard td {
            padding: 1rem 1rem;
            font-size: 1rem;
        }
    }
</style>


";

        /// <summary>
        /// When this is null, empty or whitespace, GetData fetches by Amount instead. It is also
        /// part of Key, so each gameplay persists its own list.
        /// </summary>
        [Parameter]
        public string Gameplay { get; set; } = null!;

        /// <summary>
        /// Only used for the fetch when Gameplay is blank. At 0, which is also the value when it is
        /// not passed, the "top 100" link is rendered under the board.
        /// </summary>
        [Parameter]
        public int Amount { get; set; }

        [Inject] NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// Carries the fetched list across renders. Persist writes it, and OnParametersSetAsync
        /// reads it back under Key.
        /// </summary>
        [Inject]
        private PersistentComponentState? ApplicationState { get; set; }

        [Inject]
        private ILeaderBoardService? _leaderBoardService { get; set; }

        /// <summary>
        /// Starts empty rather than null, but GetData replaces it with whatever the service
        /// returns, which is why the render code still checks for null.
        /// </summary>
        public List<YGOVN2.Shared.LeaderBoard> ItemList = new List<YGOVN2.Shared.LeaderBoard>();

        /// <summary>
        /// While true, BuildRenderTree shows the Loadding component in place of the table. GetData
        /// sets it before awaiting the service.
        /// </summary>
        public bool IsLoading = false;

        public bool IsMetaDuelist = false;

        /// <summary>
        /// These four labels are filled in OnParametersSetAsync before its first await, so they are
        /// set by the time any render reads them in BuildQuickView.
        /// </summary>
        public string CloseText = null!;

        public string CheckText = null!;

        public string ArchetypeText = null!;

        public string BeingUsedText = null!;

        /// <summary>
        /// Handle for the OnPersisting callback. It is replaced on every parameter set and disposed
        /// with the component.
        /// </summary>
        PersistingComponentStateSubscription persistingSubscription;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed per call site so the renderer can diff consistently. Each
            // helper uses its own range (20s, 40s, 100s, 200s, 300s) so they never collide with
            // these.
            builder.AddMarkupContent(0, StyleMarkup);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid mt-4 pt-3 mb-4 pb-4");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col");
            // With IsLoading false and an empty or null list, the column is left empty. No message
            // is shown.
            if (IsLoading)
            {
                builder.OpenComponent<Loadding>(7);
                builder.CloseComponent();
            }
            else if (ItemList != null && ItemList.Any())
            {
                BuildBoard(builder);
            }
            // These two close the column and the row. The container opened at 230 stays open so
            // the link row below sits inside it, until 263.
            builder.CloseElement();
            builder.CloseElement();

            // The link appears only with a non-empty list and Amount 0, so a board given an
            // explicit Amount never links to the full leaderboard.
            if (ItemList != null && ItemList.Any() && Amount == 0)
            {
                builder.AddMarkupContent(8, "<br>\n        <br>\n        ");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row justify-content-center");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "col text-center");
                builder.OpenElement(13, "a");
                builder.AddAttribute(14, "href", "/leaderboard");
                builder.AddAttribute(15, "class", "btn btn-primary");
                builder.AddContent(16, IsMetaDuelist ? "See top 100 players" : "Xem top 100 bài thủ");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            // The modals are emitted outside the container, one per entry, on every render. They
            // start hidden, and the row click handler refers to them by entry Id.
            if (ItemList != null && ItemList.Any())
            {
                foreach (var item in ItemList.SpanLoop())
                {
                    BuildQuickView(builder, item);
                }
            }
        }

        /// <summary>
        /// Builds the titled table. The first switch picks a medal for ranks 1 to 4, and the second
        /// decides whether any medal is passed to BuildRow.
        /// </summary>
        private void BuildBoard(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "main");
            builder.AddAttribute(21, "class", "main-leaderboard");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "leaderboard-header justify-content-center");
            builder.OpenElement(24, "h3");
            builder.AddAttribute(25, "class", "leaderboard-title");
            builder.AddContent(26, DisplayTitle);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "leaderboard-content");
            builder.AddMarkupContent(29, "<div class=\"leaderboard-ribbon\"></div>");
            builder.OpenElement(30, "table");
            foreach (var leaderboard in ItemList.SpanLoop())
            {
                // Ranks outside 1 to 4 keep this empty string. The second switch then passes null
                // instead, because BuildRow only tests for null and would otherwise render an
                // empty medal paragraph.
                string rank = String.Empty;
                switch (leaderboard.Rank)
                {
                    case 1:
                        rank = "🥇";
                        break;
                    case 2:
                        rank = "🥈";
                        break;
                    case 3:
                        rank = "🥉";
                        break;
                    case 4:
                        // The trailing U+FE0F asks the browser for emoji presentation of this
                        // symbol.
                        rank = "🎖\uFE0F";
                        break;
                }

                // Example: rank 2 passes the silver medal and gets a medal paragraph after the
                // points. Rank 7 goes to the default branch, passes null, and its row ends at the
                // points.
                switch (leaderboard.Rank)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        BuildRow(builder, leaderboard, rank);
                        break;
                    default:
                        BuildRow(builder, leaderboard, null);
                        break;
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one three-cell row: rank, name, and points followed by an optional medal. The
        /// onclick value is a plain string attribute, so the browser runs it as script with the
        /// entry Id. That Id matches the suffix of the modal id built in BuildQuickView.
        /// </summary>
        private static void BuildRow(RenderTreeBuilder builder, YGOVN2.Shared.LeaderBoard leaderboard, string? medal)
        {
            builder.OpenElement(40, "tr");
            builder.AddAttribute(41, "onclick", $"openLeaderboardQuickView({leaderboard.Id})");
            builder.OpenElement(42, "td");
            builder.AddAttribute(43, "class", "leaderboard-number");
            builder.AddContent(44, leaderboard.Rank);
            builder.CloseElement();
            builder.OpenElement(45, "td");
            builder.AddAttribute(46, "class", "leaderboard-name");
            builder.AddContent(47, leaderboard.Name);
            builder.CloseElement();
            builder.OpenElement(48, "td");
            builder.AddAttribute(49, "class", "leaderboard-points");
            builder.AddContent(50, leaderboard.Point);
            // Null means no medal. The space separates the medal from the points inside the flex
            // cell.
            if (medal != null)
            {
                builder.AddContent(51, " ");
                builder.OpenElement(52, "p");
                builder.AddAttribute(53, "class", "leaderboard-gold-medal");
                builder.AddContent(54, medal);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the hidden modal for one entry. The header holds the localized "archetypes used"
        /// sentence around a profile link, and the body holds the archetype list plus a profile
        /// button and a close button. Both close controls pass the same Id as the row's open call.
        /// </summary>
        private void BuildQuickView(RenderTreeBuilder builder, YGOVN2.Shared.LeaderBoard item)
        {
            builder.OpenElement(100, "div");
            // d-none keeps the modal hidden until the browser-side handler shows it. The id below
            // is what ties this modal to the row for the same entry.
            builder.AddAttribute(101, "class", "modal-quick-view modal d-none");
            builder.AddAttribute(102, "style", "padding-left: 0;");
            builder.AddAttribute(103, "id", $"quick-view-leaderboard-{item.Id}");
            builder.AddAttribute(104, "tabindex", "-1");
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "modal-dialog modal-xl");
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "modal-content");

            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "modal-header");
            builder.OpenElement(111, "h4");
            builder.AddAttribute(112, "class", "modal-title product-title");
            builder.AddContent(113, ArchetypeText);
            builder.AddContent(114, " ");
            builder.OpenElement(115, "a");
            builder.AddAttribute(116, "style", "text-decoration: underline !important;");
            builder.AddAttribute(117, "href", $"/user/{item.UserId}");
            builder.AddAttribute(118, "data-bs-toggle", "tooltip");
            builder.AddAttribute(119, "data-bs-placement", "right");
            builder.AddContent(120, item.Name);
            builder.CloseElement();
            builder.AddContent(121, " ");
            builder.AddContent(122, BeingUsedText);
            builder.CloseElement();
            builder.OpenElement(123, "button");
            builder.AddAttribute(124, "class", "btn-close");
            builder.AddAttribute(125, "style", "background-color: white;");
            builder.AddAttribute(126, "type", "button");
            builder.AddAttribute(127, "onclick", $"closeLeaderboardQuickView({item.Id})");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(128, "div");
            builder.AddAttribute(129, "class", "modal-body");
            builder.OpenElement(130, "div");
            builder.AddAttribute(131, "class", "container-fluid");
            builder.AddAttribute(132, "style", "padding: 0;");
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "row pb-2");
            builder.AddAttribute(135, "style", "height: 78vh;overflow-y: scroll; overflow-x: hidden;");
            builder.OpenElement(136, "div");
            builder.AddAttribute(137, "class", "col");
            builder.AddAttribute(138, "style", "padding: 3px;");
            builder.OpenElement(139, "div");
            builder.AddAttribute(140, "class", "row");
            builder.AddAttribute(141, "style", "height: 68vh; overflow-y: scroll; overflow-x: hidden;");
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "col");
            // Entries without archetypes still get a modal, with an empty scrolling area.
            if (item.Archetypes != null)
            {
                BuildArchetypes(builder, item);
            }
            builder.CloseElement();
            builder.CloseElement();

            // This footer row is opened inside the column from 136, not inside the 68vh scroll
            // row. Its absolute positioning pins it to the bottom of the modal.
            builder.OpenElement(144, "div");
            builder.AddAttribute(145, "class", "row justify-content-center");
            builder.AddAttribute(146, "style", "position: absolute;bottom: 10px;width: 100%;");
            builder.OpenElement(147, "div");
            builder.AddAttribute(148, "class", "col-12 text-center");
            builder.OpenElement(149, "a");
            builder.AddAttribute(150, "href", $"/user/{item.UserId}");
            builder.AddAttribute(151, "class", "btn btn-primary btn-block");
            builder.AddContent(152, CheckText);
            builder.AddContent(153, " Profile ");
            builder.AddContent(154, item.Name);
            builder.CloseElement();
            builder.OpenElement(155, "button");
            builder.AddAttribute(156, "class", "btn btn-secondary btn-block mt-2");
            builder.AddAttribute(157, "type", "button");
            builder.AddAttribute(158, "onclick", $"closeLeaderboardQuickView({item.Id})");
            builder.AddContent(159, CloseText);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These seven closes unwind, innermost first, the column at 136, the rows and
            // container at 133 and 130, the body at 128, and the content, dialog and modal at 107,
            // 105 and 100.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Groups the archetypes by their Gameplay value. Each distinct value gets a heading that
        /// links to that gameplay, followed by a row of cards for the archetypes that share it.
        /// </summary>
        private static void BuildArchetypes(RenderTreeBuilder builder, YGOVN2.Shared.LeaderBoard item)
        {
            // Each distinct value then triggers a full Where scan, so the work grows with the
            // number of archetypes times the number of gameplays.
            var games = item.Archetypes.Select(c => c.Gameplay).Distinct().ToList();
            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "row");
            builder.OpenElement(202, "div");
            builder.AddAttribute(203, "class", "col px-sm-4");
            foreach (var game in games)
            {
                var archs = item.Archetypes.Where(c => c.Gameplay == game).ToList();
                builder.OpenElement(204, "div");
                builder.AddAttribute(205, "class", "row");
                builder.OpenElement(206, "div");
                builder.AddAttribute(207, "class", "col");
                builder.OpenElement(208, "h3");
                builder.OpenElement(209, "a");
                builder.AddAttribute(210, "class", "text-white");
                builder.AddAttribute(211, "href", $"/gameplay/{game}");
                // The null-conditional lets a null gameplay render an empty heading, with an href
                // of "/gameplay/". Example: "dragon-link" is shown as "DRAGON LINK".
                builder.AddContent(212, game?.ToUpper().Replace("-", " "));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(213, "div");
                builder.AddAttribute(214, "class", "row mb-2");
                foreach (var arch in archs)
                {
                    BuildArchetypeCard(builder, arch);
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// One card per archetype: an image on the left and the name on the right, wrapped in a
        /// link to that archetype's breakdown page. The link path uses the name as transformed by
        /// NameUltilities.FixName.
        /// </summary>
        private static void BuildArchetypeCard(RenderTreeBuilder builder, ArchetypeLogo arch)
        {
            builder.OpenElement(300, "div");
            builder.AddAttribute(301, "class", "col-xl-3 col-lg-4 col-md-3 col-6 px-2 mt-2");
            builder.OpenElement(302, "a");
            builder.AddAttribute(303, "href", $"/gameplay/{arch.Gameplay}/breakdown/{NameUltilities.FixName(arch.Name)}");
            builder.OpenElement(304, "div");
            builder.AddAttribute(305, "class", "card zoom");
            builder.AddAttribute(306, "style", "border-radius:5px;padding:0;border:none");
            builder.OpenElement(307, "div");
            builder.AddAttribute(308, "class", "card-body neon-light-effect");
            builder.AddAttribute(309, "style", "background-color: #b2bfe5;padding: 0;border-radius: 10px;border: 3px solid #4a4550;");
            builder.OpenElement(310, "div");
            builder.AddAttribute(311, "class", "shining-img");
            builder.AddMarkupContent(312, "<span></span>\n<span></span>\n<span></span>\n<span></span>\n");
            builder.OpenElement(313, "div");
            builder.AddAttribute(314, "class", "row");
            builder.OpenElement(315, "div");
            builder.AddAttribute(316, "class", "col-lg-3 col-4 text-center px-sm-2 px-0");
            builder.AddAttribute(317, "style", "padding-left: 10px !important;");
            builder.OpenElement(318, "div");
            builder.AddAttribute(319, "class", "row mt-sm-0 justify-content-center");
            builder.OpenElement(320, "div");
            builder.AddAttribute(321, "class", "col-12 text-center");
            builder.OpenElement(322, "img");
            builder.AddAttribute(323, "class", "img-fluid");
            builder.AddAttribute(324, "style", "border-radius:10%;z-index: 1;width: 100%;");
            builder.AddAttribute(325, "src", arch.Image.GetCDNLink());
            builder.AddAttribute(326, "alt", arch.Name);
            // Lazy loading defers the image fetch until the card nears the viewport, which matters
            // because every modal's images are in the page.
            builder.AddAttribute(327, "loading", "lazy");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(328, "div");
            builder.AddAttribute(329, "class", "col-lg-9 col-8 px-sm-2 px-0 text-center d-flex align-items-center justify-content-center");
            builder.OpenElement(330, "p");
            builder.AddAttribute(331, "class", "tierlist-text");
            builder.AddAttribute(332, "itemprop", "title");
            builder.AddAttribute(333, "style", "font-size: small;margin: 0;");
            builder.AddContent(334, arch.Name);
            builder.CloseElement();
            builder.CloseElement();
            // These six closes unwind the row at 313, the shining-img box, the card body, the
            // card, the link and the outer column.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs on every parameter set, not just the first, so the labels, subscription and data
        /// are all refreshed each time.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            CloseText = IsMetaDuelist ? "Close" : "Đóng";
            CheckText = IsMetaDuelist ? "Check" : "Xem";
            ArchetypeText = IsMetaDuelist ? "Archetypes that" : "Các Archetype được";
            BeingUsedText = IsMetaDuelist ? "used" : "sử dụng";

            // Disposing the previous subscription before registering again keeps at most one
            // Persist callback per instance across repeated parameter sets.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // TryTakeFromJson removes the entry as it reads it. The saved list is therefore reused
            // once, for example after a prerender, and any later parameter set falls through to
            // GetData.
            if (ApplicationState.TryTakeFromJson<List<YGOVN2.Shared.LeaderBoard>>(this.Key, out var restored))
            {
                IsLoading = false;
                this.ItemList = restored!;
            }
            else
            {
                await this.GetData();
            }

            // Needed because GetData leaves IsLoading false without re-rendering itself.
            StateHasChanged();
        }

        /// <summary>
        /// Example: Gameplay "abc" gives "LeaderBoard-abc". A blank Gameplay gives "LeaderBoard-"
        /// for every caller.
        /// </summary>
        public string Key => $"LeaderBoard-{Gameplay}";

        public string DisplayTitle
        {
            get
            {
                if (IsMetaDuelist == false)
                {
                    return "Bảng thành tích";
                }
                else
                {
                    return "Leaderboard";
                }
            }
        }

        /// <summary>
        /// Called through the subscription when state is being persisted. It stores the current
        /// list under Key, including an empty one.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(this.Key, this.ItemList);
            return Task.CompletedTask;
        }

        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }

        /// <summary>
        /// Turns on the loading view and requests a render before awaiting the service, so the
        /// spinner shows during the fetch. A blank Gameplay fetches by Amount; otherwise it fetches
        /// by Gameplay and Amount is not used. If the service call throws, IsLoading is not reset,
        /// and callers other than OnParametersSetAsync must re-render themselves afterward.
        /// </summary>
        public async Task GetData()
        {
            this.IsLoading = true;
            this.StateHasChanged();
            if (string.IsNullOrWhiteSpace(this.Gameplay))
            {
                this.ItemList = await this._leaderBoardService.GetLeaderBoards(this.Amount);
            }
            else
            {
                this.ItemList = await this._leaderBoardService.GetLeaderBoards(this.Gameplay);
            }
            this.IsLoading = false;
        }
    }
}
