/*
 * Checks three things: how deck lists page, how a deck's cards are grouped into tiles and
 * sections, and what deck components show when there are no decks. The paging tests swap the API
 * client for one whose requests pass through ManyDecks, which inflates the seeded deck list to a
 * chosen count so page boundaries can be hit exactly. RenderNamed mounts a library component by
 * name through DynamicComponent, and Pager and Decks turn the result into short strings for
 * comparison. The other tests call the deck service or the GetDeckCard extension directly and
 * render or inspect the result.
 */
using System.Net.Http.Json;
using System.Text.Json;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using ShareComponent.Shared;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    public class DeckRulesTests : SiteContext
    {
        public DeckRulesTests(ApiFactory api) : base(api)
        {
        }

        // Answers a deck list with as many copies of its first deck as asked, numbered 1..count.
        private class ManyDecks : DelegatingHandler
        {
            private readonly int count;

            public ManyDecks(int count)
            {
                this.count = count;
            }

            /// <summary>
            /// Forwards the request first so the real API answers, then rewrites only the deck list
            /// responses.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var response = await base.SendAsync(request, cancellationToken);
                var path = request.RequestUri.AbsolutePath;
                // Responses from all other routes are returned untouched.
                if (path.StartsWith("/api/TopDeck/") || path.StartsWith("/api/Deck/GetDeckBy"))
                {
                    // Reading element 0 throws when the seeded answer is empty, so the rewritten
                    // routes must return at least one deck.
                    var first = JsonSerializer.Serialize((await response.Content.ReadFromJsonAsync<List<Deck>>(cancellationToken))[0]);
                    response.Content = JsonContent.Create(Enumerable.Range(1, count).Select(id =>
                    {
                        // Each copy is deserialized afresh from the same JSON. The copies are
                        // separate objects, so setting Id on one leaves the others alone, and the
                        // ids run from 1 to count.
                        var deck = JsonSerializer.Deserialize<Deck>(first);
                        deck.Id = id;
                        return deck;
                    }).ToList());
                }
                return response;
            }
        }

        // The library component of that name, given one parameter and the format.
        private IRenderedComponent<DynamicComponent> RenderNamed(string component, string name, object value, string gameplay)
        {
            // The type is looked up by its full name in the library assembly. For an unknown name,
            // GetType returns null.
            var type = typeof(TopDeckList).Assembly.GetType("ShareComponent.Shared." + component);
            // Every named component gets the format under the lower-case key "gameplay", as well
            // as its own parameter.
            var parameters = new Dictionary<string, object> { [name] = value, ["gameplay"] = gameplay };
            return Render<DynamicComponent>(p => p.Add(x => x.Type, type).Add(x => x.Parameters, parameters));
        }

        // The pager as a person reads it: "current / total", then the page numbers, the current one starred.
        private static string Pager<TComponent>(IRenderedComponent<TComponent> cut)
            where TComponent : IComponent
        {
            // Only the number items marked d-sm-block are read, and the "(current)" marker on the
            // active page becomes a star.
            var numbers = cut.FindAll("li.d-sm-block").Select(li => li.TextContent.Replace("(current)", "*"));
            var text = cut.Find(".page-link-static").TextContent + " " + string.Join(" ", numbers);
            // A null separator splits on any whitespace. Re-joining with single spaces and then
            // replacing " *" glues the star to its number: "1 / 2", "1 *", "2" becomes "1 / 2 1*
            // 2".
            return string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Replace(" *", "*");
        }

        private static string[] Decks(int from, int to)
        {
            // Range(to, from - to + 1) runs from to up to from, and Reverse makes it newest first.
            // Decks(7, 2) gives deck links 7, 6, 5, 4, 3, 2.
            return Enumerable.Range(to, from - to + 1).Reverse().Select(id => "/deck/details/" + id).ToArray();
        }

        /// <summary>
        /// Each case gives the component, its parameter, the deck count the handler creates, the
        /// page size, and the pager text on the first and last pages. With 36 decks at 6 per page,
        /// the pager shows three page numbers and an ellipsis.
        /// </summary>
        [Theory]
        [InlineData("TopDeckList", "gameplay", "duel-links", 5, 6, "1 / 1 1*", "1 / 1 1*")]
        [InlineData("TopDeckList", "gameplay", "duel-links", 6, 6, "1 / 1 1*", "1 / 1 1*")]
        [InlineData("TopDeckList", "gameplay", "duel-links", 7, 6, "1 / 2 1* 2", "2 / 2 1 2*")]
        [InlineData("TopDeckList", "gameplay", "duel-links", 36, 6, "1 / 6 1* 2 3 ...", "6 / 6 ... 4 5 6*")]
        [InlineData("ExampleDeckForArchetypeGameplay", "archetype", "blue-eyes", 11, 5, "1 / 3 1* 2 3", "3 / 3 1 2 3*")]
        [InlineData("ExampleDeckForArchetypeGameplay", "archetype", "blue-eyes", 30, 5, "1 / 6 1* 2 3 ...", "6 / 6 ... 4 5 6*")]
        [InlineData("ExampleDeckForCharacter", "Character", "Yami Yugi", 11, 5, "1 / 3 1* 2 3", "3 / 3 1 2 3*")]
        [InlineData("ExampleDeckForSkill", "Skill", "Peak Performance", 11, 5, "1 / 3 1* 2 3", "3 / 3 1 2 3*")]
        [InlineData("ExampleDeckForGuide", "guideId", 1, 11, 5, "1 / 3 1* 2 3", "3 / 3 1 2 3*")]
        public void Deck_lists_page_newest_first(string component, string name, object value, int count, int pageSize, string firstPager, string lastPager)
        {
            // When a single service is resolved, the latest registration of its type wins, so the
            // component gets the inflating client.
            Services.AddScoped(_ => Api.CreateDefaultClient(new ManyDecks(count)));

            var cut = RenderNamed(component, name, value, "duel-links");

            // The first page holds the newest pageSize ids, or all of them when there are fewer.
            // With count 5 and size 6, Math.Max stops the range at 1, giving 5 down to 1.
            cut.WaitForAssertion(() => Assert.Equal(Decks(count, Math.Max(1, count - pageSize + 1)), CardDeckJobsTests.DeckLinks(cut)), Wait);
            Assert.Equal(firstPager, Pager(cut));
            // Ceiling division: 7 decks at 6 per page gives (7 + 5) / 6 = 2 pages.
            var totalPages = (count + pageSize - 1) / pageSize;
            if (totalPages > 1)
            {
                // The last anchor in the pager is clicked, and the final page is expected to
                // follow.
                cut.FindAll("a.page-link").Last().Click();
                // The final page holds the remainder. With 11 decks at 5 per page, 11 - 2 * 5 = 1,
                // so only deck 1 is left.
                cut.WaitForAssertion(() => Assert.Equal(Decks(count - (totalPages - 1) * pageSize, 1), CardDeckJobsTests.DeckLinks(cut)), Wait);
            }
            // With a single page no click happens, so the pager must still read as it did at
            // first.
            Assert.Equal(lastPager, Pager(cut));
        }

        // Main over 30 cards or a Rush deck: one tile per card with its count; else one tile per copy.
        [Theory]
        [InlineData(1, 1, 24, "")]
        [InlineData(1, 2, 11, "6 card,6 card,6 card,6 card,6 card,2 card,4 card,4 card,4 card")]
        [InlineData(14, 1, 3, "3 card,3 card,3 card")]
        public void A_decks_copies_are_grouped_by_size_and_format(int deckId, int times, int tiles, string counts)
        {
            // Loads the seeded deck through the service and blocks for it, since this test method
            // is synchronous.
            var deck = Services.GetRequiredService<IDeckService>().GetDeckById(deckId).GetAwaiter().GetResult();
            // Repeating the id list multiplies every card's copies. With times 2, deck 1 moves
            // into the grouped layout, and 24 tiles become 11.
            deck.CardIDList = Enumerable.Repeat(deck.CardIDList, times).SelectMany(ids => ids).ToList();

            var cut = Render<ExampleDeckViewInitialize>(p => p.Add(x => x.Deck, deck));

            cut.WaitForAssertion(() => Assert.Equal(tiles, cut.FindAll("div.col-2").Count), Wait);
            // Count badges are images whose alt text ends in " card". Tiles without one are
            // skipped, so an ungrouped deck gives the empty string.
            var badges = cut.FindAll("div.col-2").Select(tile => tile.QuerySelector("img[alt$=' card']")?.GetAttribute("alt")).Where(alt => alt != null);
            Assert.Equal(counts, string.Join(",", badges));
        }

        [Fact]
        public void A_decks_cards_split_into_main_extra_and_side_with_counts()
        {
            var dragon = new Card { CardId = 1, Name = "Dragon", Type = "Normal Monster", RarityDuelLink = "UR" };
            var spell = new Card { CardId = 2, Name = "Raigeki", Type = "Spell Card" };
            var synchro = new Card { CardId = 3, Name = "Spirit", Type = "Synchro Tuner Monster" };
            var link = new Card { CardId = 4, Name = "Kagari", Type = "Link Monster", RarityDuelLink = "UR" };
            var trap = new Card { CardId = 5, Name = "Mirror Force", Type = "Trap Card" };
            var unused = new Card { CardId = 6, Name = "Unused", Type = "Effect Monster" };
            // The source list holds a null, a card no id refers to, and Dragon twice, to show that
            // the lookup tolerates all three.
            var cards = new List<Card> { link, trap, synchro, null, dragon, spell, unused, dragon };

            // The Synchro and Link monsters go to extra even though their ids come in the main
            // list. Raigeki appears in both main and side.
            var model = cards.GetDeckCard(new List<int> { 3, 1, 4, 1, 2, 3, 1 }, new List<int> { 5, 2, 5 }, "duel-links");

            // Formats each section as name x count, in the order the model holds its cards.
            string Names(List<DeckCard> list) => string.Join(",", list.Select(c => c.Card.Name + "x" + c.Count));
            Assert.Equal("Dragonx3,Raigekix1", Names(model.MainCards));
            Assert.Equal("Spiritx2,Kagarix1", Names(model.ExtraCards));
            Assert.Equal("Raigekix1,Mirror Forcex2", Names(model.SideCards));
            // Totals count copies: main 3 + 1 = 4, extra 2 + 1 = 3, side 1 + 2 = 3.
            Assert.Equal((4, 3, 3), (model.MainDeckCount, model.ExtraDeckCount, model.SideDeckCount));
            // UR cards come from both main and extra. Dragon counts three even though the source
            // list holds it twice.
            Assert.Equal("Dragonx3,Kagarix1", Names(model.URCards));
            // Without the format argument no UR cards are listed, and a null side list is
            // accepted.
            Assert.Empty(cards.GetDeckCard(new List<int> { 1 }, null).URCards);
            // A null card list gives an empty model instead of an exception.
            Assert.Empty(((List<Card>)null).GetDeckCard(new List<int> { 1 }, null).MainCards);
        }

        /// <summary>
        /// Each case renders a component in the rush-duel-sevens format, where the seed data gives
        /// it no decks, and expects its empty text.
        /// </summary>
        [Theory]
        [InlineData("ExampleDeckForCharacter", "Character", "Seto Kaiba", "Không có dữ liệu Deck Mẫu sử dụng nhân vật")]
        [InlineData("ExampleDeckForSkill", "Skill", "Peak Performance", "Không có dữ liệu Deck Mẫu được sử dụng Skill")]
        [InlineData("BreakDownExampleDeck", "archetype", "blue-eyes", "Không có dữ liệu Deck")]
        [InlineData("ExampleDeckForCard", "CardName", "blue-eyes-white-dragon", "Không có dữ liệu Deck Mẫu sử dụng lá bài")]
        public void No_decks_show_the_empty_text(string component, string name, string value, string emptyText)
        {
            var cut = RenderNamed(component, name, value, "rush-duel-sevens");

            cut.WaitForAssertion(() =>
            {
                // Both checks sit in one wait, so it succeeds only once the loading placeholder is
                // gone and the empty text is shown at the same time.
                Assert.DoesNotContain("skeleton", cut.Markup, StringComparison.OrdinalIgnoreCase);
                Assert.Contains(emptyText, cut.Markup);
            }, Wait);
            // No deck links may remain once loading is done.
            Assert.Empty(CardDeckJobsTests.DeckLinks(cut));
        }
    }
}
