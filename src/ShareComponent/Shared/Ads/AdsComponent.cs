/*
 * Builds an ad slot in code. OnInitializedAsync checks the app's base URI once per instance and
 * sets the Ads fragment only on matching hosts. BuildRenderTree wraps that fragment in a div, or
 * renders an empty div if Ads was never set. The fragment emits an adsbygoogle ins element built
 * from the parameters, followed by a script that pushes onto window.adsbygoogle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace ShareComponent.Shared.Ads;
public class AdsComponent : ComponentBase
{
    [Inject] NavigationManager NavigationManager { get; set; }
    [Parameter] public string Slot { get; set; }
    [Parameter] public string Layout { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public string Adsformat { get; set; } = "auto";
    private RenderFragment Ads { get; set; }
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // A new Guid key on every render makes the diff treat the div as a new element. The old
        // div, with its ins and script, is removed and rebuilt rather than patched in place.
        builder.SetKey(System.Guid.NewGuid());
        if (Ads != null)
        {
            builder.AddContent(1, Ads);
        }
        builder.CloseElement();
    }
    protected override async Task OnInitializedAsync()
    {
        // This is a case-insensitive substring match on the base URI. On any other host, Ads stays
        // null and only the empty div renders.
        if (NavigationManager.BaseUri.Contains("portal-one.example", System.StringComparison.InvariantCultureIgnoreCase) || NavigationManager.BaseUri.Contains("portal-two.example", System.StringComparison.InvariantCultureIgnoreCase) || NavigationManager.BaseUri.Contains("portal-three.example", System.StringComparison.InvariantCultureIgnoreCase))
        {
            Ads = b =>
            {
                b.OpenElement(0, "ins");
                var adAttributes = new List<KeyValuePair<string, object>>()
                {
                    new KeyValuePair<string,object>("class","adsbygoogle"),
                    new KeyValuePair<string,object>("style", Style ?? ""),
                    new KeyValuePair<string,object>("data-ad-client", "ca-pub-0000000000000000"),
                    new KeyValuePair<string,object>("data-ad-slot", Slot),
                    new KeyValuePair<string,object>("data-ad-format",Adsformat),
                    new KeyValuePair<string,object>("data-full-width-responsive", "true"),
                };
                // A null or whitespace Layout leaves out data-ad-layout altogether instead of
                // sending an empty value.
                if (!string.IsNullOrWhiteSpace(Layout))
                {
                    adAttributes.Add(new KeyValuePair<string, object>("data-ad-layout", Layout));
                }
                b.AddMultipleAttributes(1, adAttributes);
                b.CloseElement();
                b.OpenElement(0, "script");
                b.AddContent(3, @"(adsbygoogle = window.adsbygoogle || []).push({});");
                b.CloseElement();
            };
        }
    }
}
