/*
 * Richer gameplay type with an id, an image and deck size numbers. ConvertToV1 keeps only the name
 * and slug, and builds a GameplayType for code that takes the older shape.
 */
namespace YGOVN2.Shared.gRPCService
{
    public class GameplayTypeV2
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }
        public string Image { get; set; }
        public int MainDeck { get; set; }
        public int ExtraDeck { get; set; }
        public int SideDeck { get; set; }
        public int MinDeck { get; set; }

        public GameplayType ConvertToV1()
        {
            return new GameplayType { Name = Name, Slug = Slug };
        }
    }
}
