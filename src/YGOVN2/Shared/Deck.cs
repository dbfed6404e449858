/*
 * Plain data holder for a deck: its ids, its names, its tournament, user, archetype, skill and
 * gameplay type, main and side card id lists, and created and updated times.
 */
namespace YGOVN2.Shared
{
    public class Deck
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public int TournamentId { get; set; }
        /// <summary>
        /// Both flags default to false, so a new Deck is editable and deletable unless they are
        /// set.
        /// </summary>
        public bool IsNotEditable { get; set; }
        public bool IsNotDeletable { get; set; }
        public CustomUser CustomUser { get; set; }
        public string CustomUserId { get; set; }
        public DeckArchetype DeckArchetype { get; set; }
        public int DeckArchetypeId { get; set; }
        public CharacterSkill CharacterSkill { get; set; }
        public int CharacterSkillId { get; set; }
        public GameplayType GameplayType { get; set; }
        public int GameplayTypeId { get; set; }
        public List<int> CardIDList { get; set; }
        public List<int> SideDeckCardIDList { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }
}
