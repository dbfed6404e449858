/*
 * Checks that the example deck list for an archetype shows only that archetype's decks. It renders
 * the list against the seeded API and compares the distinct deck links, newest first.
 */
using ShareComponent.Shared;

namespace ShareComponent.Tests
{
    public class ExampleDeckTests : SiteContext
    {
        public ExampleDeckTests(ApiFactory api) : base(api)
        {
        }

        [Fact]
        public void An_archetype_shows_its_own_decks_only()
        {
            var cut = Render<ExampleDeckForArchetypeGameplay>(p => p
                .Add(x => x.archetype, "Dark Magician")
                .Add(x => x.gameplay, "duel-links"));

            // Waits for the first deck link before the full list is read.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("a[href^='/deck/details/']")), Wait);
            var deckLinks = cut.FindAll("a[href^='/deck/details/']").Select(a => a.GetAttribute("href")).Distinct().ToList();
            Assert.Equal(new[] { "/deck/details/5", "/deck/details/4" }, deckLinks);
        }
    }
}
