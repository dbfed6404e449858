/*
 * Pairs a character skill with a double percentage.
 */
namespace YGOVN2.Shared
{
    public class StatisticsSkill
    {
        public CharacterSkill CharacterSkill { get; set; }
        public double Percentage { get; set; }
    }
}
