/*
 * Holds one card's data, including its per-gameplay limits and rarities. CardExtension reads Type
 * to choose deck sections and sort order, BanDuelLink for Duel Links and Rush Duel limits, and
 * BanMasterDuel for Master Duel. It reads BanList, written as "TCG:1,OCG:2", for the formats that
 * list names. A rarity of "UR" puts the card in a deck's UR list.
 */
namespace YGOVN2.Shared
{
    public class Card
    {
        public int CardId { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Type { get; set; }
        public string Attribute { get; set; }
        public string Race { get; set; }
        public int Level { get; set; }
        public int Scale { get; set; }
        public int ATK { get; set; }
        public int DEF { get; set; }
        public int MaxATK { get; set; }
        public string NameVietSub { get; set; }
        public string Archetype { get; set; }
        public int ViewCount { get; set; }
        public List<string> LinkArrow { get; set; }
        public List<string> LinkArrowVietSub { get; set; }
        public string Description { get; set; }
        public string DescriptionVietSub { get; set; }
        public string BanList { get; set; }
        public string BanDuelLink { get; set; }
        public string BanMasterDuel { get; set; }
        public string RarityMasterDuel { get; set; }
        public string RarityMasterDuelImage { get; set; }
        public string RarityDuelLink { get; set; }
        public string RarityDuelLinkImage { get; set; }
        public bool IsHandTrap { get; set; }
        public bool IsTech { get; set; }
        public bool IsFloodGate { get; set; }
    }
}
