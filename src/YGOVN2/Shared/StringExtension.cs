using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

namespace YGOVN2.Shared
{
    public static class StringExtension
    {
        // Hosts of the English site (Meta Duelist); every other host is the Vietnamese site.
        private static readonly string[] EnglishHosts = { "duel-portal.example", "duelsite.example" };
        // Query parameter that MainLayout writes when a user picks English.
        private const string LanguageParameter = "YGO_LANGUAGE";
        // The app's web view origin: https://0.0.0.0/ (Android, Windows) or app://0.0.0.0/ (iOS, macOS).
        private const string AppHost = "0.0.0.0";
        private const string IphoneAppOrigin = "app://0.0.0.0";
        private const string EnglishLogo = "_content/ShareComponent/images/logo-duel-portal.svg";
        private const string VietnameseLogo = "_content/ShareComponent/images/logo-ygo-vietnam.svg";

        /// <summary>
        /// True on the English site: an English host, or a query with YGO_LANGUAGE=true.
        /// </summary>
        public static bool IsMetaDuelist(this string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                return false;
            }
            // Relative addresses skip the host test; only their query can make them English.
            if (Uri.TryCreate(uri, UriKind.Absolute, out var address))
            {
                var host = address.Host.ToLowerInvariant();
                foreach (var englishHost in EnglishHosts)
                {
                    // The "." keeps a host like "xduelsite.example" from matching, while
                    // subdomains still do.
                    if (host == englishHost || host.EndsWith("." + englishHost))
                    {
                        return true;
                    }
                }
            }
            // Key and value match ignoring case; a bare YGO_LANGUAGE with no "=" gives "" and so
            // false.
            return string.Equals(GetQueryValue(uri, LanguageParameter), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same as IsMetaDuelist: true on the English site.
        /// </summary>
        public static bool IsSelroRel(this string uri)
        {
            return IsMetaDuelist(uri);
        }

        /// <summary>
        /// False inside the mobile app, true on the web.
        /// </summary>
        public static bool IsNotMobile(this string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                return true;
            }
            // The app host is matched anywhere in the string, not only as the host.
            return !uri.Contains(AppHost);
        }

        /// <summary>
        /// False inside the iPhone app, true elsewhere.
        /// </summary>
        public static bool IsNotIphone(this string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                return true;
            }
            // The app on Android and Windows uses https, so it gives true here.
            return !uri.StartsWith(IphoneAppOrigin, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Scheme, host and port of the address, with a trailing '/'.
        /// </summary>
        public static string GetBaseUrl(this string uri)
        {
            if (string.IsNullOrEmpty(uri) || !Uri.TryCreate(uri, UriKind.Absolute, out var address))
            {
                return "/";
            }
            return address.GetLeftPart(UriPartial.Authority) + "/";
        }

        /// <summary>
        /// The site logo, served from the library's static assets (English or Vietnamese site).
        /// </summary>
        public static string GetLogo(this string baseUri)
        {
            // The language is chosen before the address test, so a relative address can still get
            // the English logo from its query.
            var logo = IsMetaDuelist(baseUri) ? EnglishLogo : VietnameseLogo;
            if (string.IsNullOrEmpty(baseUri) || !Uri.TryCreate(baseUri, UriKind.Absolute, out var address))
            {
                return "/" + logo;
            }
            return new Uri(address, logo).ToString();
        }

        /// <summary>
        /// True for the placeholder name of "no skill" / "no archetype".
        /// </summary>
        public static bool IsNone(this string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            var value = name.Trim();
            return value.Equals("None", StringComparison.OrdinalIgnoreCase)
                || value.Equals("Không có", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A VND amount with '.' between thousands and no symbol (callers add " VNĐ"), e.g. 30000 → "30.000".
        /// </summary>
        public static string ConvertCurrenct(this double value)
        {
            var format = new NumberFormatInfo
            {
                NumberGroupSeparator = ".",
                NumberDecimalSeparator = ",",
                NegativeSign = "-"
            };
            // Halves round to even: 2500.5 gives "2.500", 2501.5 gives "2.502"; -1500 gives
            // "-1.500".
            return Math.Round(value).ToString("#,##0", format);
        }

        /// <summary>
        /// The text of an HTML fragment: tags removed, entities decoded, white space collapsed.
        /// </summary>
        public static string RemoveHtml(this string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            // Tags become spaces, so "<p>a</p><p>b</p>" gives "a b" rather than "ab".
            var text = Regex.Replace(html, "<[^>]*>", " ");
            // Decoded after the tags go, so an escaped "&lt;b&gt;" stays as the text "<b>".
            text = WebUtility.HtmlDecode(text);
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        private static string GetQueryValue(string uri, string name)
        {
            var start = uri.IndexOf('?');
            if (start < 0)
            {
                return null;
            }
            var query = uri.Substring(start + 1);
            // "?a=1&YGO_LANGUAGE=true#top" gives "true" for YGO_LANGUAGE once the fragment is
            // dropped.
            var end = query.IndexOf('#');
            if (end >= 0)
            {
                query = query.Substring(0, end);
            }
            foreach (var pair in query.Split('&'))
            {
                var separator = pair.IndexOf('=');
                var key = separator < 0 ? pair : pair.Substring(0, separator);
                // Keys and values are percent-decoded and the first matching key wins; "+" is not
                // turned into a space.
                if (string.Equals(Uri.UnescapeDataString(key), name, StringComparison.OrdinalIgnoreCase))
                {
                    return separator < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(separator + 1));
                }
            }
            // Null means the key is absent; a key with no "=" gives "" above.
            return null;
        }
    }
}
