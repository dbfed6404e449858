/*
 * Collects what a card's detail view needs besides the card itself: sets and prices, related and
 * anti cards, boxes per gameplay, and the characters and skills linked to it, keyed by CardId.
 */
namespace YGOVN2.Shared
{
    public class CardDetailModel
    {
        public List<CardSets> CardSets { get; set; }
        public List<PriceAndSetModel> Prices { get; set; }
        public List<Card> RelativeCards { get; set; }
        public List<Card> AntiCards { get; set; }
        public List<Box> DuelLinkBoxes { get; set; }
        public List<Character> Character { get; set; }
        public List<CharacterSkill> CharacterSkillList { get; set; }
        public List<Box> MasterDuelBoxes { get; set; }
        public int CardId { get; set; }
    }
}
