/*
 * A skill with its id, name, description, linked cards and gameplay type.
 */
namespace YGOVN2.Shared
{
    public class CharacterSkill
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<Card> CardList { get; set; }
        public GameplayType GameplayType { get; set; }
    }
}
