/*
 * Plain data holder for a Box with UR and SR numbers.
 */
namespace YGOVN2.Shared
{
    public class DeckPackBoxModel
    {
        public Box Box { get; set; }
        public int NumberOfUR { get; set; }
        public int NumberOfSR { get; set; }
    }
}
