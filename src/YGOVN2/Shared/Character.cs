/*
 * A character of a gameplay, with its image and two integer lists for drop rewards and level-up
 * rewards.
 */
namespace YGOVN2.Shared
{
    public class Character
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public GameplayType GameplayType { get; set; }
        public List<int> CardListIntDropReward { get; set; }
        public List<int> CardListIntLevelUpReward { get; set; }
    }
}
