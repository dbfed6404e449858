/*
 * Renders the site's frame components against the seeded API and checks layout classes, link
 * targets, JS interop calls and navigation. The URI set through OpenAt before rendering decides
 * how the frame behaves. The app host drops the ad columns and the progress bar and brings in
 * language handling through local storage, ad hosts turn ads on, and blog routes add a toolbar
 * button. Tests that click through menus first wait for the content, then check the script calls
 * the component made. A second class signs a user in to test signing out.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using ShareComponent.Shared;
using ShareComponent.Shared.Ads;

namespace ShareComponent.Tests
{
    // The site's frame: layout, header, sign-in links, language, mobile toolbar and menu, search, ads, rulings,
    // the home page and a format's menus.
    public class LayoutJobsTests : SiteContext
    {
        public LayoutJobsTests(ApiFactory api) : base(api)
        {
        }

        /// <summary>
        /// Resolved from the test services on each use, so it reflects navigation done by the
        /// component under test.
        /// </summary>
        private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

        // The mobile app's web view is https://0.0.0.0/; the ad hosts are portal-*.example.
        private void OpenAt(string uri)
        {
            Navigation.NavigateTo(uri);
        }

        /// <summary>
        /// Keeps order and duplicates. A link without an href gives null.
        /// </summary>
        private static string[] Hrefs(IEnumerable<IElement> links)
        {
            return links.Select(a => a.GetAttribute("href")).ToArray();
        }

        [Fact]
        public void A_page_is_framed_by_the_header_the_ad_columns_and_the_shared_dialogs()
        {
            // The body is plain markup with a known id, so the cell wrapping it can be located.
            var cut = Render<MainLayout>(p => p.Add(x => x.Body, (RenderFragment)(b => b.AddMarkupContent(0, "<p id=\"page\">Body</p>"))));

            // The body sits in the eight-column middle cell between two two-column side cells.
            Assert.Equal("col-lg-8 p-0", cut.Find("#page").ParentElement.ClassName);
            Assert.Equal(2, cut.FindAll("div.col-lg-2").Count);
            Assert.Equal("/", cut.Find("header a.navbar-brand").GetAttribute("href"));
            // Each shared dialog and toolbar must appear exactly once in the frame.
            Assert.Single(cut.FindAll("#quick-view-search"));
            Assert.Single(cut.FindAll("#quick-view-menu"));
            Assert.Single(cut.FindAll(".handheld-toolbar"));
            Assert.Single(cut.FindAll("#hidden-loading"));
            // The frame echoes the test server's base address, which is compared as the Uri
            // string.
            Assert.Equal(Api.Server.BaseAddress.ToString(), cut.Find("#base-url").TextContent.Trim());
        }

        [Fact]
        public void In_the_app_the_page_takes_the_whole_width_without_ads()
        {
            OpenAt("https://0.0.0.0/");

            var cut = Render<MainLayout>(p => p.Add(x => x.Body, (RenderFragment)(b => b.AddMarkupContent(0, "<p id=\"page\">Body</p>"))));

            // In the app the body cell spans the full width and neither side column renders.
            Assert.Equal("col-12 p-0", cut.Find("#page").ParentElement.ClassName);
            Assert.Empty(cut.FindAll("div.col-lg-2"));
            Assert.Empty(cut.FindAll("#app-progress-bar"));
        }

        [Theory]
        [InlineData(false, "Thể loại game", "Công cụ")]
        [InlineData(true, "Formats", "Tools")]
        public void The_header_menus_list_the_formats_and_the_tools(bool english, string formats, string tools)
        {
            if (english)
            {
                UseEnglish();
            }

            var cut = Render<Header>();

            // Waits for the format links before the fixed links and labels are checked.
            cut.WaitForAssertion(() => Assert.Equal(
                new[] { "/gameplay/duel-links", "/gameplay/master-duel", "/gameplay/rush-duel-sevens" },
                Hrefs(cut.FindAll(".dropdown-menu a[href^='/gameplay/']"))), Wait);
            Assert.Equal(new[] { "/about", "/web/guide/instruction", "/contact", "https://chat.example/invite" },
                Hrefs(cut.FindAll(".dropdown-menu a:not([href^='/gameplay/'])")));
            // The two menu labels follow the chosen language.
            Assert.Equal(new[] { formats, tools }, cut.FindAll("a.navbar-tool-text").Select(a => a.TextContent));
        }

        [Fact]
        public void A_visitor_is_sent_to_login_with_the_page_to_come_back_to()
        {
            OpenAt("/deck/builder?id=1");

            Render<RedirectToLogin>();

            // The current full URI is URL-encoded into returnUrl.
            Assert.Equal("http://localhost/Account/Login?returnUrl=http%3A%2F%2Flocalhost%2Fdeck%2Fbuilder%3Fid%3D1", Navigation.Uri);
        }

        /// <summary>
        /// Both the sign-in area and the mobile menu carry a language picker. The stored value is
        /// the JSON string true, and picking Vietnamese on a page with the language query removes
        /// the key instead.
        /// </summary>
        [Theory]
        [InlineData(typeof(LoginDisplay), "https://0.0.0.0/", "English", "\"true\"")]
        [InlineData(typeof(MenuModal), "https://0.0.0.0/?YGO_LANGUAGE=true", "Tiếng Việt", null)]
        public void Picking_a_language_in_the_app_stores_it_and_reloads(Type component, string page, string pick, string stored)
        {
            OpenAt(page);
            var cut = Render(b =>
            {
                b.OpenComponent(0, component);
                b.CloseComponent();
            });
            // Waits for the format links so the component has loaded before its buttons are
            // clicked.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("a[href^='/gameplay/']")), Wait);
            // The mobile-only toggles open the menus, so the language picker gets rendered.
            foreach (var menuButton in cut.FindAll("a.d-lg-none"))
            {
                menuButton.Click();
            }
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".rz-selectbar .rz-button")), Wait);

            // Single fails unless the picker shows exactly one button with that label.
            cut.FindAll(".rz-selectbar .rz-button").Single(b => b.TextContent.Trim() == pick).Click();

            // Storing the choice is not enough: the page must also reload through the script
            // function.
            cut.WaitForAssertion(() => JSInterop.VerifyInvoke("refeshCurrentPage"), Wait);
            if (stored == null)
            {
                Assert.Equal(new object[] { "YGO_LANGUAGE" }, JSInterop.VerifyInvoke("localStorage.removeItem").Arguments);
            }
            else
            {
                Assert.Equal(new object[] { "YGO_LANGUAGE", stored }, JSInterop.VerifyInvoke("localStorage.setItem").Arguments);
            }
        }

        /// <summary>
        /// Each case gives the stored value, the opened URI, the URI expected once the layout has
        /// started, and the number of reloads. The query string follows the stored value, and a
        /// reload is asked only when the URI had to change.
        /// </summary>
        [Theory]
        [InlineData("\"true\"", "https://0.0.0.0/rulling/1", "https://0.0.0.0/rulling/1?YGO_LANGUAGE=true", 1)]
        [InlineData(null, "https://0.0.0.0/rulling/1?YGO_LANGUAGE=true", "https://0.0.0.0/rulling/1", 1)]
        [InlineData("\"true\"", "https://0.0.0.0/rulling/1?YGO_LANGUAGE=true", "https://0.0.0.0/rulling/1?YGO_LANGUAGE=true", 0)]
        public void The_app_reopens_in_the_stored_language(string stored, string page, string reopened, int reloads)
        {
            // Answers the layout's local-storage read with the case's value.
            JSInterop.Setup<string>("localStorage.getItem", "YGO_LANGUAGE").SetResult(stored);
            OpenAt(page);

            // An empty body is enough, as only the layout's start-up logic is under test.
            Render<MainLayout>(p => p.Add(x => x.Body, (RenderFragment)(b => { })));

            Assert.Equal(reopened, Navigation.Uri);
            // Matches the reloads to the cases: one when the URI changed, none when it already
            // agreed.
            Assert.Equal(reloads, JSInterop.Invocations["refeshCurrentPage"].Count);
        }

        [Fact]
        public void The_quick_menu_and_the_toolbar_reach_the_formats_and_the_site_pages()
        {
            var menu = Render<MenuModal>();
            var toolbar = Render<MobileToolBar>();

            // Links come in the menu's order: the formats, then the site pages, then the outside
            // chat invite.
            menu.WaitForAssertion(() => Assert.Equal(
                new[] { "/gameplay/duel-links", "/gameplay/master-duel", "/gameplay/rush-duel-sevens", "/", "/web/guide/instruction",
                    "/about", "/contact", "/blog", "https://discord.example/invite" },
                Hrefs(menu.FindAll("a[href]"))), Wait);
            // Toolbar items without an href are script buttons, so their onclick text is read
            // instead.
            Assert.Equal(new[] { "/", "openQuickViewMenu()", "openQuickViewSearch()" },
                toolbar.FindAll(".handheld-toolbar a").Select(a => a.GetAttribute("href") ?? a.GetAttribute("onclick")));
        }

        /// <summary>
        /// Blog category and post pages get the button, but the account blog page does not, so the
        /// word blog in the path alone would not give these results.
        /// </summary>
        [Theory]
        [InlineData("/blog/category/tin-tuc", true)]
        [InlineData("/post/details/1/danh-sach-cam", true)]
        [InlineData("/account/blog", false)]
        [InlineData("/gameplay/duel-links", false)]
        public void The_toolbar_offers_the_blog_tools_on_blog_pages_only(string page, bool offered)
        {
            OpenAt(page);

            var cut = Render<MobileToolBar>();

            // Comparing the count with 1 also fails when the button is duplicated.
            Assert.Equal(offered, cut.FindAll("a[onclick='openBlogHandheld()']").Count == 1);
        }

        [Fact]
        public async Task Typing_part_of_a_card_name_lists_the_card()
        {
            var cut = Render<SearchModal>();
            var input = cut.Find("input[onkeyup='searchCard(this.value)']");
            // The input runs a site script on each key press, and the results go into the element
            // right after it.
            Assert.Equal("search-card-result-area", input.NextElementSibling.Id);

            // What the site script asks for "ash blossom" typed in the card tab.
            var html = await Api.CreateClient().GetStringAsync("api/Card/GetSearchCardComponent/ash-blossom");

            Assert.Contains("href=\"/card/ash-blossom-joyous-spring\"", html);
            // A partial name must not pull in unrelated cards.
            Assert.DoesNotContain("href=\"/card/called-by-the-grave\"", html);

            // The Rush tab links its cards to the Rush card pages.
            var rush = await Api.CreateClient().GetStringAsync("api/Card/GetSearchRushCardComponent/sevens-road");

            // Rush cards link under the rush-duel card route, not the plain card route.
            Assert.Contains("href=\"/rush-duel/card/sevens-road-magician\"", rush);
            Assert.Contains("href=\"/rush-duel/card/sevens-road-witch\"", rush);
        }

        /// <summary>
        /// Ads render only on hosts containing "portal-". A blank layout drops the data-ad-layout
        /// attribute, while a real one is copied over.
        /// </summary>
        [Theory]
        [InlineData("https://portal-one.example/", "in-article", "in-article")]
        [InlineData("https://portal-three.example/deck", " ", null)]
        [InlineData("http://localhost/", "in-article", null)]
        public void Ads_show_on_the_ad_hosts_only(string page, string layout, string shownLayout)
        {
            OpenAt(page);

            var cut = Render<AdsComponent>(p => p.Add(x => x.Slot, "1234").Add(x => x.Layout, layout));

            var ads = cut.FindAll("ins.adsbygoogle");
            // The expected count comes from the host in the page URI.
            Assert.Equal(page.Contains("portal-") ? 1 : 0, ads.Count);
            Assert.All(ads, ad => Assert.Equal("1234", ad.GetAttribute("data-ad-slot")));
            // Assert.All passes on an empty collection, so these checks apply only when an ad
            // rendered.
            Assert.All(ads, ad => Assert.Equal(shownLayout, ad.GetAttribute("data-ad-layout")));
        }

        [Theory]
        [InlineData(false, "Đơn vị đồng hành:")]
        [InlineData(true, "Companion unit:")]
        public void The_partner_promotion_speaks_the_page_language(bool english, string heading)
        {
            // The IsMetaDuelist flag chooses the English text here.
            var cut = Render<YGOGuidanceAds>(p => p.Add(x => x.IsMetaDuelist, english));

            Assert.Equal(heading, cut.Find("h5").TextContent);
            Assert.Equal("https://partner.example/", cut.Find("a").GetAttribute("href"));
        }

        [Fact]
        public void The_ruling_page_shows_the_question_the_answer_and_its_cards()
        {
            var cut = Render<RullingComponent>(p => p.Add(x => x.RullingId, 1));

            // The ruling heading joins its two cards with the Vietnamese "và".
            cut.WaitForAssertion(() => Assert.Equal("Ash Blossom & Joyous Spring và Called by the Grave", cut.Find("h4").TextContent), Wait);
            Assert.Contains("Khi Called by the Grave được giải quyết", cut.Markup);
            // Card links repeat in the ruling, so Distinct keeps each one once, in page order.
            Assert.Equal(new[] { "/card/ash-blossom-joyous-spring", "/card/called-by-the-grave" },
                Hrefs(cut.FindAll("a[href^='/card/']")).Distinct());
        }

        [Theory]
        [InlineData("Dark Magician", "/rulling/3")]
        [InlineData("called-by-the-grave", "/rulling/1")]
        public void A_card_lists_its_related_rulings(string cardName, string ruling)
        {
            // In component mode the rulings are looked up by card name, and both a display name
            // and a URL slug are accepted.
            var cut = Render<RullingComponent>(p => p.Add(x => x.IsComponent, true).Add(x => x.CardName, cardName));

            cut.WaitForAssertion(() => Assert.Equal(new[] { ruling }, Hrefs(cut.FindAll("a[href^='/rulling/']"))), Wait);
            // The related-rulings heading appears only in this component mode.
            Assert.Contains("Một số Rulling liên quan tới lá bài này", cut.Markup);
        }

        [Fact]
        public void The_home_page_shows_the_formats_the_news_the_leaderboard_and_the_shop()
        {
            var cut = Render<HomePageComponent>();

            // The format tiles, news, and leaderboard are awaited together in one wait.
            cut.WaitForAssertion(() =>
            {
                Assert.Equal(new[] { "/gameplay/duel-links", "/gameplay/master-duel", "/gameplay/rush-duel-sevens" },
                    cut.FindAll("div.shining-img.mt-2").Select(d => d.ParentElement.GetAttribute("href")));
                Assert.Equal(4, cut.FindAll("article.blog-list").Count);
                Assert.Equal(5, cut.FindAll(".main-leaderboard tr").Count);
            }, Wait);
            Assert.Contains("Bạn đang chơi game nào?", cut.Markup);
            Assert.Contains("Kaiba Fan", cut.FindAll(".main-leaderboard tr")[0].TextContent);
            // The top row carries the first-place medal.
            Assert.Contains("🥇", cut.FindAll(".main-leaderboard tr")[0].TextContent);
            Assert.Single(cut.FindAll("a[href='/leaderboard']"));
            Assert.Single(cut.FindAll("a[href='https://shopee.vn/example-shop']"));
        }

        [Fact]
        public void The_english_home_page_has_no_shop_banner()
        {
            UseEnglish();

            var cut = Render<HomePageComponent>();

            cut.WaitForAssertion(() => Assert.Contains("Which game are you playing?", cut.Markup), Wait);
            // In English both the shop banner and its caption are left out.
            Assert.Empty(cut.FindAll("a[href='https://shopee.vn/example-shop']"));
            Assert.DoesNotContain("Cửa hàng Thẻ Bài Mẫu", cut.Markup);
        }

        /// <summary>
        /// On the home page only the first two section tiles show, and elsewhere all five show, in
        /// a fixed order.
        /// </summary>
        [Theory]
        [InlineData(false, false, "Bảng xếp hạng Deck", "Cập nhật lần cuối vào", 5)]
        [InlineData(true, false, "Tier List", "Last updated", 5)]
        [InlineData(false, true, "Bảng xếp hạng Deck", "Cập nhật lần cuối vào", 2)]
        public void A_format_menu_links_its_sections(bool english, bool isHomePage, string firstTitle, string updated, int tiles)
        {
            if (english)
            {
                UseEnglish();
            }

            var cut = Render<MenuGameplay>(p => p.Add(x => x.gameplay, "duel-links").Add(x => x.IsHomePage, isHomePage));

            // Waits until the expected number of tiles is present before the links are compared.
            cut.WaitForAssertion(() => Assert.Equal(tiles, cut.FindAll("a[href^='/gameplay/duel-links/']").Count), Wait);
            // Take keeps the expected list aligned with the shorter home-page menu.
            Assert.Equal(new[] { "/gameplay/duel-links/tierlist", "/gameplay/duel-links/banlist", "/gameplay/duel-links/topdeck",
                "/gameplay/duel-links/box", "/gameplay/duel-links/skills" }.Take(tiles), Hrefs(cut.FindAll("a[href^='/gameplay/duel-links/']")));
            Assert.Equal(firstTitle, cut.Find("h4.menu-game-name").TextContent);
            // The update note starts with the label and a space. The date after it is not checked.
            Assert.StartsWith(updated + " ", cut.Find("h6.menu-game-note").TextContent);
        }

        [Fact]
        public void A_format_without_menu_shows_the_not_found_block()
        {
            var cut = Render<MenuGameplay>(p => p.Add(x => x.gameplay, "no-such-format"));

            // An unknown format renders the not-found block instead of a menu.
            cut.WaitForAssertion(() => Assert.Contains("404 error", cut.Markup), Wait);
        }

        [Fact]
        public void The_hot_news_lists_only_the_hot_sections()
        {
            var cut = Render<HotMenuGameplay>(p => p.Add(x => x.gameplay, "duel-links"));

            // Sorting the links makes the check independent of display order. Only the banlist and
            // tier list sections appear.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "/gameplay/duel-links/banlist", "/gameplay/duel-links/tierlist" },
                Hrefs(cut.FindAll("a[href^='/gameplay/']")).Order()), Wait);
            Assert.Equal("Tin nóng!", cut.Find("h1").TextContent);
        }
    }

    public class SignedInLayoutJobsTests : SiteContext
    {
        /// <summary>
        /// Passes a user's email and name to the base context, so these tests run signed in.
        /// </summary>
        public SignedInLayoutJobsTests(ApiFactory api) : base(api, "normal.user@mail.example", "NormalUser")
        {
        }

        [Fact]
        public void Signing_out_from_the_header_brings_back_the_login_link()
        {
            var cut = Render<LoginDisplay>();
            // While signed in, the header shows no login link.
            Assert.Empty(cut.FindAll("a[href='Account/Login']"));

            // Single fails unless exactly one tool link holds the Vietnamese sign-out text.
            cut.FindAll("a.navbar-tool").Single(a => a.TextContent.Contains("Đăng xuất")).Click();

            // After signing out the login link returns, and the account information link is gone.
            cut.WaitForAssertion(() => Assert.Single(cut.FindAll("a.navbar-tool[href='Account/Login']")), Wait);
            Assert.Empty(cut.FindAll("a[href='/account/information']"));
        }
    }
}
