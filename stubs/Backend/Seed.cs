// Stand-in for the site's API server: the shape of its seed file, data.json.
// Where a library model fits a row it is used as it is (Card, Deck, Combo, Cart, ...);
// the other rows name the rows they belong to by id, or a format by its slug.
using YGOVN2.Shared;
using YGOVN2.Shared.gRPCService;

namespace Backend
{
    public class SeedData
    {
        public string AppVersion { get; set; }
        public List<Format> Formats { get; set; } = new();
        public List<Card> Cards { get; set; } = new();
        public List<Card> RushCards { get; set; } = new();
        public List<CardPriceRow> CardPrices { get; set; } = new();
        public List<DeckArchetype> Archetypes { get; set; } = new();
        public List<CharacterRow> Characters { get; set; } = new();
        public List<SkillRow> Skills { get; set; } = new();
        public List<UserRow> Users { get; set; } = new();
        public List<LeaderBoardRow> LeaderBoard { get; set; } = new();
        public List<Deck> Decks { get; set; } = new();
        public List<Combo> Combos { get; set; } = new();
        public List<BoxRow> Boxes { get; set; } = new();
        public List<TournamentRow> Tournaments { get; set; } = new();
        public List<TierChangeRow> TierChanges { get; set; } = new();
        public List<BanlistLogRow> BanlistLogs { get; set; } = new();
        public List<GuideRow> Guides { get; set; } = new();
        public List<VideoRow> Videos { get; set; } = new();
        public List<BlogCategory> BlogCategories { get; set; } = new();
        public List<PostRow> Posts { get; set; } = new();
        public List<MenuRow> Menus { get; set; } = new();
        public List<RulingRow> Rulings { get; set; } = new();
        public List<Cart> Carts { get; set; } = new();
    }

    // A format: the library's gameplay model, and whether the formats menu shows it.
    public class Format : GameplayTypeV2
    {
        public bool Show { get; set; }
    }

    public class CardPriceRow
    {
        public int CardId { get; set; }
        public List<CardSets> Sets { get; set; } = new();
        public List<PriceAndSetModel> Prices { get; set; } = new();
    }

    public class CharacterRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Gameplay { get; set; }
        public List<int> DropReward { get; set; } = new();
        public List<int> LevelUpReward { get; set; } = new();
    }

    public class SkillRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Gameplay { get; set; }
        public string Character { get; set; }
        public List<int> CardIds { get; set; } = new();
    }

    // A user: the library's user model, and the role the seed gives them.
    public class UserRow : CustomUser
    {
        public string Role { get; set; }
    }

    public class LeaderBoardRow
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public int Point { get; set; }
        public int Win { get; set; }
        public int Lose { get; set; }
    }

    public class BoxRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Gameplay { get; set; }
        public string BoxType { get; set; }
        public List<int> CardIds { get; set; } = new();
    }

    public class TournamentRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Gameplay { get; set; }
        public DateTime Date { get; set; }
        public List<TournamentResultRow> Results { get; set; } = new();
    }

    public class TournamentResultRow
    {
        public string Title { get; set; }
        public List<int> DeckIds { get; set; } = new();
    }

    public class TierChangeRow
    {
        public string Gameplay { get; set; }
        public DateTime Date { get; set; }
        public int ArchetypeId { get; set; }
        public int Before { get; set; }
        public int After { get; set; }
    }

    public class BanlistLogRow
    {
        public int Id { get; set; }
        public string Gameplay { get; set; }
        public DateTime Date { get; set; }
        public List<BanlistChangeRow> Changes { get; set; } = new();
    }

    public class BanlistChangeRow
    {
        public int CardId { get; set; }
        public string Before { get; set; }
        public string Later { get; set; }
    }

    public class GuideRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }
        public string Image { get; set; }
        public string Gameplay { get; set; }
        public int ArchetypeId { get; set; }
        public string UserId { get; set; }
        public DateTime Updated { get; set; }
        public int ViewCount { get; set; }
        public bool Pinned { get; set; }
    }

    public class VideoRow
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public DateTime Created { get; set; }
        public string Gameplay { get; set; }
        public int ArchetypeId { get; set; }
        public int DeckId { get; set; }
    }

    public class PostRow
    {
        public int Id { get; set; }
        public string Slug { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }
        public string Abstract { get; set; }
        public string Category { get; set; }
        public string UserId { get; set; }
        public DateTime CreateDate { get; set; }
        public int ViewCount { get; set; }
        public int Comments { get; set; }
        public List<string> Tags { get; set; } = new();
    }

    public class MenuRow
    {
        public string Gameplay { get; set; }
        public string Name { get; set; }
        public string VietSub { get; set; }
        public string URL { get; set; }
        public string Image { get; set; }
        public DateTime Updated { get; set; }
        public bool Hot { get; set; }
    }

    public class RulingRow
    {
        public int Id { get; set; }
        public string TitleVietSub { get; set; }
        public string QuestionVietSub { get; set; }
        public string AnswerVietSub { get; set; }
        public List<int> CardIds { get; set; } = new();
    }

    public record CardReport(int CardId, bool IsRushCard, DateTime Sent);
}
