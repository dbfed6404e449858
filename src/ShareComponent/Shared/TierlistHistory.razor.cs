/*
 * Renders the change log of tier placements for the deck archetypes of one gameplay, grouped by
 * calendar day with the newest day first. OnParametersSetAsync either restores the list persisted
 * during prerendering or asks ITierService for it through GetData; both paths fill Tierlist and
 * then derive Dates from it. BuildRenderTree walks Dates, picks each day's entries from Tierlist
 * sorted by their After value, and draws each entry as an archetype card next to before, arrow and
 * after tier images. Persist writes Tierlist into the persisted state, and the subscription that
 * calls it is replaced on every parameter set and released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Implements IDisposable so the framework calls Dispose when the component is removed, which
    /// releases the Persist registration.
    /// </summary>
    public class TierlistHistory : ComponentBase, IDisposable
    {
        /// <summary>
        /// True only while GetData awaits the service, so a render during that await shows the
        /// spinner. On a reload after a parameter change, Tierlist and Dates still hold the
        /// previous data, so the old entries stay drawn below the spinner until the new list
        /// arrives.
        /// </summary>
        public bool IsLoading = false;
        /// <summary>
        /// Gameplay key passed to GetTierChangeLog and placed into every archetype link; a new
        /// value reaches the list only through OnParametersSetAsync.
        /// </summary>
        [Parameter]
        public string gameplay { get; set; }
        /// <summary>
        /// When true, the labels are English and the tier images come from TierExtension and
        /// ImageExtension; when false, the labels are Vietnamese and the tier images use fixed CDN
        /// paths.
        /// </summary>
        [Parameter]
        public bool IsMetaDuelist { get; set; }
        /// <summary>
        /// Carries the list from prerendering to the interactive render under the key "Tierlist",
        /// so the service is not called a second time.
        /// </summary>
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }
        [Inject]
        private ITierService _tierService { get; set; }
        /// <summary>
        /// Handle for the Persist registration, kept so the previous registration can be disposed
        /// before a new one is made and again in Dispose.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;

        /// <summary>
        /// The integer in each builder call is a sequence number that the Blazor diff uses to match
        /// frames between renders. Each number stays tied to one place in the code and repeats on
        /// every loop pass rather than counting up, so any new element needs its own number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "row mt-2 pb-2 mb-5");
            __builder.AddAttribute(2, "style", "border-bottom: 2px solid #0a87bb;");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "col");
            // The spinner is drawn in addition to the date list below, not instead of it.
            if (IsLoading)
            {
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "row");
                __builder.OpenElement(7, "div");
                __builder.AddAttribute(8, "class", "col text-center");
                __builder.OpenComponent<ShareLoading.Loadding>(9);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // Dates holds distinct calendar days, newest first, and each pass of this loop draws
            // one day's block.
            Span<DateTime> dates = CollectionExtension.SpanLoop(Dates);
            for (int i = 0; i < dates.Length; i++)
            {
                DateTime item = dates[i];
                // Compares calendar days only, so entries at 09:00 and 21:30 on the same day both
                // land under that day's heading. Within a day, entries are sorted by After
                // ascending, so After values 3, 1, 2 draw in the order 1, 2, 3. The filter rescans
                // the whole Tierlist once for each day.
                List<YGOVN2.Shared.TierlistHistory> entries = Tierlist.Where(c => c.Date.Date == item.Date).OrderBy(c => c.After).ToList();

                // Small-screen day heading: d-md-none hides it from medium width up, where the h5
                // in the header row below shows the same date.
                __builder.OpenElement(10, "div");
                __builder.AddAttribute(11, "class", "row");
                __builder.OpenElement(12, "div");
                __builder.AddAttribute(13, "class", "col text-center");
                __builder.OpenElement(14, "h1");
                __builder.AddAttribute(15, "class", "d-block d-md-none");
                // In a .NET custom format the '/' is the current culture's date separator, so some
                // cultures print a different character between day, month and year.
                __builder.AddContent(16, item.ToString("dd/MM/yyyy"));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();

                // Desktop-only header row. The date sits over the card column and the labels sit
                // over the image columns, using the same column widths as each entry row so they
                // line up.
                __builder.OpenElement(17, "div");
                __builder.AddAttribute(18, "class", "d-none d-md-block");
                __builder.OpenElement(19, "div");
                __builder.AddAttribute(20, "class", "row pt-2");
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "col-xl-4 col-lg-5 col-md-5 col-6 px-2 mt-2 text-center");
                __builder.OpenElement(23, "h5");
                __builder.AddAttribute(24, "class", "m-0");
                __builder.AddContent(25, item.ToString("dd/MM/yyyy"));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(26, "\n                    ");
                __builder.OpenElement(27, "div");
                __builder.AddAttribute(28, "class", "col-xl-8 col-lg-7 col-md-7 col-6 px-2 mt-2");
                __builder.OpenElement(29, "div");
                __builder.AddAttribute(30, "class", "row text-center");
                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "col");
                __builder.OpenElement(33, "h5");
                // The label language is chosen on each render from IsMetaDuelist.
                __builder.AddContent(34, IsMetaDuelist ? "Before" : "Trước");
                __builder.CloseElement();
                __builder.CloseElement();
                // The empty middle column leaves the arrow column unlabeled, so the two labels sit
                // over the before and after images.
                __builder.AddMarkupContent(35, "\n                            <div class=\"col\"></div>\n                            ");
                __builder.OpenElement(36, "div");
                __builder.AddAttribute(37, "class", "col");
                __builder.OpenElement(38, "h5");
                __builder.AddContent(39, IsMetaDuelist ? "After" : "Sau");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();

                // The day's entries, already sorted by After, each drawn as one row.
                Span<YGOVN2.Shared.TierlistHistory> histories = CollectionExtension.SpanLoop(entries);
                for (int j = 0; j < histories.Length; j++)
                {
                    YGOVN2.Shared.TierlistHistory history = histories[j];
                    // The source stays empty when a tier value is below 0. For example, Before =
                    // -1 leaves src empty, while Before = 2 on the non-MetaDuelist path gives a
                    // path ending in "Tier 2.png".
                    string beforeImage = string.Empty;
                    string afterImage = string.Empty;
                    if (history.Before > -1)
                    {
                        beforeImage = IsMetaDuelist
                            ? ImageExtension.GetCDNLink(TierExtension.GetTierLink(history.Before))
                            : $"https://cdn.example/storage/Cdn/TierAccess/Tier {history.Before}.png";
                    }
                    if (history.After > -1)
                    {
                        afterImage = IsMetaDuelist
                            ? ImageExtension.GetCDNLink(TierExtension.GetTierLink(history.After))
                            : $"https://cdn.example/storage/Cdn/TierAccess/Tier {history.After}.png";
                    }

                    // One row per entry: the archetype card on the left, then the tier images,
                    // drawn once for desktop and once for small screens.
                    __builder.OpenElement(40, "div");
                    __builder.AddAttribute(41, "class", "row pb-3 pt-3 align-items-center");
                    __builder.AddAttribute(42, "style", "border-top: 2px solid #0a87bb;");
                    __builder.OpenElement(43, "div");
                    __builder.AddAttribute(44, "class", "col-xl-4 col-lg-5 col-md-5 col-6 px-2");
                    __builder.OpenElement(45, "a");
                    // The link joins gameplay with the archetype name as returned by
                    // NameUltilities.FixName. Reading Name throws if DeckArchetype is null.
                    __builder.AddAttribute(46, "href", "/gameplay/" + gameplay + "/breakdown/" + NameUltilities.FixName(history.DeckArchetype.Name));
                    __builder.OpenElement(47, "div");
                    __builder.AddAttribute(48, "class", "card zoom");
                    __builder.AddAttribute(49, "style", "border-radius:5px;padding:0;border:none");
                    // Badge image positioned absolutely past the card's top-right corner; it is
                    // drawn only for archetypes flagged IsNew.
                    if (history.DeckArchetype.IsNew)
                    {
                        __builder.OpenElement(50, "img");
                        __builder.AddAttribute(51, "src", "https://cdn.example/storage/Assets/new-red.png");
                        __builder.AddAttribute(52, "style", "z-index: 10; position: absolute; width: 3rem; right: -12px; top: -10px;");
                        __builder.CloseElement();
                    }
                    __builder.OpenElement(53, "div");
                    __builder.AddAttribute(54, "class", "card-body neon-light-effect");
                    __builder.AddAttribute(55, "style", "background-color: #b2bfe5;padding: 0;border-radius: 10px;border: 3px solid #4a4550;");
                    __builder.OpenElement(56, "div");
                    __builder.AddAttribute(57, "class", "shining-img");
                    __builder.AddMarkupContent(58, "<span></span>\n                                        <span></span>\n                                        <span></span>\n                                        <span></span>\n                                        ");
                    __builder.OpenElement(59, "div");
                    __builder.AddAttribute(60, "class", "row");
                    __builder.OpenElement(61, "div");
                    __builder.AddAttribute(62, "class", "col-lg-3 col-4 text-center px-sm-2 px-0");
                    __builder.AddAttribute(63, "style", "padding-left: 10px !important;");
                    __builder.OpenElement(64, "div");
                    __builder.AddAttribute(65, "class", "row mt-sm-0 justify-content-center");
                    __builder.OpenElement(66, "div");
                    __builder.AddAttribute(67, "class", "col-12 text-center");
                    __builder.OpenElement(68, "img");
                    __builder.AddAttribute(69, "class", "img-fluid");
                    __builder.AddAttribute(70, "style", "border-radius:10%;z-index: 1;width: 100%;");
                    // The archetype image goes through ImageExtension.GetCDNLink, and
                    // loading="lazy" lets the browser defer it until it nears the viewport.
                    __builder.AddAttribute(71, "src", ImageExtension.GetCDNLink(history.DeckArchetype.Image));
                    __builder.AddAttribute(72, "alt", history.DeckArchetype.Name);
                    __builder.AddAttribute(73, "loading", "lazy");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(74, "\n                                            ");
                    __builder.OpenElement(75, "div");
                    __builder.AddAttribute(76, "class", "col-lg-9 col-8 px-sm-2 px-0 text-center d-flex align-items-center justify-content-center");
                    __builder.OpenElement(77, "p");
                    __builder.AddAttribute(78, "class", "tierlist-text");
                    __builder.AddAttribute(79, "itemprop", "title");
                    __builder.AddAttribute(80, "style", "font-size: small;margin: 0;");
                    __builder.AddContent(81, history.DeckArchetype.Name);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(82, "\n                    ");
                    // Desktop tier images: before, arrow and after in three equal columns under
                    // the header labels.
                    __builder.OpenElement(83, "div");
                    __builder.AddAttribute(84, "class", "col d-none d-md-block");
                    __builder.OpenElement(85, "div");
                    __builder.AddAttribute(86, "class", "row text-center align-items-center mt-2 mb-2");
                    __builder.OpenElement(87, "div");
                    __builder.AddAttribute(88, "class", "col");
                    __builder.OpenElement(89, "img");
                    __builder.AddAttribute(90, "src", beforeImage);
                    __builder.AddAttribute(91, "class", "img-fluid w-100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(92, "\n                            ");
                    __builder.OpenElement(93, "div");
                    __builder.AddAttribute(94, "class", "col");
                    __builder.OpenElement(95, "img");
                    __builder.AddAttribute(96, "src", "https://cdn.example/storage/Cdn/TierAccess/arrow.png");
                    __builder.AddAttribute(97, "class", "img-fluid w-100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(98, "\n                            ");
                    __builder.OpenElement(99, "div");
                    __builder.AddAttribute(100, "class", "col");
                    __builder.OpenElement(101, "img");
                    __builder.AddAttribute(102, "src", afterImage);
                    __builder.AddAttribute(103, "class", "img-fluid w-100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(104, "\n                ");
                    // Small-screen copy of the same images. It carries its own labels because the
                    // desktop header row is hidden there, and it reuses beforeImage and
                    // afterImage, which are computed once per entry.
                    __builder.OpenElement(105, "div");
                    __builder.AddAttribute(106, "class", "row d-block d-md-none");
                    __builder.OpenElement(107, "div");
                    __builder.AddAttribute(108, "class", "col");
                    __builder.OpenElement(109, "div");
                    __builder.AddAttribute(110, "class", "row text-center mt-2");
                    __builder.OpenElement(111, "div");
                    __builder.AddAttribute(112, "class", "col");
                    __builder.OpenElement(113, "h5");
                    __builder.AddContent(114, IsMetaDuelist ? "Before" : "Trước");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(115, "\n                            <div class=\"col\"></div>\n                            ");
                    __builder.OpenElement(116, "div");
                    __builder.AddAttribute(117, "class", "col");
                    __builder.OpenElement(118, "h5");
                    __builder.AddContent(119, IsMetaDuelist ? "After" : "Sau");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(120, "\n                        ");
                    __builder.OpenElement(121, "div");
                    __builder.AddAttribute(122, "class", "row text-center mb-2");
                    __builder.OpenElement(123, "div");
                    __builder.AddAttribute(124, "class", "col");
                    __builder.OpenElement(125, "img");
                    __builder.AddAttribute(126, "src", beforeImage);
                    __builder.AddAttribute(127, "class", "img-fluid w-100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(128, "\n                            ");
                    __builder.OpenElement(129, "div");
                    __builder.AddAttribute(130, "class", "col");
                    __builder.OpenElement(131, "img");
                    __builder.AddAttribute(132, "src", "https://cdn.example/storage/Cdn/TierAccess/arrow.png");
                    __builder.AddAttribute(133, "class", "img-fluid w-100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(134, "\n                            ");
                    __builder.OpenElement(135, "div");
                    __builder.AddAttribute(136, "class", "col");
                    __builder.OpenElement(137, "img");
                    __builder.AddAttribute(138, "src", afterImage);
                    __builder.AddAttribute(139, "class", "img-fluid w-100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            // Closes the outer col and row opened at the top, after every day has been drawn.
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Called by the framework when it persists component state. It stores the current Tierlist
        /// so the next render can take it with TryTakeFromJson instead of calling the service, and
        /// it returns a completed task because the work is synchronous.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(nameof(Tierlist), Tierlist);

            return Task.CompletedTask;
        }
        /// <summary>
        /// Runs before the first render and again on every parameter change.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Disposing the old registration first means each instance keeps only one Persist
            // callback, however often parameters are set.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // TryTakeFromJson succeeds only when state was persisted under this key, and a
            // restored list skips the service call; otherwise GetData fetches the list.
            if (!ApplicationState.TryTakeFromJson<List<YGOVN2.Shared.TierlistHistory>>(nameof(Tierlist), out var restored))
            {
                await GetData();
            }
            else
            {
                // Sets the fields directly and derives Dates the same way GetData does, so both
                // paths leave Tierlist and Dates in step.
                IsLoading = false;
                Tierlist = restored;
                Dates = Tierlist.Select(c => c.Date.Date).Distinct().OrderByDescending(c => c).ToList();
            }
        }
        /// <summary>
        /// Sets IsLoading around the await so a render during it shows the spinner. Dates is
        /// rebuilt as distinct calendar days, newest first: entries on days 3, 1, 3 give [3, 1]. If
        /// the service call throws, the exception propagates and IsLoading is left true.
        /// </summary>
        public async Task GetData()
        {
            IsLoading = true;
            Tierlist = await _tierService.GetTierChangeLog(gameplay);
            Dates = Tierlist.Select(c => c.Date.Date).Distinct().OrderByDescending(c => c).ToList();
            IsLoading = false;
        }
        /// <summary>
        /// Explicit implementation the framework calls on removal; it unregisters Persist so the
        /// component is no longer asked to persist.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
        /// <summary>
        /// Filled by GetData or the restore path and read by BuildRenderTree. Dates must be derived
        /// from this list, since each date is used to pick entries back out of it.
        /// </summary>
        public List<YGOVN2.Shared.TierlistHistory> Tierlist = new List<YGOVN2.Shared.TierlistHistory>();
        public List<DateTime> Dates = new List<DateTime>();
    }
}
