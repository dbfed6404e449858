/*
 * Renders community-facing components from the shared library against the seeded test API, then
 * checks the links, captions and order they produce. Each test renders through the SiteContext
 * base. Most tests then wait with WaitForAssertion and the shared Wait timeout until the expected
 * content appears, and only after that read the markup with CSS selectors. Two helpers turn the
 * output into values that are easy to compare: Hrefs collects distinct link targets by prefix, and
 * Tiles maps the card images in a statistics column to their captions. Some tests render a
 * component a second time with new parameters, to check that the old data is replaced rather than
 * kept.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using ShareComponent.Shared;
using ShareComponent.Shared.Skeleton;

namespace ShareComponent.Tests
{
    // Archetype statistics, tournaments, profiles, videos, guides, banlist and tier-list history, blog sidebar,
    // contact links, QR code and loading placeholders, over the seed data.
    public class CommunityJobsTests : SiteContext
    {
        public CommunityJobsTests(ApiFactory api) : base(api)
        {
        }

        /// <summary>
        /// The ^= selector matches on the href prefix only. Distinct keeps the first occurrence of
        /// each target in document order, so an item linked more than once is counted once.
        /// </summary>
        private static List<string> Hrefs<T>(IRenderedComponent<T> cut, string prefix) where T : IComponent =>
            cut.FindAll($"a[href^='{prefix}']").Select(a => a.GetAttribute("href")).Distinct().ToList();

        // The card tiles of a statistics column: card name → caption.
        internal static Dictionary<string, string> Tiles(IElement column) =>
            column.QuerySelectorAll("div[onclick^='openCardQuickView']")
                .ToDictionary(t => t.QuerySelector("img.img-responsive").GetAttribute("alt"), t => t.QuerySelector("h6").TextContent);

        /// <summary>
        /// Renders the card statistics for one archetype and format. The second half reuses the
        /// skill list component to show that it reloads when its archetype parameter changes.
        /// </summary>
        [Fact]
        public void An_archetype_shows_its_card_and_skill_usage()
        {
            // The headings asserted below are the English ones, so the language switch has to
            // happen before the first render.
            UseEnglish();

            var cut = Render<StatisticCardComponent>(p => p.Add(x => x.Archetype, "Blue-Eyes").Add(x => x.Gameplay, "duel-links"));

            // Waits for the skills heading before reading any tile, so the assertions that follow
            // run on the filled-in markup and not on an earlier render.
            cut.WaitForAssertion(() => Assert.Contains("Popular Skills", cut.Markup), Wait);
            Assert.Equal("Cards Usage Statistic", cut.Find("h2").TextContent);
            // Columns are found by their exact padding classes. Indexing below assumes at least
            // two columns and throws if fewer are found.
            var columns = cut.FindAll("div.col-12.pe-4.ps-4");
            var main = Tiles(columns[0]);
            // Each caption is the exact h6 text of the tile. Tiles builds a dictionary and throws
            // on a repeated card name, so a card may appear only once per column.
            Assert.Equal("x3 in 67%", main["Ash Blossom & Joyous Spring"]);
            Assert.Equal("x3 in 100%", main["Blue-Eyes White Dragon"]);
            // A card from another archetype's decks must not leak into this archetype's
            // statistics.
            Assert.DoesNotContain("Dark Magician", main.Keys);
            Assert.Equal(new[] { "Blue-Eyes Spirit Dragon" }, Tiles(columns[1]).Keys);
            // Skill links can repeat, so Distinct keeps the first of each. The expected order puts
            // the higher share first, and the two shares add up to 100%.
            var skills = cut.FindAll("a[href^='/gameplay/duel-links/skills/']").Select(a => a.TextContent.Trim()).Distinct();
            Assert.Equal(new[] { "Peak Performance: 66.67%", "Destiny Draw: 33.33%" }, skills);

            // The skill list handed another archetype.
            var skillList = Render<SkillViewAnalytics>(p => p.Add(x => x.Archetype, "Blue-Eyes").Add(x => x.Gameplay, "duel-links"));
            skillList.WaitForAssertion(() => Assert.Contains("Peak Performance", skillList.Markup), Wait);
            // Re-rendering the existing instance with one changed parameter checks that the
            // component reacts to a parameter change, rather than only to a fresh mount.
            skillList.Render(p => p.Add(x => x.Archetype, "Dark Magician"));
            skillList.WaitForAssertion(() => Assert.Contains("Master of Magicians", skillList.Markup), Wait);
            // The old archetype's skill must be gone, not merely joined by the new one.
            Assert.DoesNotContain("Peak Performance", skillList.Markup);
        }

        [Fact]
        public void A_tournament_shows_its_winning_decks_and_all_its_decks()
        {
            // This component takes lower-case id and gameplay parameters.
            var cut = Render<TournamentDeckStatistics>(p => p.Add(x => x.id, 1).Add(x => x.gameplay, "duel-links"));

            // The all-decks section heading marks that the lower list has rendered.
            cut.WaitForAssertion(() => Assert.Contains("Tất cả các Deck được sử dụng", cut.Markup), Wait);
            // Only the first three h3 headings are the placement groups. Any later h3 elements are
            // not checked.
            Assert.Equal(new[] { "Top 1", "Top 4", "Top 8" }, cut.FindAll("h3").Take(3).Select(h => h.TextContent));
            // Submitted-deck ids are built from the deck id and read in document order, so this
            // checks both which decks appear and their order.
            Assert.Equal(new[] { "submitedDeck-1", "submitedDeck-4", "submitedDeck-6", "submitedDeck-7" },
                cut.FindAll("[id^='submitedDeck-']").Select(d => d.Id));
            Assert.Equal("Kaiba Fan", cut.Find("#submitedDeck-1 h5").TextContent);
            // The nested all-decks list is awaited on its own render, since its links may arrive
            // after the parent's content.
            var all = cut.FindComponent<ExampleDeckForTournament>();
            all.WaitForAssertion(() => Assert.Equal(new[] { "/deck/details/1", "/deck/details/4", "/deck/details/6", "/deck/details/7" },
                Hrefs(all, "/deck/details/")), Wait);
        }

        [Fact]
        public void A_duelist_profile_shows_the_record_and_the_decks()
        {
            // A fixed GUID that the seeded profile is stored under.
            var cut = Render<UserProfile>(p => p.Add(x => x.UserId, Guid.Parse("00000000-0000-4000-8000-000000000001")));

            cut.WaitForAssertion(() => Assert.Contains("Deck của Kaiba Fan", cut.Markup), Wait);
            Assert.Contains("Rank #1", cut.Markup);
            // The four figures are read in markup order, so a reordered card body fails the check.
            Assert.Equal(new[] { "70%", "42", "18", "60" }, cut.FindAll(".card-body h5").Select(h => h.TextContent));
            Assert.Contains("Top 1 - ", cut.Markup);
            // The profile's deck links come in descending id order: 8, 4, then 1.
            var decks = cut.FindComponent<ExampleDeckForUser>();
            decks.WaitForAssertion(() => Assert.Equal(new[] { "/deck/details/8", "/deck/details/4", "/deck/details/1" },
                Hrefs(decks, "/deck/details/")), Wait);
        }

        [Fact]
        public void Gameplay_videos_of_an_archetype_and_of_a_deck()
        {
            var byArchetype = Render<VideoGameplayByArchetypeGameplay>(p => p.Add(x => x.Archetype, "Blue-Eyes").Add(x => x.Gameplay, "duel-links"));
            var byDeck = Render<VideoGameplayByDeck>(p => p.Add(x => x.DeckId, 1));
            var all = Render<ListVideoView>(p => p.Add(x => x.Archetype, "Blue-Eyes").Add(x => x.Gameplay, "duel-links"));

            // Takes the last path segment of each iframe src. Order is kept, so the assertions
            // check the ranking as well as the set.
            static string[] Videos<T>(IRenderedComponent<T> cut) where T : IComponent =>
                cut.FindAll("iframe").Select(f => f.GetAttribute("src").Split('/').Last()).ToArray();
            byArchetype.WaitForAssertion(() => Assert.Equal(new[] { "ygovnBE0002", "ygovnBE0001", "ygovnBE0003" }, Videos(byArchetype)), Wait);
            // The see-all link is built from the format and the archetype in lower-case,
            // hyphenated form.
            Assert.Equal("/gameplay/duel-links/video/blue-eyes", byArchetype.Find("a[href*='/video/']").GetAttribute("href"));
            // Deck 1 shows only two of the three archetype videos, in the same relative order.
            byDeck.WaitForAssertion(() => Assert.Equal(new[] { "ygovnBE0002", "ygovnBE0001" }, Videos(byDeck)), Wait);
            all.WaitForAssertion(() => Assert.Equal(new[] { "ygovnBE0002", "ygovnBE0001", "ygovnBE0003" }, Videos(all)), Wait);
        }

        [Fact]
        public void Guides_of_an_archetype_of_a_deck_and_pinned_for_a_format()
        {
            var ofArchetype = Render<GuideTopicView>(p => p.Add(x => x.Archetype, "Dark Magician").Add(x => x.Gameplay, "duel-links"));
            var ofDeck = Render<GuideTopicViewDeck>(p => p.Add(x => x.DeckId, 1));
            // The pinned list is asked for a different format, master-duel, to check that format
            // filtering applies to it too.
            var pinned = Render<AttachedGuideTopic>(p => p.Add(x => x.gameplay, "master-duel"));

            // Only one guide matches Dark Magician, and its link ends in a slug of its title.
            ofArchetype.WaitForAssertion(() => Assert.Equal(new[] { "/gameplay/duel-links/guide/3/dark-magician-cach-xay-dung-deck" },
                Hrefs(ofArchetype, "/gameplay/")), Wait);
            ofDeck.WaitForAssertion(() => Assert.Equal(new[] { "/gameplay/duel-links/guide/1/huong-dan-choi-blue-eyes-trong-duel-links",
                "/gameplay/duel-links/guide/2/combo-co-ban-cua-blue-eyes" }, Hrefs(ofDeck, "/gameplay/")), Wait);
            // Pinned guides 5 and 6 for master-duel, in that order.
            pinned.WaitForAssertion(() => Assert.Equal(new[] { "/gameplay/master-duel/guide/5/sky-striker-trong-master-duel",
                "/gameplay/master-duel/guide/6/blue-eyes-trong-master-duel" }, Hrefs(pinned, "/gameplay/")), Wait);
            Assert.Contains("Sky Striker trong Master Duel", pinned.Markup);

            // The page hands the same lists another archetype and another deck.
            ofArchetype.Render(p => p.Add(x => x.Archetype, "Blue-Eyes"));
            // The deck list is switched from deck 1 to deck 4 on the same instance.
            ofDeck.Render(p => p.Add(x => x.DeckId, 4));
            // Only the first link is compared for Blue-Eyes, since the archetype has more than one
            // guide.
            ofArchetype.WaitForAssertion(() => Assert.Equal("/gameplay/duel-links/guide/1/huong-dan-choi-blue-eyes-trong-duel-links", Hrefs(ofArchetype, "/gameplay/")[0]), Wait);
            // Deck 4 maps to the Dark Magician guide alone, which shows that deck 1's guides were
            // dropped.
            ofDeck.WaitForAssertion(() => Assert.Equal(new[] { "/gameplay/duel-links/guide/3/dark-magician-cach-xay-dung-deck" }, Hrefs(ofDeck, "/gameplay/")), Wait);
        }

        // The "and" goes before the last name only, also when an earlier name contains it.
        [Fact]
        public void A_guide_title_joins_names_that_contain_the_last_one()
        {
            // The first name contains the second. A join that found the last name by searching the
            // text would put the "and" in the wrong place.
            var cards = new List<YGOVN2.Shared.Card> { new() { Name = "Dark Magician Girl" }, new() { Name = "Dark Magician" } };

            // NumberOfCard is passed as a string and appears in parentheses at the end of the
            // title.
            var cut = Render<GuideTitle>(p => p.Add(x => x.cardList, cards).Add(x => x.NumberOfCard, "2").Add(x => x.IsMetaDuelist, true));

            Assert.Equal("Dark Magician Girl and Dark Magician (2)", cut.Find("h4").TextContent);
        }

        [Fact]
        public void A_format_shows_its_newest_banlist_changes()
        {
            var cut = Render<BanlistLogsSmall>(p => p.Add(x => x.gameplay, "duel-links"));

            cut.WaitForAssertion(() => Assert.Contains("Xem chi tiết", cut.Markup), Wait);
            // The changelog link carries the change id and then the date with hyphens.
            Assert.Equal("/gameplay/duel-links/banlist/changelog/2/20-03-2025", cut.Find("a[href*='/banlist/']").GetAttribute("href"));
            Assert.Contains("Sky Striker Mobilize - Engage!", cut.Markup);
            // Limit icons are compared by file name in page order: two limited-2 icons, then one
            // limited-1.
            Assert.Equal(new[] { "limited-2.svg", "limited-2.svg", "limited-1.svg" },
                cut.FindAll("img[src*='/Limit/']").Select(i => i.GetAttribute("src").Split('/').Last()));
        }

        [Fact]
        public void A_format_shows_its_tier_list_history_newest_first()
        {
            var cut = Render<TierlistHistory>(p => p.Add(x => x.gameplay, "duel-links"));

            // Waits until at least one date heading exists before the exact list is compared.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("h5.m-0")), Wait);
            // Two tier lists, the newer one first.
            Assert.Equal(new[] { "01/03/2025", "01/02/2025" }, cut.FindAll("h5.m-0").Select(h => h.TextContent));
            var rows = cut.FindAll("a[href*='/breakdown/']").Select(a => a.GetAttribute("href"));
            // Breakdown links of both lists come in page order, so one archetype can appear once
            // per list.
            Assert.Equal(new[] { "/gameplay/duel-links/breakdown/sky-striker", "/gameplay/duel-links/breakdown/dark-magician",
                "/gameplay/duel-links/breakdown/blue-eyes", "/gameplay/duel-links/breakdown/dark-magician",
                "/gameplay/duel-links/breakdown/sky-striker" }, rows);
        }

        [Fact]
        public void The_blog_sidebar_lists_categories_posts_tags_and_searches()
        {
            var cut = Render<CategoryRightNav>();

            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("a[href^='/blog/category/']")), Wait);
            // Each category link's text is split on whitespace and empty pieces are dropped, so
            // the spacing between a name and its post count does not matter.
            var categories = cut.FindAll("a[href^='/blog/category/']").Select(a => a.TextContent.Split().Where(w => w != "").ToArray());
            Assert.Equal(new[] { new[] { "Tin", "tức", "2" }, new[] { "Hướng", "dẫn", "1" }, new[] { "Giải", "đấu", "1" } }, categories);
            Assert.Equal("Danh sách cấm Duel Links tháng 3/2025", cut.Find("h6.blog-entry-title a").TextContent);
            // Four recent posts, the first being the newest banlist post.
            Assert.Equal(4, cut.FindAll("h6.blog-entry-title").Count);
            Assert.Contains("#Hand Trap", cut.FindAll("a.btn-tag").Select(t => t.TextContent));

            // Change sets the value and raises the input's change event, so the bound field holds
            // "ash" before the form is submitted.
            cut.Find("input.w-100").Change("ash");
            cut.Find("form").Submit();
            // Submitting navigates to the search route with the term as its last segment. The URI
            // is read from the test's NavigationManager.
            cut.WaitForAssertion(() => Assert.EndsWith("/blog/search/ash", Services.GetRequiredService<NavigationManager>().Uri), Wait);
        }

        [Fact]
        public void The_top_bar_shows_the_contact_and_community_links()
        {
            var cut = Render<ToolTopBar>();

            // The mail link exists only after the dropdown is opened.
            Assert.Empty(cut.FindAll("a[href^='mailto:']"));
            cut.Find("a.dropdown-toggle").Click();
            Assert.Equal("mailto:contact@mail.example", cut.Find("a[href^='mailto:']").GetAttribute("href"));
            // The community links sit in the block shown from medium screens up.
            Assert.Equal("https://discord.gg/communityinvite", cut.Find(".d-md-block a").GetAttribute("href"));
            Assert.Contains("Tham gia Facebook", cut.Find(".d-md-block").TextContent);
        }

        [Fact]
        public void A_qr_code_is_drawn_for_its_content()
        {
            var cut = Render<QrCode>(p => p.Add(x => x.Content, "hello"));

            Assert.NotNull(cut.Find("#qrcode-area"));
            // VerifyInvoke fails unless exactly two calls to the script function were recorded.
            // The first call must pass the content and a size of 256.
            var call = JSInterop.VerifyInvoke("createQrCode", calledTimes: 2)[0];
            Assert.Equal(new object[] { "hello", 256 }, call.Arguments);
        }

        /// <summary>
        /// Uses reflection to collect every component type in the skeleton namespace whose name
        /// ends in Skeleton. Sorting by name gives the theory cases a stable order, and a new
        /// placeholder joins the test without being listed here.
        /// </summary>
        public static TheoryData<Type> Skeletons()
        {
            var data = new TheoryData<Type>();
            foreach (var type in typeof(TopDeckSkeleton).Assembly.GetTypes()
                .Where(t => t.Namespace == typeof(TopDeckSkeleton).Namespace && t.Name.EndsWith("Skeleton") && typeof(IComponent).IsAssignableFrom(t))
                .OrderBy(t => t.Name))
            {
                data.Add(type);
            }
            return data;
        }

        [Theory]
        [MemberData(nameof(Skeletons))]
        public void A_loading_placeholder_renders(Type skeleton)
        {
            // The component type is only known at run time, so it is opened through a render
            // fragment builder instead of the generic Render<T>, and it gets no parameters.
            var cut = Render(builder =>
            {
                builder.OpenComponent(0, skeleton);
                builder.CloseComponent();
            });

            // Passes when any element's class contains "skeleton", including longer class names.
            Assert.NotEmpty(cut.FindAll("[class*='skeleton']"));
        }
    }
}
