/*
 * Renders card-detail pages, card tiles, deck lists, deck views and download buttons against the
 * test API, and checks the links, prices, texts and downloaded files they produce. DeckLinks
 * gathers deck hrefs in page order, Decks turns ids into the hrefs expected, and RenderDecks
 * renders a list and waits until both match exactly, so order is part of each list test. DeckById
 * reads decks through the registered IDeckService, so expectations come from the same data the
 * components load. The culture test swaps the thread culture and restores it in a finally block.
 */
using System.Buffers.Binary;
using System.Text;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using ShareComponent.Shared;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    public class CardDeckJobsTests : SiteContext
    {
        public CardDeckJobsTests(ApiFactory api) : base(api)
        {
        }

        /// <summary>
        /// Distinct keeps each href's first occurrence in page order, so a deck linked twice (image
        /// and title, say) counts once. Internal static, so other test classes can call it.
        /// </summary>
        internal static List<string> DeckLinks<TComponent>(IRenderedComponent<TComponent> cut)
            where TComponent : IComponent
        {
            return cut.FindAll("a[href^='/deck/details/']").Select(a => a.GetAttribute("href")).Distinct().ToList();
        }

        private static string[] Decks(params int[] ids)
        {
            return ids.Select(id => "/deck/details/" + id).ToArray();
        }

        private IRenderedComponent<TComponent> RenderDecks<TComponent>(Action<ComponentParameterCollectionBuilder<TComponent>> parameters, params int[] expected)
            where TComponent : IComponent
        {
            var cut = Render(parameters);
            cut.WaitForAssertion(() => Assert.Equal(Decks(expected), DeckLinks(cut)), Wait);
            return cut;
        }

        private Deck DeckById(int id)
        {
            // Blocks on the async service call because the tests are synchronous.
            return Services.GetRequiredService<IDeckService>().GetDeckById(id).GetAwaiter().GetResult();
        }

        [Fact]
        public void A_cards_detail_shows_where_to_get_it_its_prices_decks_and_rulings()
        {
            // Switches the language first, so the English texts asserted below are rendered.
            UseEnglish();

            var cut = Render<CardDetailComponent>(p => p.Add(x => x.name, "blue-eyes-white-dragon"));

            cut.WaitForAssertion(() => Assert.Equal(Decks(3, 2, 1, 9, 8), DeckLinks(cut)), Wait);
            cut.WaitForAssertion(() => Assert.Equal(new[] { "/rulling/2" }, cut.FindAll("a[href^='/rulling/']").Select(a => a.GetAttribute("href"))), Wait);
            Assert.NotNull(cut.Find("a[href='/gameplay/duel-links/box/Legend of the White Dragon']"));
            Assert.NotNull(cut.Find("a[href='/gameplay/master-duel/box/Wings of the Azure Dragon']"));
            Assert.Contains("Level-Up Reward: Seto Kaiba", cut.Markup);
            Assert.DoesNotContain("Drop Reward", cut.Markup);
            // Only headings starting with "$" are prices; their order follows the page.
            Assert.Equal(new[] { "$2.85", "$2.40", "$45.20", "$3.10" }, cut.FindAll("h6").Select(h => h.TextContent.Trim()).Where(t => t.StartsWith("$")));
        }

        // The API gives prices in dollars with a '.'; a Vietnamese browser's culture must not read "2.85" as 285.
        [Fact]
        public void A_cards_prices_in_dong_are_the_same_in_a_vietnamese_browser()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // In vi-VN, '.' is the thousands separator, so a parse under this culture would turn
            // "2.85" into 285.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("vi-VN");
            try
            {
                var cut = Render<CardDetailComponent>(p => p.Add(x => x.name, "blue-eyes-white-dragon"));

                // Each value is the dollar price times 23500: 2.85 × 23500 = 66975, 45.20 × 23500
                // = 1062200. A culture-bound parse would give 6697500 for the first.
                cut.WaitForAssertion(() => Assert.Equal(new[] { "66975 VND", "56400 VND", "1062200 VND", "72850 VND" },
                    cut.FindAll("h6").Select(h => h.TextContent.Trim()).Where(t => t.EndsWith("VND"))), Wait);
            }
            finally
            {
                // Restores the thread's culture even on failure, so later tests on the thread are
                // unaffected.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void A_rush_cards_detail_shows_where_to_get_it_and_its_rush_decks()
        {
            var cut = Render<RushCardDetailComponent>(p => p.Add(x => x.name, "sevens-road-magician"));

            cut.WaitForAssertion(() => Assert.Equal(Decks(15, 14), DeckLinks(cut)), Wait);
            Assert.NotNull(cut.Find("a[href='/gameplay/rush-duel-sevens/box/Sevens Road Starter']"));
            Assert.NotNull(cut.Find("a[href='/gameplay/rush-duel-sevens/skills/road-to-sevens']"));
            Assert.Contains("Level-Up Reward: Yuga Ohdo", cut.Markup);
            // Rush cards show no dong prices at all.
            Assert.DoesNotContain("VND", cut.Markup);
        }

        [Fact]
        public void A_card_tile_links_to_its_page_and_shows_its_details_and_badges()
        {
            var tile = Render<CardAPIView>(p => p.Add(x => x.CardId, 89631139).Add(x => x.GameplayRarity, "duel-links").Add(x => x.NumberOfCard, 2));
            var rushTile = Render<CardAPIView>(p => p.Add(x => x.CardId, 160001001).Add(x => x.GameplayRarity, "rush-duel-sevens"));
            var card = new Card { CardId = 14558127, Name = "Ash Blossom & Joyous Spring", Type = "Tuner Monster", BanDuelLink = "1" };
            var skillTile = Render<CardViewSkill>(p => p.Add(x => x.Card, card).Add(x => x.GameplayRarity, "duel-links"));
            var deckTile = Render<CardViewDeckViewNoLink>(p => p.Add(x => x.Card, card).Add(x => x.GameplayRarity, "duel-links").Add(x => x.BanNumber, "2"));

            tile.WaitForAssertion(() => Assert.Equal("/card/blue-eyes-white-dragon", tile.Find("a[href]").GetAttribute("href")), Wait);
            Assert.Contains("Rồng Trắng Mắt Xanh", tile.Find(".tooltiptext-special-card").TextContent);
            // NumberOfCard 2 adds a "2 card" badge image.
            Assert.NotNull(tile.Find("img[alt='2 card']"));
            rushTile.WaitForAssertion(() => Assert.Equal("/rush-duel/card/sevens-road-magician", rushTile.Find("a[href]").GetAttribute("href")), Wait);
            Assert.Equal("/card/ash-blossom-joyous-spring", skillTile.Find("a[href]").GetAttribute("href"));
            // The card's BanDuelLink of "1" gives the limited-1 badge.
            Assert.EndsWith("limited-1.svg", skillTile.Find("img[src*='Limit/']").GetAttribute("src"));
            Assert.Contains("Ash Blossom & Joyous Spring", skillTile.Find(".tooltiptext-special-card").TextContent);
            Assert.Empty(deckTile.FindAll("a[href]"));
            // The deck tile's card has BanDuelLink "1", yet the badge is limited-2: the BanNumber
            // parameter wins. The tile also has no link.
            Assert.EndsWith("limited-2.svg", deckTile.Find("img[src*='Limit/']").GetAttribute("src"));
        }

        // A tile placed without a format; a list's tile handed another card shows that card's badges.
        [Fact]
        public void A_card_tile_needs_no_format_and_follows_the_card_it_is_handed()
        {
            var card = new Card { CardId = 14558127, Name = "Ash Blossom & Joyous Spring", Type = "Tuner Monster", BanDuelLink = "1" };
            // No GameplayRarity is passed; the tile must still resolve its link.
            var tile = Render<CardAPIView>(p => p.Add(x => x.CardId, 89631139));
            var skillTile = Render<CardViewSkill>(p => p.Add(x => x.Card, card));
            var listTile = Render<CardView>(p => p.Add(x => x.Card, card).Add(x => x.GameplayRarity, "duel-links"));

            tile.WaitForAssertion(() => Assert.Equal("/card/blue-eyes-white-dragon", tile.Find("a[href]").GetAttribute("href")), Wait);
            Assert.Equal("/card/ash-blossom-joyous-spring", skillTile.Find("a[href]").GetAttribute("href"));
            Assert.NotNull(listTile.Find("img[src*='Limit/']"));
            // Hands the same tile a card without a ban value; its badge must disappear, not remain
            // from the earlier card.
            listTile.Render(p => p.Add(x => x.Card, new Card { CardId = 89631139, Name = "Blue-Eyes White Dragon", Type = "Normal Monster" }));
            Assert.Empty(listTile.FindAll("img[src*='Limit/']"));
        }

        // The desktop row of a deck whose archetype is not set.
        [Fact]
        public void A_deck_without_archetype_is_shown()
        {
            var deck = DeckById(1);
            // Clears the archetype to check the row still renders its other content.
            deck.DeckArchetype = null;

            var cut = Render<DeckView>(p => p.Add(x => x.Deck, deck));

            cut.WaitForAssertion(() => Assert.Contains("Kaiba Fan", cut.Markup), Wait);
        }

        [Fact]
        public void A_translation_report_is_sent_and_a_name_suggestion_names_the_card()
        {
            var report = Render<TranslationReportButton>(p => p.Add(x => x.CardId, 160001001).Add(x => x.IsRushDuel, true));
            var suggestion = Render<UpdateCardNameTranslationButton>(p => p.Add(x => x.CardId, 160001001).Add(x => x.IsRushCard, true));

            report.Find("button").Click();

            // After sending, the report button turns disabled and shows the sent message.
            report.WaitForAssertion(() => Assert.Contains("Đã gửi báo cáo", report.Find("button[disabled]").TextContent), Wait);
            Assert.Equal("openCardNameSugguestion(160001001, true)", suggestion.Find("button").GetAttribute("onclick"));
        }

        // The bytes the button hands to the browser's DownloadFile, as text.
        private string Downloaded<TComponent>(IRenderedComponent<TComponent> cut, string extension)
            where TComponent : IComponent
        {
            // Plans the DownloadFile call so it completes and is recorded.
            JSInterop.SetupVoid("DownloadFile", _ => true).SetVoidResult();

            cut.Find("button").Click();

            cut.WaitForState(() => JSInterop.Invocations["DownloadFile"].Count == 1, Wait);
            var call = JSInterop.Invocations["DownloadFile"][0];
            // The first argument is the file name, which must start with the deck's number and end
            // with the format's extension.
            Assert.StartsWith("Deck #1 ", (string)call.Arguments[0]);
            Assert.EndsWith(extension, (string)call.Arguments[0]);
            // The second argument is a stream reference; the test expects a MemoryStream
            // underneath and decodes its bytes as UTF-8.
            return Encoding.UTF8.GetString(((MemoryStream)((Microsoft.JSInterop.DotNetStreamReference)call.Arguments[1]).Stream).ToArray());
        }

        [Fact]
        public void A_deck_downloads_as_a_ydk_file_with_its_card_ids()
        {
            var deck = DeckById(1);

            var text = Downloaded(Render<DownloadYDKButton>(p => p.Add(x => x.DeckId, 1)), ".ydk");

            var lines = text.Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            // Ids from "#main" up to "!side", with the "#extra" marker skipped, so main and extra
            // cards together are compared with CardIDList.
            var main = lines.SkipWhile(l => l != "#main").Skip(1).TakeWhile(l => l != "!side").Where(l => l != "#extra").Select(int.Parse);
            var side = lines.SkipWhile(l => l != "!side").Skip(1).Select(int.Parse);
            // Order() on both sides makes the comparison ignore card order.
            Assert.Equal(deck.CardIDList.Order(), main.Order());
            Assert.Equal(deck.SideDeckCardIDList.Order(), side.Order());
        }

        [Fact]
        public void A_deck_downloads_as_edo_text_with_its_card_ids()
        {
            var deck = DeckById(1);

            var text = Downloaded(Render<DownloadEDOButton>(p => p.Add(x => x.DeckId, 1)), ".txt");

            Assert.StartsWith("ydke://", text);
            var parts = text["ydke://".Length..].Split('!').Select(part => Convert.FromBase64String(part)).Select(bytes =>
                Enumerable.Range(0, bytes.Length / 4).Select(i => BinaryPrimitives.ReadInt32LittleEndian(bytes.AsSpan(i * 4))).ToList()).ToList();
            Assert.Equal(deck.CardIDList.Order(), parts[0].Concat(parts[1]).Order());
            Assert.Equal(deck.SideDeckCardIDList.Order(), parts[2].Order());
        }

        [Fact]
        public void A_characters_decks_are_listed_newest_first()
        {
            // Newest first: ids 7 down to 3.
            var cut = RenderDecks<ExampleDeckForCharacter>(p => p.Add(x => x.Character, "Yami Yugi").Add(x => x.gameplay, "duel-links"), 7, 6, 5, 4, 3);

            Assert.Equal("Deck sử dụng nhân vật Yami Yugi trong DUEL LINKS", cut.Find("h3").TextContent);
        }

        [Fact]
        public void A_skills_decks_are_listed()
        {
            var cut = RenderDecks<ExampleDeckForSkill>(p => p.Add(x => x.Skill, "Peak Performance").Add(x => x.gameplay, "duel-links"), 2, 1);

            Assert.Contains("Peak Performance", cut.Find("h3").TextContent);
        }

        [Fact]
        public void A_guides_decks_are_those_of_its_archetype_in_the_format()
        {
            var cut = RenderDecks<ExampleDeckForGuide>(p => p.Add(x => x.guideId, 1).Add(x => x.gameplay, "duel-links"), 3, 2, 1);

            // The guide links to the archetype's top-deck page in the same format.
            Assert.Equal("/gameplay/duel-links/topdeck/blue-eyes", cut.Find("a.btn[href*='/topdeck/']").GetAttribute("href"));
        }

        [Fact]
        public void A_formats_newest_decks_are_listed()
        {
            var cut = RenderDecks<TopDeckList>(p => p.Add(x => x.gameplay, "master-duel"), 13, 12, 11, 10, 9, 8);

            Assert.Equal("Một số Deck mới", cut.Find("h4").TextContent);
        }

        [Fact]
        public void An_archetypes_breakdown_shows_its_sample_deck()
        {
            UseEnglish();

            var cut = Render<BreakDownExampleDeck>(p => p.Add(x => x.archetype, "blue-eyes").Add(x => x.gameplay, "duel-links"));

            cut.WaitForAssertion(() => Assert.Equal("Sample Deck #1", cut.Find("h4 a[href='/deck/details/1']").TextContent), Wait);
            // 20 main, 2 extra and 2 side cards: deck 1's 24 cards.
            cut.WaitForAssertion(() => Assert.Contains("Main: 20 Extra: 2 Side: 2", cut.Markup), Wait);
        }

        // A sample deck taken back from the state its page kept still offers the quick view of its cards.
        [Fact]
        public void A_restored_sample_deck_keeps_the_quick_view_of_its_cards()
        {
            var shown = Render<ExampleDeckView>(p => p.Add(x => x.DeckId, 1).Add(x => x.Deck, DeckById(1)));
            shown.WaitForAssertion(() => Assert.NotEmpty(shown.FindAll("[id^='quick-view-card-']")), Wait);
            // Persists the first view's state; the second render gets only the id, so its deck
            // must come from that state.
            State.TriggerOnPersisting();

            var restored = Render<ExampleDeckView>(p => p.Add(x => x.DeckId, 1));

            // The restored view must offer as many quick views as the first one.
            Assert.Equal(shown.FindAll("[id^='quick-view-card-']").Count, restored.FindAll("[id^='quick-view-card-']").Count);
        }

        [Fact]
        public void A_decks_card_grid_counts_its_cards_and_a_tap_opens_and_closes_the_card()
        {
            // Gives the GetScreenWidth call a fixed answer of 500.
            JSInterop.Setup<double>("GetScreenWidth").SetResult(500);

            var cut = Render<ExampleDeckViewInitialize>(p => p.Add(x => x.Deck, DeckById(1)));

            cut.WaitForAssertion(() => Assert.Equal("Main: 20 Extra: 2 Side: 2", cut.Find("p.m-0").TextContent), Wait);
            // One grid cell per card: 20 + 2 + 2 = 24.
            Assert.Equal(24, cut.FindAll("div.col-2").Count);
            cut.FindAll("div.col-2")[0].Click();
            cut.WaitForAssertion(() => Assert.Contains("Thông tin lá bài", cut.Find(".modal-dialog-box").TextContent), Wait);
            // The modal must name the tapped card, taken from the cell image's alt while skipping
            // the rarity image.
            Assert.Contains(cut.FindAll("div.col-2")[0].QuerySelector("img[alt]:not([alt$='Rarity'])").GetAttribute("alt"), cut.Find(".modal-dialog-box").TextContent);
            // The close button labelled "Đóng" must remove the modal.
            cut.FindAll(".modal-dialog-box button").Single(b => b.TextContent == "Đóng").Click();
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal-dialog-box")), Wait);
        }
    }
}
