namespace YGOVN2.Shared
{
    public static class CardExtension
    {
        public static bool isRushDuel(this string gameplay) => false;
        public static bool isDuelLinks(this string gameplay) => false;
        public static bool IsSpell(this string type) => false;
        public static bool IsTrap(this string type) => false;
        public static bool IsLink(this string type) => false;
        public static string GetAttributeImage(this string attributeOrType) => "";
        public static string GetTypeImage(this string race) => "";
        public static string GetTypeSpellTrap(this string race) => "";
        public static bool IsMainDeckCard(this string type) => true;
        public static bool IsSkillCard(this Card card) => false;
        public static string GetBanLink(this Card card, string gameplay) => "";
        public static string GetNumberOfCardImage(this int numberOfCard) => "";
        public static string GenerateUrl(string banNumber) => "";
        public static List<BanListInfo> GenerateBanListInfo(Card card) => new();
        public static DeckCardModel GetDeckCard(this List<Card> cards, List<int> cardIdList, List<int> sideDeckCardIdList, string gameplaySlug = null) => new();
        public static List<Card> SortCards(this List<Card> cards) => cards;
        public static List<StatisticsCard> SortCards(this List<StatisticsCard> cards) => cards;
        public static bool AllowToAdd(this List<Card> cards, int cardId) => true;
        public static int CountMainDeck(this List<Card> cards) => 0;
        public static int CountExtraDeck(this List<Card> cards) => 0;
        public static bool IsMainDeck(this List<Card> cards) => false;
        public static bool IsExtraDeck(this List<Card> cards) => false;
        public static List<Card> GetMainDeckCards(this List<Card> cards) => cards;
        public static List<Card> GetExtraDeckCards(this List<Card> cards) => cards;
    }
}
