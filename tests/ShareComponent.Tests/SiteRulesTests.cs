/*
 * Checks the site-wide helpers by their inputs and outputs: the English switch read from an
 * address, names turned into slugs and back, and relative-time text in two languages. It also
 * renders the header, the menu and the not-found page for each role and checks which links each
 * user gets. The helper theories need no services. The role theory registers its own signed-in
 * user over the base's anonymous one before rendering.
 */
using InterfaceService.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ShareComponent.Shared;
using SignIn;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    // The rules the site's frame rests on: the page language, card names in addresses, "how long ago",
    // and what each role reaches from the header and the menu.
    public class SiteRulesTests : SiteContext
    {
        public SiteRulesTests(ApiFactory api) : base(api)
        {
        }

        [Theory]
        [InlineData("https://duelsite.example/card/dark-magician", true)]
        [InlineData("https://www.duel-portal.example/", true)]
        [InlineData("https://notduelsite.example/", false)]
        [InlineData("https://cardsite.example/", false)]
        [InlineData("http://127.0.0.1:5000/rulling/1?YGO_LANGUAGE=true", true)]
        [InlineData("http://127.0.0.1:5000/blog?page=2&ygo_language=TRUE", true)]
        [InlineData("http://127.0.0.1:5000/?YGO_LANGUAGE=false", false)]
        [InlineData("http://127.0.0.1:5000/search?q=YGO_LANGUAGE=true", false)]
        [InlineData("http://127.0.0.1:5000/", false)]
        [InlineData(null, false)]
        public void English_comes_from_the_host_or_the_language_parameter(string uri, bool english)
        {
            // Both checks must agree on every address. The parameter counts in any letter case, in
            // both name and value, but only as a parameter of its own with the value true. Text
            // inside another parameter's value, a false value and null all give false.
            Assert.Equal(english, uri.IsMetaDuelist());
            Assert.Equal(english, uri.IsSelroRel());
        }

        [Theory]
        [InlineData("Dark Magician", "dark-magician")]
        [InlineData("Blue-Eyes White Dragon", "blue-eyes-white-dragon")]
        [InlineData("Ash Blossom & Joyous Spring", "ash-blossom-joyous-spring")]
        [InlineData("  Sky Striker Ace - Raye ", "sky-striker-ace-raye")]
        [InlineData("Sky Striker Mobilize - Engage!", "sky-striker-mobilize-engage")]
        [InlineData("Tro Hoa & Xuân Vui", "tro-hoa-xuân-vui")]
        [InlineData("", "")]
        [InlineData(null, "")]
        public void A_name_becomes_its_address_slug(string name, string slug)
        {
            // Lower-cases and trims the name, drops punctuation such as & and !, and joins the
            // words with single dashes, so " - " and " & " each become one dash. Letters with
            // diacritics stay as they are, and null or empty gives an empty slug.
            Assert.Equal(slug, name.FixName());
        }

        [Theory]
        [InlineData("dark-magician", "dark magician")]
        [InlineData("sky-striker-ace-raye", "sky striker ace raye")]
        [InlineData("", "")]
        [InlineData(null, "")]
        public void A_slug_reads_back_as_words(string slug, string name)
        {
            // Only swaps dashes for spaces; the original case is not restored.
            Assert.Equal(name, slug.RevertFixName());
        }

        [Theory]
        [InlineData(0, "just now", "vừa xong")]
        [InlineData(59, "just now", "vừa xong")]
        [InlineData(60, "1 minute ago", "1 phút trước")]
        [InlineData(59 * 60 + 59, "59 minutes ago", "59 phút trước")]
        [InlineData(3600, "1 hour ago", "1 giờ trước")]
        [InlineData(23 * 3600 + 3599, "23 hours ago", "23 giờ trước")]
        [InlineData(24 * 3600, "1 day ago", "1 ngày trước")]
        [InlineData(29 * 86400 + 86399, "29 days ago", "29 ngày trước")]
        [InlineData(30 * 86400, "1 month ago", "1 tháng trước")]
        [InlineData(364 * 86400, "12 months ago", "12 tháng trước")]
        [InlineData(365 * 86400, "1 year ago", "1 năm trước")]
        [InlineData(800 * 86400, "2 years ago", "2 năm trước")]
        public void Time_passed_reads_in_the_largest_whole_unit(int seconds, string english, string vietnamese)
        {
            // A fixed now keeps the results independent of the clock.
            var now = new DateTime(2025, 3, 20, 12, 0, 0, DateTimeKind.Utc);
            var updated = now.AddSeconds(-seconds);

            // Under 60 seconds reads as just now. From 30 days the text switches to months, so 364
            // days gives 364 / 30 = 12 months. From 365 days it switches to years, and 800 days
            // gives 2.
            Assert.Equal(english, now.GetTimePass(updated, true));
            Assert.Equal(vietnamese, now.GetTimePass(updated, false));
        }

        [Theory]
        [InlineData(null, null, "Account/Login", false)]
        [InlineData("normal.user@mail.example", "NormalUser", "/account/information", false)]
        [InlineData("ctv@mail.example", "CTV", "/account/information", true)]
        [InlineData("moderator@mail.example", "Moderator", "/account/information /manage", true)]
        [InlineData("administrator@mail.example", "Administrator", "/account/information /manage", true)]
        [InlineData("shopper@mail.example", "Shopper", "", false)]
        public void Each_role_reaches_its_own_areas(string email, string roles, string headerLinks, bool controlPanel)
        {
            var settings = new Dictionary<string, string> { ["SignIn:Email"] = email, ["SignIn:Roles"] = roles };
            // Registered after the base's anonymous sign-in, so this row's user is the one
            // resolved.
            Services.AddSignInStandIn(new ConfigurationBuilder().AddInMemoryCollection(settings).Build());

            var header = Render<LoginDisplay>();
            var menu = Render<MenuModal>();
            var notFound = Render<_404>();

            // The header links are joined into one space-separated string; the shopper row expects
            // none.
            Assert.Equal(headerLinks, string.Join(" ", header.FindAll("a.navbar-tool.d-lg-flex[href]").Select(a => a.GetAttribute("href"))));
            // The logout text appears exactly when someone is signed in.
            Assert.Equal(email != null, header.Markup.Contains("Đăng xuất"));
            Assert.Equal(controlPanel, menu.FindAll("a[href='/account/controlpanel']").Count == 1);
            // The last card on the not-found page sends guests to the login page and every
            // signed-in user to their account page.
            Assert.Equal(email == null ? "Account/Login" : "/account/information", notFound.FindAll("a.card").Last().GetAttribute("href"));
        }
    }
}
