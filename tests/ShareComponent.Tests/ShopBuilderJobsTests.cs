/*
 * Drives the shop, deck builder, deck-pack and combo components against the in-process API with
 * bUnit, and checks the rendered markup, what lands in local storage and what the API returns
 * afterwards. ShopContext puts an in-memory localStorage over SiteContext's services and adds
 * blocking helpers that query the same services the components use, so a test can act through the
 * UI and then check the stored result directly. Most tests follow one order: render, wait until
 * the API's data is shown, Settle, click, then wait again before reading results. The three test
 * classes differ mainly in the signed-in user they pass to the base.
 */
using System.Text.Json;
using InterfaceService.Services;
using Microsoft.Extensions.DependencyInjection;
using ShareComponent.Shared;
using ShopService.Services;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    // The browser's localStorage: what the library writes there, it reads back.
    public class MemoryStorage : ILocalStorage
    {
        /// <summary>
        /// Each value is kept as its JSON text under the key the library uses, and every service
        /// that resolves this instance sees the same items.
        /// </summary>
        private readonly Dictionary<string, string> items = new();

        public Task<T> GetItem<T>(string key)
        {
            // A missing key yields default(T), for example null for a cart list. Each read
            // deserializes afresh, so changing a returned object leaves the stored text untouched
            // until SetItem runs.
            return Task.FromResult(items.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default);
        }

        public Task SetItem<T>(string key, T value)
        {
            // Overwrites any earlier value under the same key; nothing is merged.
            items[key] = JsonSerializer.Serialize(value);
            return Task.CompletedTask;
        }
    }

    // What the shop, the deck builder and the combo jobs share: the local storage, the waits, the API's answers.
    public abstract class ShopContext : SiteContext
    {
        protected ShopContext(ApiFactory api, string email = null) : base(api, email)
        {
            // Registered after the base's services, so this is the ILocalStorage the container
            // resolves even if the library registered its own.
            Services.AddScoped<ILocalStorage, MemoryStorage>();
        }

        protected T Ask<T>(Func<IServiceProvider, Task<T>> call)
        {
            // Blocks the test thread until the service call finishes, so the helpers below can
            // read the API or storage synchronously, outside the renderer.
            return call(Services).GetAwaiter().GetResult();
        }

        protected Deck DeckById(int id)
        {
            // Goes through the library's deck service, the same path the components use. A deleted
            // deck comes back null, and the owner test relies on that.
            return Ask(s => s.GetRequiredService<IDeckService>().GetDeckById(id));
        }

        protected List<Cart> LocalCart()
        {
            // Reads the cart kept in local storage, unlike UserCart, which asks the API for the
            // user's saved cart.
            return Ask(s => s.GetRequiredService<IShopService>().GetCurrentCart());
        }

        protected void SetLocalCart(params Cart[] carts)
        {
            // Writes through the shop service so the cart lands under the key the components read.
            // Call it before rendering so the component sees the cart on its first load.
            Services.GetRequiredService<IShopService>().SetCurrentCart(carts.ToList()).GetAwaiter().GetResult();
        }

        protected List<Cart> UserCart(string email)
        {
            // Looks up the user's id by email first, so the user must exist in the seed data.
            return Ask(s => s.GetRequiredService<IShopService>().GetCurrentUserCart(User(email).Id));
        }

        protected CustomUser User(string email)
        {
            return Ask(s => s.GetRequiredService<IUserService>().GetSingleUserByEmail(email));
        }

        // The deck builder's pool: its tiles, the names of its cards, the tile of a card.
        private const string PoolTile = "div.col-sm-2.col-3.text-center";

        protected static List<string> PoolNames(IRenderedComponent<DeckBuilder> cut)
        {
            // The alt text of each pool image is the card's name, listed in the order the tiles
            // are rendered.
            return cut.FindAll(PoolTile + " img").Select(i => i.GetAttribute("alt")).ToList();
        }

        protected static AngleSharp.Dom.IElement PoolCard(IRenderedComponent<DeckBuilder> cut, string name)
        {
            // Matches the tile that wraps the image whose alt equals the name exactly; Find throws
            // when no tile matches.
            return cut.Find($"{PoolTile}:has(img[alt='{name}'])");
        }

        // A button by its text, the deck counts the builder shows.
        protected static AngleSharp.Dom.IElement Button<TComponent>(IRenderedComponent<TComponent> cut, string text)
            where TComponent : Microsoft.AspNetCore.Components.IComponent
        {
            // Matches on a substring and takes the first button in document order, so a short text
            // such as "+" hits the first button containing it. First throws when nothing matches,
            // which lets WaitForAssertion use this call as a wait for the button to appear.
            return cut.FindAll("button").First(b => b.TextContent.Contains(text));
        }

        protected static List<string> Counts(IRenderedComponent<DeckBuilder> cut)
        {
            // Keeps only paragraphs shaped like "Main Deck (42)", in page order.
            return cut.FindAll("p").Select(p => p.TextContent).Where(t => t.EndsWith(")") && t.Contains(" Deck (")).ToList();
        }

        protected IRenderedComponent<DeckBuilder> RenderBuilder(Action<ComponentParameterCollectionBuilder<DeckBuilder>> parameters)
        {
            var cut = Render(parameters);
            // The pool is ready once all 17 tiles are shown and no spinner remains. Later tests
            // click cards by name and count on exactly these 17.
            cut.WaitForAssertion(() => Assert.Equal((17, 0), (PoolNames(cut).Count, cut.FindAll(".spinner-border").Count)), Wait);
            Settle(cut);
            return cut;
        }

        // A wait may pass on a render in the middle of the renderer's work: the handlers are the last ones after it.
        protected static void Settle<TComponent>(IRenderedComponent<TComponent> cut)
            where TComponent : Microsoft.AspNetCore.Components.IComponent
        {
            // Queues an empty action on the renderer's dispatcher and waits for it, so any work
            // queued before it has already run.
            cut.InvokeAsync(() => { }).GetAwaiter().GetResult();
        }
    }

    public class ShopBuilderJobsTests : ShopContext
    {
        public ShopBuilderJobsTests(ApiFactory api) : base(api)
        {
        }

        [Fact]
        public void A_printed_deck_is_priced_and_put_in_the_cart()
        {
            // The cart widget is rendered first so it is already live when the deck view adds the
            // item, and it must show that item without a reload.
            var cart = Render<ShoppingCart>();
            var cut = Render<ExampleDeckViewCustom>(p => p.Add(x => x.Deck, DeckById(1)));

            // 20 main, 2 extra and 2 side cards, in ink
            cut.WaitForAssertion(() => Assert.Equal("Giá: 72.000 VNĐ", cut.Find("h4").TextContent), Wait);
            // The click comes only after settling, so the button's handler belongs to the render
            // that shows the price.
            Settle(cut);
            cut.Find("button.btn-primary").Click();

            cut.WaitForAssertion(() => Assert.Single(LocalCart()), Wait);
            // The cart keeps the deck's id and the shown price. 20 + 2 + 2 = 24 cards, and 72000 /
            // 24 = 3000 per card, the same per-card price the builder shows.
            Assert.Equal((1, 72000d), (LocalCart()[0].ItemId, LocalCart()[0].SubTotal));
            cart.WaitForAssertion(() => Assert.Contains("Blue-Eyes Alternative", cart.Find(".widget-cart").TextContent), Wait);
            Assert.Equal("72.000 VNĐ", cart.Find(".widget-cart .text-custom.fs-base").TextContent);
        }

        [Fact]
        public void A_copy_added_with_plus_reprices_the_printed_deck()
        {
            var cut = RenderBuilder(p => p.Add(x => x.IsShop, true));
            // One click adds one copy of the first pool card, priced at 3.000.
            PoolCard(cut, PoolNames(cut)[0]).Click();
            Assert.Equal("Giá: 3.000", cut.FindAll("h4")[1].TextContent);

            // "+" adds another copy, so the price doubles from 3.000 to 6.000.
            Button(cut, "+").Click();

            Assert.Equal("Giá: 6.000", cut.FindAll("h4")[1].TextContent);
        }

        [Fact]
        public void A_decks_packs_and_an_archetypes_packs_link_to_the_boxes()
        {
            // Must run before rendering, because the box texts below are the English ones.
            UseEnglish();
            var deck = Render<DeckPackBox>(p => p.Add(x => x.DeckId, 1));
            var archetype = Render<ArchetypePackBox>(p => p.Add(x => x.Archetype, "Dark Magician").Add(x => x.Gameplay, "duel-links"));

            deck.WaitForAssertion(() => Assert.NotEmpty(deck.FindAll("a[href*='/box/']")), Wait);
            // The links are compared as a sequence, so their order is part of the check.
            Assert.Equal(new[] { "/gameplay/duel-links/box/legend-of-the-white-dragon", "/gameplay/duel-links/box/sky-strike-assault", "/gameplay/duel-links/box/magicians-awakening" }, deck.FindAll("a[href*='/box/']").Select(a => a.GetAttribute("href")));
            Assert.Equal("Has 11 UR in this deck", deck.FindAll("a[href*='/box/'] h6")[1].TextContent);
            archetype.WaitForAssertion(() => Assert.NotEmpty(archetype.FindAll("a[href*='/box/']")), Wait);
            Assert.Equal("/gameplay/duel-links/box/magicians-awakening", archetype.Find("a[href*='/box/']").GetAttribute("href"));
            Assert.Equal("Has 2 UR & 2 SR from this deck-type", archetype.FindAll("a[href*='/box/'] h6")[1].TextContent);

            // Re-rendering with a new DeckId must reload the boxes; the first box link of deck 4
            // is checked.
            deck.Render(p => p.Add(x => x.DeckId, 4));
            deck.WaitForAssertion(() => Assert.Equal("/gameplay/duel-links/box/magicians-awakening", deck.Find("a[href*='/box/']").GetAttribute("href")), Wait);
        }

        [Fact]
        public void A_decks_combo_is_shown_on_its_board_with_the_others_listed()
        {
            var cut = Render<DeckCombo>(p => p.Add(x => x.DeckId, 1));

            cut.WaitForAssertion(() => Assert.NotNull(cut.Find(".play-board-container")), Wait);
            Assert.Equal("Deck Combo: #2 - Peak Performance mở đầu", cut.Find("h5").TextContent);
            Assert.Equal("/combo/1", cut.Find(".card-body a").GetAttribute("href"));
            // The board is drawn through JS. Loose interop records the initBoard call, and the
            // test polls for it because the call comes after the render.
            Assert.True(SpinWait.SpinUntil(() => JSInterop.Invocations["initBoard"].Any(), Wait));
            // The second argument is the board as JSON text. Its log has four entries, and the
            // first one names card 89631139.
            var board = JsonDocument.Parse((string)JSInterop.Invocations["initBoard"][0].Arguments[1]).RootElement;
            Assert.Equal(4, board.GetProperty("log").GetArrayLength());
            Assert.Equal(89631139, board.GetProperty("log")[0].GetProperty("cardId").GetInt32());
        }

        // Opening the edit page of a combo that does not exist leads to the not-found page.
        [Fact]
        public void An_unknown_combo_leads_to_not_found()
        {
            var cut = Render<ShareComponent.Shared.Combo>(p => p.Add(x => x.ComboId, 999).Add(x => x.IsEdit, true));

            var navigation = Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
            // The component answers an unknown id by navigating to /404, and it renders no edit
            // inputs.
            cut.WaitForAssertion(() => Assert.EndsWith("/404", navigation.Uri), Wait);
            Assert.Empty(cut.FindAll("input.form-control"));
        }
    }

    // Jobs of a signed-in user: the cart's merge, the deck builder and the shop's deck builder.
    public class SignedInShopBuilderJobsTests : ShopContext
    {
        private const string Email = "deck.tester@mail.example";

        public SignedInShopBuilderJobsTests(ApiFactory api) : base(api, Email)
        {
        }

        [Fact]
        public void The_local_cart_joins_the_users_cart_is_totalled_and_loses_a_removed_item()
        {
            // Seeded before rendering. On load the component joins this local item to the user's
            // saved cart, which already holds item 16.
            SetLocalCart(new Cart { ItemId = 1, Category = "Deck", Name = "Blue-Eyes Alternative", SubTotal = 72000, PrintSetting = 3 });

            var cut = Render<ShoppingCart>();

            // The label counts both items once the merge is done.
            cut.WaitForAssertion(() => Assert.Equal("2", cut.Find(".navbar-tool-label").TextContent), Wait);
            Settle(cut);
            Assert.Equal(new[] { "Blue-Eyes in", "Blue-Eyes Alternative" }, cut.FindAll(".widget-product-title").Select(t => t.TextContent));
            // 159.000 is 72.000 for the local deck plus 87.000 for the item that was already
            // saved.
            Assert.Equal("159.000 VNĐ", cut.Find(".text-custom.fs-base").TextContent);
            // The server cart now lists the item it already held first and the local one after it.
            Assert.Equal(new[] { 16, 1 }, UserCart(Email).Select(c => c.ItemId));

            // Removes the first row, which is item 16.
            cut.FindAll("button[aria-label='Remove']")[0].Click();

            cut.WaitForAssertion(() => Assert.Equal("72.000 VNĐ", cut.Find(".text-custom.fs-base").TextContent), Wait);
            // The removal reaches both the server cart and local storage, leaving only item 1 in
            // each.
            Assert.Equal(new[] { 1 }, UserCart(Email).Select(c => c.ItemId));
            Assert.Equal(new[] { 1 }, LocalCart().Select(c => c.ItemId));
        }

        [Fact]
        public void A_built_deck_is_saved_for_its_owner_with_a_share_link()
        {
            var cut = RenderBuilder(p => p.Add(x => x.Gameplay, "duel-links"));

            // Two copies of one card and one of another, three cards in all.
            PoolCard(cut, "Blue-Eyes White Dragon").Click();
            PoolCard(cut, "Blue-Eyes White Dragon").Click();
            PoolCard(cut, "Blue-Eyes Spirit Dragon").Click();
            cut.Find("input[placeholder='Tên Deck...']").Change("Rồng trắng");
            // The share button appears only after the save completes, so the wait below also waits
            // for the save.
            Button(cut, "Tạo Deck").Click();

            cut.WaitForAssertion(() => Button(cut, "Chia sẽ Link Deck"), Wait);
            Button(cut, "Chia sẽ Link Deck").Click();
            // The saved deck is also kept locally under the gameplay key; Single fails if none or
            // more than one was stored.
            var saved = Ask(s => s.GetRequiredService<IDeckService>().GetLocalDeck("duel-links")).Single();
            var deck = DeckById(saved.Id);
            Assert.Equal(("Rồng trắng", User(Email).Id), (deck.Name, deck.CustomUserId));
            // The ids are sorted in descending order, so the check does not depend on the order in
            // which they were stored.
            Assert.Equal(new[] { 89631139, 89631139, 59822133 }, deck.CardIDList.Order().Reverse());
            // Sharing copies the details address built from the new deck's id.
            Assert.Equal($"http://localhost/deck/details/{deck.Id}", JSInterop.VerifyInvoke("navigator.clipboard.writeText").Arguments[0]);
        }

        [Fact]
        public void A_deck_built_for_printing_goes_to_the_cart()
        {
            var cut = RenderBuilder(p => p.Add(x => x.IsShop, true));

            // The shop variant links to the shop's builder.
            Assert.NotNull(cut.Find("a[href='/shop/deckbuilder']"));
            foreach (var name in PoolNames(cut))
            {
                // Three clicks per card over all 17 pool tiles makes 51 clicks.
                for (var i = 0; i < 3; i++)
                {
                    PoolCard(cut, name).Click();
                }
            }
            // 42 + 9 = 51, so every click added a card.
            Assert.Equal(new[] { "Main Deck (42)", "Extra Deck (9)" }, Counts(cut));
            // 51 cards at 3.000 each make 153.000.
            Assert.Equal("Giá: 153.000", cut.FindAll("h4")[1].TextContent);
            Button(cut, "Tạo Deck").Click();

            var navigation = Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
            // Creating a printed deck saves it, puts it in the cart and navigates to its shop
            // page. The test polls the address because the navigation happens after the click
            // returns.
            Assert.True(SpinWait.SpinUntil(() => navigation.Uri.Contains("/shop/deckbuilder/"), Wait));
            var cart = LocalCart().Single();
            Assert.EndsWith($"/shop/deckbuilder/{cart.ItemId}", navigation.Uri);
            Assert.Equal(153000d, cart.SubTotal);
            var deck = DeckById(cart.ItemId);
            // A printed deck is locked against both editing and deleting.
            Assert.True(deck.IsNotEditable && deck.IsNotDeletable);
            Assert.Equal(51, deck.CardIDList.Count);
            // The item reaches the user's server cart as well as the local cart.
            Assert.Contains(cart.ItemId, UserCart(Email).Select(c => c.ItemId));
        }

        [Fact]
        public void Removing_the_shown_deck_shares_the_next_ones_link()
        {
            // Two decks are put in local storage before rendering, and the builder shows the first
            // one.
            Services.GetRequiredService<IDeckService>().SetLocalDeck("duel-links", new List<Deck> { DeckById(1), DeckById(2) }).GetAwaiter().GetResult();
            var cut = Render<DeckBuilder>(p => p.Add(x => x.Gameplay, "duel-links"));
            cut.WaitForAssertion(() => Button(cut, "Chia sẽ Link Deck"), Wait);
            Settle(cut);

            // Deleting the shown deck leaves one local deck; the wait checks storage rather than
            // the markup.
            Button(cut, "Xoá Deck này").Click();
            cut.WaitForAssertion(() => Assert.Single(Ask(s => s.GetRequiredService<IDeckService>().GetLocalDeck("duel-links"))), Wait);
            Settle(cut);
            Button(cut, "Chia sẽ Link Deck").Click();

            // The share link now points at deck 2, the deck that remained.
            Assert.Equal("http://localhost/deck/details/2", JSInterop.VerifyInvoke("navigator.clipboard.writeText").Arguments[0]);
        }
    }

    // The owner's row of one of their decks.
    public class DeckOwnerJobsTests : ShopContext
    {
        private const string Email = "normal.user@mail.example";

        public DeckOwnerJobsTests(ApiFactory api) : base(api, Email)
        {
        }

        [Fact]
        public void The_owner_shares_edits_and_deletes_a_deck()
        {
            var cut = Render<DeckViewAccount>(p => p.Add(x => x.Deck, DeckById(1)).Add(x => x.User, User(Email)));

            cut.WaitForAssertion(() => Assert.Contains("Blue-Eyes Spirit Dragon", cut.Markup), Wait);
            Settle(cut);
            Assert.NotEmpty(cut.FindAll("a[href='/deck/edit/1']"));
            // Copying puts the deck's details address on the clipboard through JS.
            Button(cut, "Sao chép").Click();
            Assert.Equal("http://localhost/deck/details/1", JSInterop.VerifyInvoke("navigator.clipboard.writeText").Arguments[0]);
            Button(cut, "Xoá").Click();
            // Deleting first shows a confirming form, and submitting it carries out the delete.
            cut.WaitForElement("form", Wait).Submit();

            // The delete ends with a JS call, which the test polls for because it follows the
            // submit asynchronously.
            Assert.True(SpinWait.SpinUntil(() => JSInterop.Invocations["UserDeleteDeck"].Any(), Wait));
            // Afterwards the API no longer finds deck 1, and the owner's deck count reads 2.
            Assert.Null(DeckById(1));
            Assert.Equal(2, User(Email).DeckCount);
        }

        [Fact]
        public void A_row_handed_another_deck_shows_that_deck()
        {
            var cut = Render<DeckViewAccount>(p => p.Add(x => x.Deck, DeckById(4)).Add(x => x.User, User(Email)));
            cut.WaitForAssertion(() => Assert.Contains("Dark Magician Girl", cut.Markup), Wait);

            // The same component instance gets a new Deck parameter and must replace its content
            // rather than keep showing the first deck.
            cut.Render(p => p.Add(x => x.Deck, DeckById(3)).Add(x => x.User, User(Email)));

            cut.WaitForAssertion(() => Assert.Contains("Mod Yugi", cut.Markup), Wait);
            Assert.DoesNotContain("Dark Magician Girl", cut.Markup);
        }

        [Fact]
        public void The_owner_of_a_combo_may_edit_it_from_its_page()
        {
            var cut = Render<ShareComponent.Shared.Combo>(p => p.Add(x => x.ComboId, 1).Add(x => x.IsDetailsPage, true));

            // Signed in as the combo's owner, the details page offers the edit link.
            cut.WaitForAssertion(() => Assert.NotNull(cut.Find("a[href='/combo/edit/1']")), Wait);
        }
    }
}
