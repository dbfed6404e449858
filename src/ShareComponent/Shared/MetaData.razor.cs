/*
 * Writes search and social-sharing metadata into the page head through HeadContent, filling
 * missing values with defaults before rendering. OnParametersSetAsync records the current URI as
 * the canonical address and, based on NavigationManager.Uri.IsMetaDuelist(), chooses an English or
 * a Vietnamese set of description, keywords, image, title suffix, site name and language.
 * BuildRenderTree then writes those values into standard, Open Graph and Twitter meta tags.
 * Because defaults are assigned to the parameter properties themselves, a parent that passes
 * nothing still gets a full tag set.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    /// <summary>
    /// Parameters come from the parent; SiteName, Language and Canonical are not parameters and are
    /// set only in OnParametersSetAsync.
    /// </summary>
    public class MetaData : ComponentBase
    {
        [Parameter]
        public string Description { get; set; }
        [Parameter]
        public string Keywords { get; set; }
        [Parameter]
        public string Image { get; set; }
        [Parameter]
        public string Title { get; set; }
        public string SiteName { get; set; }
        public string Language { get; set; }
        public string Canonical;
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Everything goes inside a HeadContent component, so the tags land in the document head
        /// rather than where MetaData sits in the body. A null value leaves that tag without a
        /// content attribute.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HeadContent>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(head =>
            {
                // Fixed robots directives allow indexing and link following on every page that
                // includes this component.
                head.AddMarkupContent(2, "<meta name=\"robots\" content=\"index, follow\">\n    <meta name=\"googlebot\" content=\"index, follow\">\n\n    ");

                head.OpenElement(3, "meta");
                head.AddAttribute(4, "property", "og:title");
                head.AddAttribute(5, "content", Title);
                head.CloseElement();
                head.AddMarkupContent(6, "\n    ");
                head.OpenElement(7, "meta");
                head.AddAttribute(8, "property", "og:description");
                head.AddAttribute(9, "content", Description);
                head.CloseElement();
                head.AddMarkupContent(10, "\n    ");
                head.OpenElement(11, "meta");
                head.AddAttribute(12, "property", "og:url");
                // og:url uses Canonical, which holds the full current URI including any query
                // string.
                head.AddAttribute(13, "content", Canonical);
                head.CloseElement();
                head.AddMarkupContent(14, "\n    <meta property=\"og:type\" content=\"website\">");

                // Guards the Split chain below against a null or empty Image; the defaults from
                // OnParametersSetAsync normally fill it before the first render.
                if (!string.IsNullOrEmpty(Image))
                {
                    head.OpenElement(15, "meta");
                    head.AddAttribute(16, "property", "og:image:secure_url");
                    head.AddAttribute(17, "content", Image);
                    head.CloseElement();
                    head.AddMarkupContent(18, "\n        ");
                    head.OpenElement(19, "meta");
                    head.AddAttribute(20, "property", "og:image");
                    head.AddAttribute(21, "content", Image);
                    head.CloseElement();
                    head.AddMarkupContent(22, "\n        ");
                    head.OpenElement(23, "meta");
                    head.AddAttribute(24, "property", "og:image:type");
                    // The MIME type is the text after the last dot of the part before any query
                    // string, with jpg rewritten to jpeg: /img/card.jpg?w=600 gives image/jpeg,
                    // and /img/logo.png gives image/png.
                    head.AddAttribute(25, "content", "image/" + Image.Split("?")[0].Split(".").LastOrDefault().Replace("jpg", "jpeg"));
                    head.CloseElement();
                }

                // Width and height are fixed at 1200 by 800 whatever the actual image size.
                head.AddMarkupContent(26, "<meta property=\"og:image:width\" content=\"1200\">\n    <meta property=\"og:image:height\" content=\"800\">\n    ");
                head.OpenElement(27, "meta");
                head.AddAttribute(28, "property", "og:image:alt");
                head.AddAttribute(29, "content", Title);
                head.CloseElement();
                head.AddMarkupContent(30, "\n    ");
                head.OpenElement(31, "meta");
                head.AddAttribute(32, "property", "og:site_name");
                head.AddAttribute(33, "content", SiteName);
                head.CloseElement();

                head.AddMarkupContent(34, "\n\n    <meta name=\"twitter:card\" content=\"summary\">\n    ");
                head.OpenElement(35, "meta");
                head.AddAttribute(36, "name", "twitter:site");
                head.AddAttribute(37, "content", SiteName);
                head.CloseElement();
                head.AddMarkupContent(38, "\n    ");
                head.OpenElement(39, "meta");
                head.AddAttribute(40, "name", "twitter:title");
                head.AddAttribute(41, "content", Title);
                head.CloseElement();
                head.AddMarkupContent(42, "\n    ");
                head.OpenElement(43, "meta");
                head.AddAttribute(44, "name", "twitter:description");
                head.AddAttribute(45, "content", Description);
                head.CloseElement();
                head.AddMarkupContent(46, "\n    ");
                head.OpenElement(47, "meta");
                head.AddAttribute(48, "name", "twitter:image");
                // Unlike the Open Graph image tags, twitter:image sits outside the Image guard and
                // is written even when Image is empty.
                head.AddAttribute(49, "content", Image);
                head.CloseElement();
                head.AddMarkupContent(50, "\n    ");
                head.OpenElement(51, "meta");
                head.AddAttribute(52, "name", "twitter:image:alt");
                head.AddAttribute(53, "content", SiteName + " Logo");
                head.CloseElement();

                head.AddMarkupContent(54, "\n\n    ");
                head.OpenElement(55, "meta");
                head.AddAttribute(56, "name", "author");
                // The author tag holds the base URL derived from the current URI by the GetBaseUrl
                // extension.
                head.AddAttribute(57, "content", NavigationManager.Uri.GetBaseUrl());
                head.CloseElement();
                head.AddMarkupContent(58, "\n    ");
                head.OpenElement(59, "meta");
                head.AddAttribute(60, "name", "copyright");
                // lang carries en or vi, as chosen in OnParametersSetAsync.
                head.AddAttribute(61, "lang", Language);
                head.AddAttribute(62, "content", SiteName);
                head.CloseElement();
                head.AddMarkupContent(63, "\n    ");
                head.OpenElement(64, "meta");
                head.AddAttribute(65, "name", "apple-mobile-web-app-title");
                head.AddAttribute(66, "content", SiteName);
                head.CloseElement();
                head.AddMarkupContent(67, "\n    ");
                head.OpenElement(68, "meta");
                head.AddAttribute(69, "name", "application-name");
                head.AddAttribute(70, "content", SiteName);
                head.CloseElement();
                head.AddMarkupContent(71, "\n    ");
                head.OpenElement(72, "meta");
                head.AddAttribute(73, "name", "description");
                head.AddAttribute(74, "content", Description);
                head.CloseElement();
                head.AddMarkupContent(75, "\n    ");
                head.OpenElement(76, "meta");
                head.AddAttribute(77, "name", "keywords");
                head.AddAttribute(78, "content", Keywords);
                head.CloseElement();
                head.AddMarkupContent(79, "\n    ");
                head.OpenElement(80, "meta");
                head.AddAttribute(81, "name", "canonical");
                head.AddAttribute(82, "content", Canonical);
                head.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs each time parameters are set, before the render that follows; it contains no await,
        /// so every value is in place for that render. Null or empty parameters take the branch's
        /// defaults, while a supplied Title keeps its text and gains the branch's site suffix after
        /// a vertical bar, for example Decks becomes Decks followed by the suffix.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            // Canonical is refreshed from the current URI on every parameter set.
            Canonical = NavigationManager.Uri;
            // A true result selects the English defaults and language en; otherwise the Vietnamese
            // defaults and vi apply.
            if (NavigationManager.Uri.IsMetaDuelist())
            {
                if (string.IsNullOrEmpty(Description))
                {
                    Description = "Meta Duelist is a platform that helps Yugi-Oh players. We support all popular formats such as Master Duels, Duel Links, TCG, OCG, and Rush Duel. We have sample decks and gameplay guides to help you play the game easier than ever.";
                }
                if (string.IsNullOrEmpty(Keywords))
                {
                    Keywords = "meta duelist, metaduelist, duel-portal.example, yugioh meta, master duel meta, yugioh duelist, yugioh meta, breakdown,decklist, tcg meta, ocg meta, duelinks meta";
                }
                if (string.IsNullOrEmpty(Image))
                {
                    // Both branches fall back to the same default image.
                    Image = "https://cdn.example/storage/Assets/defaultImage-compressed.jpg";
                }
                if (string.IsNullOrEmpty(Title))
                {
                    Title = "Meta Duelist | All Yugi-Oh! Meta In One Place";
                }
                else
                {
                    // A caller's title gains the English site suffix.
                    Title = Title + " | Meta Duelist";
                }
                SiteName = "Meta Duelist";
                Language = "en";
            }
            else
            {
                if (string.IsNullOrEmpty(Description))
                {
                    Description = "YGO Việt Nam là một nền tảng giúp đỡ những người chơi Yugi-Oh Việt Nam. Chúng tôi hỗ trợ tất cả các format đang thịnh hành hiện nay như Master Duels, Duel Links, TCG, OCG, và Goat. Chúng tôi có những deck mẫu và hướng dẫn chơi để giúp bạn chơi game dễ hơn bao giờ hết.";
                }
                if (string.IsNullOrEmpty(Keywords))
                {
                    Keywords = "ygovietnam, yugioh vietnam, yugioh viet nam, yugi viet nam, ygo vietnam, ygo viet nam,Yugioh Viet Nam, dịch bài, chia sẻ chiến thuật yugioh, dich bai yugi, dich bai yugioh, dich bai";
                }
                if (string.IsNullOrEmpty(Image))
                {
                    Image = "https://cdn.example/storage/Assets/defaultImage-compressed.jpg";
                }
                if (string.IsNullOrEmpty(Title))
                {
                    Title = "Yu-Gi-Oh! Việt Nam | YGO Việt Nam";
                }
                else
                {
                    // The Vietnamese suffix has two parts, each preceded by a vertical bar.
                    Title = Title + " | Yu-Gi-Oh! Việt Nam | YGO Việt Nam";
                }
                SiteName = "Yu-Gi-Oh! Việt Nam";
                Language = "vi";
            }
        }
    }
}
