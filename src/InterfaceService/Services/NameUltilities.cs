using System.Text.RegularExpressions;

namespace InterfaceService.Services
{
    public static class NameUltilities
    {
        // Separator between the placing and the tournament in a deck title: "Top 1 - YGO Việt Nam Open 2024".
        private const string TournamentSeparator = " - ";

        // Slug rule (site.js fixCardName does the same): trim, lower-case, white space → '-', drop all but letters, digits and '-', collapse "--".
        public static string FixName(this string name)
        {
            // Null, empty or blank input gives an empty slug rather than throwing.
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }
            // Trim first so edge spaces don't become leading or trailing '-'; "  Blue Card "
            // becomes "blue-card".
            var slug = Regex.Replace(name.Trim().ToLowerInvariant(), @"\s+", "-");
            // \p{M} keeps combining marks, so accented letters survive; punctuation is dropped,
            // e.g. "a.b!" becomes "ab".
            slug = Regex.Replace(slug, @"[^\p{L}\p{M}\p{N}-]", "");
            // Whitespace next to a hyphen leaves runs, e.g. "a - b" becomes "a---b", collapsed
            // here to "a-b".
            return Regex.Replace(slug, "-+", "-");
        }

        /// <summary>
        /// Readable name of a slug: '-' back to spaces.
        /// </summary>
        public static string RevertFixName(this string slug)
        {
            // Lossy: dropped characters and the original case never come back; "a-b" becomes "a
            // b".
            return string.IsNullOrEmpty(slug) ? string.Empty : slug.Replace('-', ' ');
        }

        /// <summary>
        /// The tournament part of a deck title ("Top 1 - YGO Việt Nam Open 2024" → "YGO Việt Nam Open 2024");
        /// the whole title when it has no separator.
        /// </summary>
        public static string GetTournamentName(string title)
        {
            if (string.IsNullOrWhiteSpace(title))
            {
                return string.Empty;
            }
            var index = title.IndexOf(TournamentSeparator, StringComparison.Ordinal);
            // Takes everything after the first separator, so a second separator stays in the
            // result.
            return index < 0 ? title.Trim() : title.Substring(index + TournamentSeparator.Length).Trim();
        }

        /// <summary>
        /// The deck title up to and with the separator ("Top 1 - "), shown before the tournament link;
        /// empty when the title has no separator.
        /// </summary>
        public static string GetDeckTitleWithOutTournament(string title)
        {
            if (string.IsNullOrWhiteSpace(title))
            {
                return string.Empty;
            }
            var index = title.IndexOf(TournamentSeparator, StringComparison.Ordinal);
            // TrimStart only, so the separator's trailing space stays for display before the link.
            return index < 0 ? string.Empty : title.Substring(0, index + TournamentSeparator.Length).TrimStart();
        }
    }
}
