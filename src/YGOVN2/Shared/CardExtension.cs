namespace YGOVN2.Shared
{
    public static class CardExtension
    {
        // Copies of one card allowed in a deck (main and extra together, or the side deck).
        public const int MaxCopies = 3;
        /// <summary>
        /// Compared trimmed and case-insensitively in IsUltraRare.
        /// </summary>
        private const string UltraRare = "UR";

        /// <summary>
        /// True for a Rush Duel gameplay slug (e.g. "rush-duel-sevens").
        /// </summary>
        public static bool isRushDuel(this string gameplay)
        {
            return gameplay != null && gameplay.Contains("rush-duel", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for the Duel Links gameplay slug.
        /// </summary>
        public static bool isDuelLinks(this string gameplay)
        {
            // This is an exact match after trimming, unlike the substring test in isRushDuel.
            return gameplay != null && gameplay.Trim().Equals("duel-links", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsSpell(this string type)
        {
            return type != null && type.Contains("Spell", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsTrap(this string type)
        {
            return type != null && type.Contains("Trap", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsLink(this string type)
        {
            return type != null && type.Contains("Link", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Icon of a monster attribute (DARK, LIGHT, ...) or, for a Spell/Trap card type, of Spell or Trap.
        /// </summary>
        public static string GetAttributeImage(this string attributeOrType)
        {
            if (string.IsNullOrWhiteSpace(attributeOrType))
            {
                return null;
            }
            // Spell is checked first, so a text holding both "Spell" and "Trap" gets the spell
            // icon.
            if (attributeOrType.IsSpell())
            {
                return GetAssetImage("spell");
            }
            if (attributeOrType.IsTrap())
            {
                return GetAssetImage("trap");
            }
            // Any other text names the icon directly; for example, "DARK" gives
            // "Assets/dark.webp".
            return GetAssetImage(attributeOrType);
        }

        /// <summary>
        /// Icon of a Spell/Trap property (Normal, Quick-Play, Continuous, Equip, Field, Ritual, Counter).
        /// </summary>
        public static string GetTypeImage(this string race)
        {
            if (string.IsNullOrWhiteSpace(race))
            {
                return null;
            }
            return GetAssetImage(race);
        }

        /// <summary>
        /// Label of a Spell/Trap property.
        /// </summary>
        public static string GetTypeSpellTrap(this string race)
        {
            // Null or blank input gives an empty string, never null, so the label can be shown as
            // is.
            return string.IsNullOrWhiteSpace(race) ? string.Empty : race.Trim();
        }

        /// <summary>
        /// False for Extra Deck types (Fusion, Synchro, XYZ, Link), true for everything else.
        /// </summary>
        public static bool IsMainDeckCard(this string type)
        {
            // Null or empty types count as main deck. Matching is by substring, so any type
            // holding "Link" goes to the extra deck.
            if (string.IsNullOrEmpty(type))
            {
                return true;
            }
            return !type.Contains("Fusion", StringComparison.OrdinalIgnoreCase)
                && !type.Contains("Synchro", StringComparison.OrdinalIgnoreCase)
                && !type.Contains("XYZ", StringComparison.OrdinalIgnoreCase)
                && !type.Contains("Link", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for a Duel Links Skill Card, which never goes into a deck.
        /// </summary>
        public static bool IsSkillCard(this Card card)
        {
            return card != null && card.Type != null && card.Type.Contains("Skill", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Limit icon of the card in a gameplay: "duel-links" and Rush Duel read BanDuelLink, "master-duel" reads
        /// BanMasterDuel, "tcg"/"ocg" read BanList. Null when the card has no limit there.
        /// </summary>
        public static string GetBanLink(this Card card, string gameplay)
        {
            if (card == null || string.IsNullOrWhiteSpace(gameplay))
            {
                return null;
            }
            string limit;
            // Rush Duel shares the Duel Links limit field.
            if (gameplay.isDuelLinks() || gameplay.isRushDuel())
            {
                limit = card.BanDuelLink;
            }
            else if (gameplay.Trim().Equals("master-duel", StringComparison.OrdinalIgnoreCase))
            {
                limit = card.BanMasterDuel;
            }
            else
            {
                // Any other slug is looked up by name in BanList; for example, "tcg" with
                // "TCG:1,OCG:2" gives "1".
                limit = GetBanListLimit(card.BanList, gameplay.Trim());
            }
            return GenerateUrl(limit);
        }

        /// <summary>
        /// Limit icon of a limit number ("0" forbidden, "1" limited, "2" semi-limited, ...).
        /// </summary>
        public static string GenerateUrl(string banNumber)
        {
            if (string.IsNullOrWhiteSpace(banNumber))
            {
                return null;
            }
            // For example, "1" gives "Limit/limited-1.svg".
            return ImageExtension.GetCDNLink("Limit/limited-" + banNumber.Trim() + ".svg");
        }

        /// <summary>
        /// Formats named in Card.BanList, written "TCG:1,OCG:2" (format name, ':', limit number).
        /// </summary>
        public static List<BanListInfo> GenerateBanListInfo(Card card)
        {
            var result = new List<BanListInfo>();
            if (card == null || string.IsNullOrWhiteSpace(card.BanList))
            {
                return result;
            }
            foreach (var entry in card.BanList.Split(','))
            {
                var parts = entry.Split(':');
                // Entries without exactly one ':' or with a blank side are skipped; for example,
                // "TCG:1,OCG" gives only TCG.
                if (parts.Length == 2 && !string.IsNullOrWhiteSpace(parts[0]) && !string.IsNullOrWhiteSpace(parts[1]))
                {
                    result.Add(new BanListInfo { Name = parts[0].Trim() });
                }
            }
            return result;
        }

        /// <summary>
        /// Badge image of the number of copies; null when there is no copy to show.
        /// </summary>
        public static string GetNumberOfCardImage(this int numberOfCard)
        {
            // Zero and negative counts show no badge.
            if (numberOfCard <= 0)
            {
                return null;
            }
            return GetAssetImage("number-" + numberOfCard);
        }

        /// <summary>
        /// Splits a deck into main, extra and side cards with their copies, and lists its UR cards in the
        /// gameplay (Duel Links or Master Duel rarity) when the gameplay slug is given.
        /// </summary>
        public static DeckCardModel GetDeckCard(this List<Card> distinctCards, List<int> cardIdList, List<int> sideDeckCardIdList, string gameplay = null)
        {
            var model = new DeckCardModel
            {
                MainCards = new List<DeckCard>(),
                ExtraCards = new List<DeckCard>(),
                SideCards = new List<DeckCard>(),
                URCards = new List<DeckCard>()
            };
            // A null card list gives empty groups and zero counts.
            if (distinctCards == null)
            {
                return model;
            }
            // Copies come from the id lists, not from this list, so duplicate card objects are
            // dropped to avoid counting them twice. Sorting first keeps every group in deck order.
            var cards = distinctCards.Where(c => c != null).DistinctBy(c => c.CardId).ToList().SortCards();
            foreach (var card in cards)
            {
                // Copies are how often the id repeats; for example, [5,5,5,9] gives 3 for card 5.
                var count = cardIdList == null ? 0 : cardIdList.Count(id => id == card.CardId);
                if (count > 0)
                {
                    var deckCard = new DeckCard { Card = card, Count = count };
                    if (card.Type.IsMainDeckCard())
                    {
                        model.MainCards.Add(deckCard);
                        model.MainDeckCount += count;
                    }
                    else
                    {
                        model.ExtraCards.Add(deckCard);
                        model.ExtraDeckCount += count;
                    }
                    // URCards overlaps the main and extra groups. Side deck copies are never
                    // counted as UR.
                    if (IsUltraRare(card, gameplay))
                    {
                        model.URCards.Add(deckCard);
                        model.URCardsCount += count;
                    }
                }
                // A card can be in both the main deck and the side deck.
                var sideCount = sideDeckCardIdList == null ? 0 : sideDeckCardIdList.Count(id => id == card.CardId);
                if (sideCount > 0)
                {
                    model.SideCards.Add(new DeckCard { Card = card, Count = sideCount });
                    model.SideDeckCount += sideCount;
                }
            }
            return model;
        }

        /// <summary>
        /// Deck order: monsters, spells, traps, then Fusion, Synchro, XYZ, Link; by name inside each group.
        /// Copies stay next to each other.
        /// </summary>
        public static List<Card> SortCards(this List<Card> cards)
        {
            if (cards == null)
            {
                return new List<Card>();
            }
            // Null cards and null names sort first. CardId breaks ties between cards with the same
            // name.
            return cards
                .OrderBy(c => GetTypeOrder(c?.Type))
                .ThenBy(c => c?.Name, StringComparer.OrdinalIgnoreCase)
                .ThenBy(c => c?.CardId ?? 0)
                .ToList();
        }

        /// <summary>
        /// Most used cards first, in deck order when equal.
        /// </summary>
        public static List<StatisticsCard> SortCards(this List<StatisticsCard> cards)
        {
            if (cards == null)
            {
                return new List<StatisticsCard>();
            }
            // Ties on percentage fall back to copies, then to deck order.
            return cards
                .OrderByDescending(c => c.Percentage)
                .ThenByDescending(c => c.NumberOfCard)
                .ThenBy(c => GetTypeOrder(c.Card?.Type))
                .ThenBy(c => c.Card?.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// False when the list already holds the maximum copies of the card.
        /// </summary>
        public static bool AllowToAdd(this List<Card> cards, int cardId)
        {
            // A null list always allows adding.
            if (cards == null)
            {
                return true;
            }
            // For example, with two copies present and MaxCopies at 3, this returns true.
            return cards.Count(c => c.CardId == cardId) < MaxCopies;
        }

        public static int CountMainDeck(this List<Card> cards)
        {
            return cards == null ? 0 : cards.Count(c => c.Type.IsMainDeckCard());
        }

        public static int CountExtraDeck(this List<Card> cards)
        {
            return cards == null ? 0 : cards.Count(c => !c.Type.IsMainDeckCard());
        }

        public static bool IsMainDeck(this List<Card> cards)
        {
            return cards != null && cards.Exists(c => c.Type.IsMainDeckCard());
        }

        public static bool IsExtraDeck(this List<Card> cards)
        {
            return cards != null && cards.Exists(c => !c.Type.IsMainDeckCard());
        }

        public static List<Card> GetMainDeckCards(this List<Card> cards)
        {
            return cards == null ? new List<Card>() : cards.Where(c => c.Type.IsMainDeckCard()).ToList();
        }

        public static List<Card> GetExtraDeckCards(this List<Card> cards)
        {
            return cards == null ? new List<Card>() : cards.Where(c => !c.Type.IsMainDeckCard()).ToList();
        }

        // Icons live in the storage's Assets folder as "{name}.webp", name in lower case with '-' for spaces.
        private static string GetAssetImage(string name)
        {
            // For example, " Quick Play " gives "Assets/quick-play.webp".
            var key = name.Trim().ToLowerInvariant().Replace(' ', '-');
            return ImageExtension.GetCDNLink("Assets/" + key + ".webp");
        }

        private static string GetBanListLimit(string banList, string format)
        {
            if (string.IsNullOrWhiteSpace(banList))
            {
                return null;
            }
            foreach (var entry in banList.Split(','))
            {
                var parts = entry.Split(':');
                // The first matching entry wins. The format is compared case-insensitively, so
                // "tcg" matches "TCG".
                if (parts.Length == 2 && parts[0].Trim().Equals(format, StringComparison.OrdinalIgnoreCase))
                {
                    return parts[1].Trim();
                }
            }
            return null;
        }

        private static bool IsUltraRare(Card card, string gameplay)
        {
            // Only Duel Links and Master Duel carry a rarity. Rush Duel and other gameplays never
            // list UR cards.
            if (gameplay.isDuelLinks())
            {
                return string.Equals(card.RarityDuelLink?.Trim(), UltraRare, StringComparison.OrdinalIgnoreCase);
            }
            if (gameplay != null && gameplay.Trim().Equals("master-duel", StringComparison.OrdinalIgnoreCase))
            {
                return string.Equals(card.RarityMasterDuel?.Trim(), UltraRare, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        private static int GetTypeOrder(string type)
        {
            if (type == null)
            {
                return 0;
            }
            // Checks run from the last group to the first, so a type holding several words takes
            // the later group, and Skill cards sort after everything.
            if (type.Contains("Skill", StringComparison.OrdinalIgnoreCase))
            {
                return 7;
            }
            if (type.Contains("Link", StringComparison.OrdinalIgnoreCase))
            {
                return 6;
            }
            if (type.Contains("XYZ", StringComparison.OrdinalIgnoreCase))
            {
                return 5;
            }
            if (type.Contains("Synchro", StringComparison.OrdinalIgnoreCase))
            {
                return 4;
            }
            if (type.Contains("Fusion", StringComparison.OrdinalIgnoreCase))
            {
                return 3;
            }
            if (type.IsTrap())
            {
                return 2;
            }
            if (type.IsSpell())
            {
                return 1;
            }
            // Monsters and unknown types come first.
            return 0;
        }
    }
}
