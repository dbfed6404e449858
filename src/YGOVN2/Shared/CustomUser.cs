/*
 * Plain data holder for a user: string id, email, three name fields, image and a deck count.
 */
namespace YGOVN2.Shared
{
    public class CustomUser
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string ShowName { get; set; }
        public string NickName { get; set; }
        public string FullName { get; set; }
        public string Image { get; set; }
        public int DeckCount { get; set; }
    }
}
