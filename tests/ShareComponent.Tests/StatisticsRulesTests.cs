/*
 * Renders the statistics, tier-list history, banlist log and profile components with data served
 * through ApiFactory. Each test renders a component and waits, bounded by the shared Wait, for the
 * content that loads after the first render. It then asserts on CSS selectors, link targets, image
 * file names and text. The assertions run only after the wait, because the first markup lacks the
 * loaded data.
 */
using ShareComponent.Shared;

namespace ShareComponent.Tests
{
    // The rules behind the statistics, the tier-list history, the banlist log and the empty answers.
    public class StatisticsRulesTests : SiteContext
    {
        public StatisticsRulesTests(ApiFactory api) : base(api)
        {
        }

        /// <summary>
        /// Shared by both statistics tests: it returns only after a card tile whose onclick starts
        /// with openCardQuickView has appeared, so callers always query loaded tiles.
        /// </summary>
        private IRenderedComponent<StatisticCardComponent> Statistics(string archetype, string gameplay)
        {
            var cut = Render<StatisticCardComponent>(p => p.Add(x => x.Archetype, archetype).Add(x => x.Gameplay, gameplay));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("div[onclick^='openCardQuickView']")), Wait);
            return cut;
        }

        // Copies are the average over the decks that play the card; the share is of all the archetype's decks.
        [Theory]
        [InlineData("Blue-Eyes", "duel-links", 0, "Infinite Impermanence", "x3 trong 67%")]
        [InlineData("Dark Magician", "duel-links", 0, "Ash Blossom & Joyous Spring", "x3 trong 50%")]
        [InlineData("Dark Magician", "duel-links", 1, "Ebon Illusion Magician", "x2 trong 100%")]
        [InlineData("Sky Striker", "master-duel", 1, "Sky Striker Ace - Kagari", "x3 trong 100%")]
        public void Card_usage_is_shown_in_its_deck_column(string archetype, string gameplay, int column, string card, string caption)
        {
            var cut = Statistics(archetype, gameplay);

            // The column index picks one deck column among the elements with these classes. Tiles
            // is indexed by card name to get a caption in the form copies, then share, such as "x3
            // trong 67%".
            var tiles = CommunityJobsTests.Tiles(cut.FindAll("div.col-12.pe-4.ps-4")[column]);
            Assert.Equal(caption, tiles[card]);
        }

        [Theory]
        [InlineData("Dark Magician", "duel-links", true, "Master of Magicians: 100%")]
        [InlineData("Sevens Road", "rush-duel-sevens", false, "Road to Sevens: 50%")]
        [InlineData("Blue-Eyes", "master-duel", true)]
        public void Skill_usage_leaves_out_no_skill_and_the_title_needs_both_columns(string archetype, string gameplay, bool title,
            params string[] skills)
        {
            var cut = Statistics(archetype, gameplay);

            // This is a separate wait from the one in Statistics, since skill links may arrive
            // later than the card tiles. The wait compares the whole ordered list of trimmed
            // names, so an extra skill, a missing skill or a different order fails the test.
            cut.WaitForAssertion(() => Assert.Equal(skills, cut.FindAll("div.row.mt-1 a[href*='/skills/']").Select(a => a.TextContent.Trim())), Wait);
            Assert.Equal(title, cut.FindAll("h2").Any());
            Assert.Equal(skills.Length > 0, cut.Markup.Contains("Các Skill được sử dụng hàng đầu"));
        }

        // Master Duel: Sky Striker went up (2 → 1), Blue-Eyes down (1 → 2), Dark Magician is new (none → 3).
        [Theory]
        [InlineData(false, "sky-striker", "Tier 2.png", "Tier 1.png", true)]
        [InlineData(false, "blue-eyes", "Tier 1.png", "Tier 2.png", false)]
        [InlineData(false, "dark-magician", "", "Tier 3.png", false)]
        [InlineData(true, "sky-striker", "Tier 2.png", "Tier 1.png", true)]
        [InlineData(true, "dark-magician", "", "Tier 3.png", false)]
        public void A_tier_change_shows_the_tier_before_and_after(bool english, string archetype, string before, string after, bool newBadge)
        {
            var cut = Render<TierlistHistory>(p => p.Add(x => x.gameplay, "master-duel").Add(x => x.IsMetaDuelist, english));

            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("a[href*='/breakdown/']")), Wait);
            var link = cut.Find($"a[href='/gameplay/master-duel/breakdown/{archetype}']");
            // The row is two levels above the archetype link. Its .d-md-block images must be
            // exactly three, in order: before, arrow, after.
            var row = link.ParentElement.ParentElement;
            var tiers = row.QuerySelectorAll(".d-md-block img").Select(i => i.GetAttribute("src")).ToList();
            Assert.Equal(3, tiers.Count);
            // An archetype new to the list has an empty before src, so only non-empty values are
            // cut down to their file name.
            Assert.Equal(before, tiers[0] == "" ? "" : tiers[0].Split('/').Last());
            Assert.EndsWith("/arrow.png", tiers[1]);
            Assert.Equal(after, tiers[2].Split('/').Last());
            // The new-red badge sits inside the link itself and is expected only where the row
            // data says so.
            Assert.Equal(newBadge, link.QuerySelector("img[src$='new-red.png']") != null);
            // The last h5 heading is the after label, which is English when IsMetaDuelist is true.
            Assert.Equal(english ? "After" : "Sau", cut.FindAll("h5").Last().TextContent);
        }

        // Two changes of one day, at different hours, stand once under that day.
        [Fact]
        public void A_days_tier_changes_stand_under_one_date()
        {
            var cut = Render<TierlistHistory>(p => p.Add(x => x.gameplay, "master-duel"));

            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("h5.m-0")), Wait);
            // The date headings run newest first. The three breakdown links are counted over both
            // dates together.
            Assert.Equal(new[] { "15/03/2025", "15/02/2025" }, cut.FindAll("h5.m-0").Select(h => h.TextContent));
            Assert.Equal(3, cut.FindAll("a[href*='/breakdown/']").Count);
        }

        [Fact]
        public void Choosing_an_older_banlist_date_shows_its_changes()
        {
            var cut = Render<BanlistLogsSmall>(p => p.Add(x => x.gameplay, "duel-links"));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("a[href*='/banlist/']")), Wait);

            // Single throws if no item or more than one item has this date text, so the date must
            // appear exactly once in the dropdown.
            cut.FindAll("li.rz-dropdown-item").Single(li => li.TextContent.Trim() == "15/02/2025").Click();

            // The click reloads the log, hence the second wait. The date appears in the link with
            // dashes instead of slashes.
            cut.WaitForAssertion(() => Assert.Equal("/gameplay/duel-links/banlist/changelog/1/15-02-2025",
                cut.Find("a[href*='/banlist/']").GetAttribute("href")), Wait);
            Assert.Contains("Raigeki", cut.Markup);
            Assert.DoesNotContain("Sky Striker Mobilize - Engage!", cut.Markup);
            // The limit icons are checked by file name and in order, after the other date's
            // changes are gone from the markup.
            Assert.Equal(new[] { "limited-1.svg", "limited-2.svg" }, cut.FindAll("img[src*='/Limit/']").Select(i => i.GetAttribute("src").Split('/').Last()));
        }

        [Fact]
        public void A_format_without_banlist_changes_shows_nothing()
        {
            var cut = Render<BanlistLogsSmall>(p => p.Add(x => x.gameplay, "rush-duel-sevens"));

            cut.WaitForAssertion(() => Assert.Equal("", cut.Markup.Trim()), Wait);
        }

        [Fact]
        public void A_duelist_without_games_or_decks_shows_the_empty_text()
        {
            var cut = Render<UserProfile>(p => p.Add(x => x.UserId, Guid.Parse("00000000-0000-4000-8000-000000000005")));

            cut.WaitForAssertion(() => Assert.Contains("Không có dữ liệu Deck Mẫu của Blog Writer", cut.Markup), Wait);
            // With no games, the first h5 in the card body is expected to read 0%.
            Assert.Equal("0%", cut.Find(".card-body h5").TextContent);
            Assert.DoesNotContain("Các danh hiệu đạt được", cut.Markup);
        }
    }
}
