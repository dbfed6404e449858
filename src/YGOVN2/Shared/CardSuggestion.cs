/*
 * Carries only a card name offered as a suggestion.
 */
namespace YGOVN2.Shared
{
    public class CardSuggestion
    {
        public string Name { get; set; }
    }
}
