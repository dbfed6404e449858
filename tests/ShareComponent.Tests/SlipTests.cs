/*
 * Renders three shared components through the ApiFactory-backed SiteContext and checks their
 * markup. It covers the skill links in tournament deck statistics, the toolbar's update prompt
 * when the app service reports a different version, and the rank shown for an XYZ monster card.
 */
using Microsoft.Extensions.DependencyInjection;
using InterfaceService.Services;
using ShareComponent.Shared;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    public class SlipTests : SiteContext
    {
        public SlipTests(ApiFactory api) : base(api)
        {
        }

        [Fact]
        public void Tournament_skill_links_go_to_the_format()
        {
            var cut = Render<TournamentDeckStatistics>(p => p.Add(x => x.id, 1).Add(x => x.gameplay, "duel-links"));

            // Waits for at least one skill link because the statistics load after the first
            // render. Without this wait the list below could be empty, and Assert.All passes on an
            // empty collection without checking anything.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("a[href*='/skills/']")), Wait);
            Assert.All(cut.FindAll("a[href*='/skills/']"), a => Assert.StartsWith("/gameplay/duel-links/skills/", a.GetAttribute("href")));
        }

        // The version answer may come at once (a prerender, a cached answer): the dialog must exist by then.
        private class OlderApp : IAppService
        {
            public Task<bool> IsTheSameVersion() => Task.FromResult(false);

            public string GetAppDownloadUrl() => "https://apps.example/update";
        }

        [Fact]
        public void An_older_app_is_asked_to_update()
        {
            // The stub is registered before Render so that the toolbar resolves it. Its
            // IsTheSameVersion returns false, which is the case that should show the update prompt
            // and the download link.
            Services.AddScoped<IAppService, OlderApp>();

            var cut = Render<MobileToolBar>();

            cut.WaitForAssertion(() => Assert.Contains("Bạn cần cập nhật app", cut.Markup));
            Assert.Equal("https://apps.example/update", cut.Find("a[target='_blank']").GetAttribute("href"));
        }

        [Fact]
        public void An_xyz_monster_shows_its_rank()
        {
            var card = new Card { Name = "Ebon Illusion Magician", Type = "XYZ Monster", Attribute = "DARK", Level = 7 };

            var cut = Render<CardInformation>(p => p.Add(x => x.currentItem, card));

            var rank = cut.Find("img[src$='rank.webp']");
            // The rank value is the text of the element right after the rank icon, so Level 7 on
            // an XYZ card is expected to show as 7.
            Assert.Equal("7", rank.NextElementSibling.TextContent);
        }
    }
}
