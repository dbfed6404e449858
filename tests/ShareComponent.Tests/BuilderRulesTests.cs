/*
 * Renders the shop's deck builder, print view, cart, combo boards and account deck view against
 * the test API and checks three things: the markup, the JS interop calls and the local cart. Each
 * class signs in differently through the base constructor: a visitor with no email, a signed-in
 * user whose API cart outweighs the local one, and an owner deleting decks. Every wait is bounded
 * by the shared Wait timeout. The cart and delete tests read state back through LocalCart and
 * DeckById after the UI acts, so they also check what was stored.
 */
using ShareComponent.Shared;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    // The rules under the shop, the deck builder and the combo jobs, for a visitor.
    public class BuilderRulesTests : ShopContext
    {
        public BuilderRulesTests(ApiFactory api) : base(api)
        {
        }

        /// <summary>
        /// Reads the number in the "Main Deck (N)" counter. "Main Deck (" is 11 characters, so
        /// [11..^1] drops it and the closing parenthesis: "Main Deck (30)" gives 30. With no main
        /// counter shown, the count is 0.
        /// </summary>
        private static int MainCount(IRenderedComponent<DeckBuilder> cut)
        {
            var main = Counts(cut).FirstOrDefault(c => c.StartsWith("Main Deck"));
            return main == null ? 0 : int.Parse(main[11..^1]);
        }

        // Every card of the pool clicked four times: the format's sizes and the three copies a card stop the deck.
        [Theory]
        [InlineData("duel-links", false, "Main Deck (30)", "Extra Deck (8)")]
        [InlineData("master-duel", false, "Main Deck (42)", "Extra Deck (9)")]
        [InlineData("duel-links", true, "Side Deck (8)")]
        public void A_format_caps_the_main_extra_and_side_decks_at_three_copies_a_card(string gameplay, bool side, params string[] counts)
        {
            var cut = RenderBuilder(p => p.Add(x => x.Gameplay, gameplay));
            if (side)
            {
                // Switches the select bar to the side deck before any click, so the pool clicks
                // below go to the side deck.
                cut.FindAll(".rz-selectbar .rz-button").First(b => b.TextContent.Contains("Side Deck")).Click();
            }

            foreach (var name in PoolNames(cut))
            {
                // Four clicks per card, one more than the three-copy limit, so the fourth click
                // must be refused.
                for (var i = 0; i < 4; i++)
                {
                    PoolCard(cut, name).Click();
                }
            }

            // The whole list of counter labels must equal the expected ones, in order.
            Assert.Equal(counts, Counts(cut));
        }

        [Theory]
        [InlineData(39, false)]
        [InlineData(40, true)]
        public void A_deck_for_printing_needs_the_minimum_main_deck(int mainCards, bool inCart)
        {
            var cut = RenderBuilder(p => p.Add(x => x.IsShop, true));
            foreach (var name in PoolNames(cut))
            {
                // Adds up to three copies of each card and stops once the main count reaches the
                // target, so 39 and 40 sit on either side of the minimum.
                for (var i = 0; i < 3 && MainCount(cut) < mainCards; i++)
                {
                    PoolCard(cut, name).Click();
                }
            }

            Button(cut, "Tạo Deck").Click();

            // SpinUntil returns false on timeout, so this fails if neither outcome call is made.
            // The next two lines check which outcome happened and that exactly one item reached
            // the cart.
            Assert.True(SpinWait.SpinUntil(() => JSInterop.Invocations["UserDeckMissing"].Any() || JSInterop.Invocations["AddToCartSuccess"].Any(), Wait));
            Assert.Equal(inCart, JSInterop.Invocations["AddToCartSuccess"].Any());
            Assert.Equal(inCart ? 1 : 0, LocalCart().Count);
        }

        // Deck 1 holds 24 cards.
        [Theory]
        [InlineData("In: Mực thường", "Giá: 72.000 VNĐ", 72000)]
        [InlineData("In: Cao cấp", "Giá: 240.000 VNĐ", 240000)]
        public void The_print_price_is_the_card_count_times_the_options_price(string option, string price, double subTotal)
        {
            var cut = Render<ExampleDeckViewCustom>(p => p.Add(x => x.Deck, DeckById(1)));
            // The print options load asynchronously; waiting for them keeps the click below from
            // missing its element.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("li.rz-dropdown-item")), Wait);
            Settle(cut);

            cut.Find($"li[aria-label='{option}']").Click();
            // With 24 cards, 72.000 is 24 × 3.000 and 240.000 is 24 × 10.000 per card.
            cut.WaitForAssertion(() => Assert.Equal(price, cut.Find("h4").TextContent), Wait);
            cut.Find("button.btn-primary").Click();

            cut.WaitForAssertion(() => Assert.Single(LocalCart()), Wait);
            Assert.Equal(subTotal, LocalCart()[0].SubTotal);
        }

        [Theory]
        [InlineData(0, "Dark Magician Control", "66.000 VNĐ")]
        [InlineData(1, "Blue-Eyes Alternative", "72.000 VNĐ")]
        public void A_removed_item_leaves_the_cart_and_its_total(int removed, string left, string total)
        {
            // Seeds two cart items with a total of 138.000. Removing row 0 (72.000) leaves 66.000,
            // and removing row 1 leaves 72.000; this relies on rows showing in seeded order.
            SetLocalCart(
                new Cart { ItemId = 1, Category = "Deck", Name = "Blue-Eyes Alternative", SubTotal = 72000 },
                new Cart { ItemId = 4, Category = "Deck", Name = "Dark Magician Control", SubTotal = 66000 });
            var cut = Render<ShoppingCart>();
            cut.WaitForAssertion(() => Assert.Equal("2", cut.Find(".navbar-tool-label").TextContent), Wait);
            Settle(cut);

            // After the click, the removed item must be gone from the total, the rendered titles
            // and stored cart alike.
            cut.FindAll("button[aria-label='Remove']")[removed].Click();

            cut.WaitForAssertion(() => Assert.Equal(total, cut.Find(".text-custom.fs-base").TextContent), Wait);
            Assert.Equal(new[] { left }, cut.FindAll(".widget-product-title").Select(t => t.TextContent));
            Assert.Equal(new[] { left }, LocalCart().Select(c => c.Name));
        }

        [Fact]
        public void No_combo_shows_no_board()
        {
            var deck = Render<DeckCombo>(p => p.Add(x => x.DeckId, 2));
            var archetype = Render<BreakDownCombo>(p => p.Add(x => x.archetype, "Sevens Road").Add(x => x.gameplay, "rush-duel-sevens"));

            // A render count above one means the component rendered again after its first pass, so
            // the empty result is checked after loading, not before it.
            deck.WaitForState(() => deck.RenderCount > 1, Wait);
            archetype.WaitForState(() => archetype.RenderCount > 1, Wait);
            Assert.Equal("", deck.Markup.Trim());
            Assert.Empty(archetype.Find(".container-fluid").Children);
            // No board is ever initialised in the browser when there is no combo.
            Assert.Empty(JSInterop.Invocations["initBoard"]);
        }
    }

    // A signed-in user's local cart that is shorter than the user's cart on the API.
    public class CartMergeRulesTests : ShopContext
    {
        public CartMergeRulesTests(ApiFactory api) : base(api, "deck.tester@mail.example")
        {
        }

        [Fact]
        public void A_shorter_local_cart_gives_way_to_the_users_cart()
        {
            var cut = Render<ShoppingCart>();

            // The 87.000 total and single item come from the user's API cart, not the shorter
            // local one.
            cut.WaitForAssertion(() => Assert.Equal("87.000 VNĐ", cut.Find(".text-custom.fs-base").TextContent), Wait);
            Assert.Equal(new[] { "Blue-Eyes in" }, cut.FindAll(".widget-product-title").Select(t => t.TextContent));
            // The local cart is overwritten to match: only item 16 remains.
            Assert.Equal(new[] { 16 }, LocalCart().Select(c => c.ItemId));
        }
    }

    // The delete of one of the owner's decks: locked decks offer none, the confirm dialog decides.
    public class DeckDeleteRulesTests : ShopContext
    {
        /// <summary>
        /// The same email signs the user in and is passed as the component's User, making the user
        /// the deck's owner.
        /// </summary>
        private const string Email = "normal.user@mail.example";

        public DeckDeleteRulesTests(ApiFactory api) : base(api, Email)
        {
        }

        private IRenderedComponent<DeckViewAccount> RenderDeck(Deck deck)
        {
            var cut = Render<DeckViewAccount>(p => p.Add(x => x.Deck, deck).Add(x => x.User, User(Email)));
            // Waits for the card images before settling, so the buttons checked below are
            // rendered.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".shining-img")), Wait);
            Settle(cut);
            return cut;
        }

        [Fact]
        public void A_locked_deck_can_be_neither_edited_nor_deleted()
        {
            var cut = RenderDeck(DeckById(16));

            // A locked deck shows neither an edit link nor the delete button.
            Assert.Empty(cut.FindAll("a[href^='/deck/edit/']"));
            Assert.DoesNotContain(cut.FindAll("button"), b => b.TextContent.Contains("Xoá"));
        }

        // A deck without a name or a title (as the shop saves them) passes the form's validation.
        [Theory]
        [InlineData(4, true)]
        [InlineData(8, false)]
        public void The_confirm_dialog_deletes_the_deck_or_keeps_it(int deckId, bool confirm)
        {
            var deck = DeckById(deckId);
            deck.Name = null;
            deck.Title = null;
            var cut = RenderDeck(deck);

            // The delete button opens a confirm form instead of deleting at once.
            Button(cut, "Xoá").Click();
            var form = cut.WaitForElement("form", Wait);
            if (confirm)
            {
                // Submitting the form confirms; the delete is then seen as the UserDeleteDeck JS
                // call.
                form.Submit();
                Assert.True(SpinWait.SpinUntil(() => JSInterop.Invocations["UserDeleteDeck"].Any(), Wait));
            }
            else
            {
                Button(cut, "Không, tôi không muốn xoá").Click();
            }

            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("form")), Wait);
            // After confirming, deck 4 is gone from the API; after cancelling, deck 8 is still
            // there.
            Assert.Equal(confirm, DeckById(deckId) == null);
        }
    }
}
