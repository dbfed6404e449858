// Stand-in for the site's API server: the HTML fragments the site script's quick search puts in the search modal.
// Cards, boxes and guides are the library's own fragments rendered on the server; Rush cards, skills and
// characters, which have no fragment in the library, are a plain list of links.
using System.Net;
using System.Text;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ShareComponent.Shared;
using YGOVN2.Shared;

namespace Backend
{
    public static class SearchFragments
    {
        public static Task<IResult> Cards(IServiceProvider services, List<Card> cards) =>
            Render<SearchCardComponent>(services, new() { [nameof(SearchCardComponent.Cards)] = cards });

        public static Task<IResult> Boxes(IServiceProvider services, List<Box> boxes) =>
            Render<SearchBoxComponent>(services, new() { [nameof(SearchBoxComponent.Boxes)] = boxes });

        public static Task<IResult> Guides(IServiceProvider services, List<GuideTopic> guides, bool isMetaDuelist) =>
            Render<SearchGuideComponent>(services, new()
            {
                [nameof(SearchGuideComponent.Guides)] = guides,
                [nameof(SearchGuideComponent.IsMetaDuelist)] = isMetaDuelist
            });

        public static IResult RushCards(List<Card> cards) =>
            Links(cards.Select(c => (c.Name, $"/rush-duel/card/{NameUltilities.FixName(c.Name)}")));

        public static IResult Skills(List<SkillRow> skills) =>
            Links(skills.Select(s => (s.Name, $"/gameplay/{s.Gameplay}/skills/{NameUltilities.FixName(s.Name)}")));

        public static IResult Characters(List<CharacterRow> characters) =>
            Links(characters.Select(c => (c.Name, $"/gameplay/{c.Gameplay}/character/{NameUltilities.FixName(c.Name)}")));

        private static async Task<IResult> Render<TComponent>(IServiceProvider services, Dictionary<string, object> parameters)
            where TComponent : IComponent
        {
            await using var renderer = new HtmlRenderer(services, services.GetRequiredService<ILoggerFactory>());
            string html = await renderer.Dispatcher.InvokeAsync(async () =>
            {
                var output = await renderer.RenderComponentAsync<TComponent>(ParameterView.FromDictionary(parameters));
                return output.ToHtmlString();
            });
            return Results.Content(html, "text/html");
        }

        // Nothing at all when nothing matches, as the library's fragments do.
        private static IResult Links(IEnumerable<(string Text, string Href)> links)
        {
            var items = links.ToList();
            var html = new StringBuilder();
            if (items.Count > 0)
            {
                html.Append("<div class=\"col-12\"><ul class=\"list-unstyled\">");
                foreach (var (text, href) in items)
                {
                    html.Append($"<li><a href=\"{WebUtility.HtmlEncode(href)}\" onclick=\"closeQuickViewSearch()\">{WebUtility.HtmlEncode(text)}</a></li>");
                }
                html.Append("</ul></div>");
            }
            return Results.Content(html.ToString(), "text/html");
        }
    }
}
