/*
 * Plain data holder for a combo: a name, a JSON board, a user's id and name, and a deck id.
 */
using System.Text.Json;

namespace YGOVN2.Shared
{
    public class Combo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public JsonDocument Board { get; set; }
        public string CustomUserId { get; set; }
        public string CustomUserName { get; set; }
        public int DeckId { get; set; }
    }
}
