// Stand-in for the site's API server: the in-memory store behind every route, loaded from data.json.
// Each public method answers one route (same name as the interface method); answers are computed
// from the rows and the request. Writes replace the changed list under a lock and last as long as the process.
using System.Buffers.Binary;
using System.Text;
using System.Text.Json;
using InterfaceService.Services;
using YGOVN2.Shared;
using YGOVN2.Shared.gRPCService;

namespace Backend
{
    public class Store
    {
        private readonly object gate = new();

        private readonly List<Format> formats;
        private readonly List<Card> cards;
        private readonly HashSet<int> rushCardIds;
        private readonly Dictionary<int, Card> cardsById;
        private readonly List<CardPriceRow> cardPrices;
        private readonly List<DeckArchetype> archetypes;
        private readonly List<CharacterRow> characters;
        private readonly List<SkillRow> skills;
        private readonly List<UserRow> users;
        private readonly List<LeaderBoardRow> leaderBoard;
        private readonly List<BoxRow> boxes;
        private readonly List<TournamentRow> tournaments;
        private readonly List<TierChangeRow> tierChanges;
        private readonly List<BanlistLogRow> banlistLogs;
        private readonly List<GuideRow> guides;
        private readonly List<VideoRow> videos;
        private readonly List<BlogCategory> blogCategories;
        private readonly List<PostRow> posts;
        private readonly List<MenuRow> menus;
        private readonly List<RulingRow> rulings;

        // Written by the write routes: each write swaps in a new list.
        private List<Deck> decks;
        private List<YGOVN2.Shared.Combo> combos;
        private List<Cart> carts;
        private List<CardReport> reports = new();
        private int nextDeckId;
        private int nextComboId;

        // The version of the current mobile app, from the seed.
        public string AppVersion { get; set; }

        public Store(SeedData seed)
        {
            AppVersion = seed.AppVersion;
            formats = seed.Formats;
            cards = seed.Cards.Concat(seed.RushCards).ToList();
            rushCardIds = seed.RushCards.Select(c => c.CardId).ToHashSet();
            cardsById = cards.ToDictionary(c => c.CardId);
            cardPrices = seed.CardPrices;
            archetypes = seed.Archetypes;
            characters = seed.Characters;
            skills = seed.Skills;
            users = seed.Users;
            leaderBoard = seed.LeaderBoard;
            boxes = seed.Boxes;
            tournaments = seed.Tournaments;
            tierChanges = seed.TierChanges;
            banlistLogs = seed.BanlistLogs;
            guides = seed.Guides;
            videos = seed.Videos;
            blogCategories = seed.BlogCategories;
            posts = seed.Posts;
            menus = seed.Menus;
            rulings = seed.Rulings;
            decks = seed.Decks;
            combos = seed.Combos;
            carts = seed.Carts;
            nextDeckId = decks.Select(d => d.Id).DefaultIfEmpty().Max() + 1;
            nextComboId = combos.Select(c => c.Id).DefaultIfEmpty().Max() + 1;
            foreach (var user in users)
            {
                user.DeckCount = decks.Count(d => SameId(d.CustomUserId, user.Id));
            }
        }

        public static Store Load(string path)
        {
            var seed = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web));
            return new Store(seed);
        }

        #region Matching and joining

        // A name arrives as the name itself or as its slug (NameUltilities.FixName), in any case.
        private static string Key(string text) => (text ?? "").FixName().Trim().ToLowerInvariant().Replace(' ', '-');
        private static bool Same(string name, string argument) => name != null && Key(name) == Key(argument);
        private static bool Has(string name, string part) => !string.IsNullOrEmpty(name) && Key(name).Contains(Key(part));
        private static bool SameId(string id, string other) => id != null && string.Equals(id, other, StringComparison.OrdinalIgnoreCase);

        private Format FindFormat(string gameplay) => formats.Find(f => Same(f.Slug, gameplay) || Same(f.Name, gameplay));
        private Format FormatById(int id) => formats.Find(f => f.Id == id);
        private static bool In(string rowGameplay, Format format) => format != null && Same(rowGameplay, format.Slug);

        private Card CardById(int id) => cardsById.GetValueOrDefault(id);
        private Card FindCard(string name) => cards.Find(c => Same(c.Name, name));
        private List<Card> CardsByIds(IEnumerable<int> ids) => (ids ?? []).Select(CardById).Where(c => c != null).ToList();
        private bool IsRushCard(Card card) => rushCardIds.Contains(card.CardId);

        private DeckArchetype ArchetypeById(int id) => archetypes.Find(a => a.Id == id);
        private SkillRow SkillById(int id) => skills.Find(s => s.Id == id);
        private static bool IsNoSkill(SkillRow skill) => Same(skill.Name, "none");
        private UserRow UserById(string id) => users.Find(u => SameId(u.Id, id));
        private Deck DeckById(int id) => decks.Find(d => d.Id == id);

        private static bool IsExtraDeckCard(Card card) =>
            new[] { "Fusion", "Synchro", "XYZ", "Link" }.Any(t => card.Type?.Contains(t, StringComparison.OrdinalIgnoreCase) == true);

        private static string Rarity(Card card, Format format) =>
            format?.Slug == "master-duel" ? card.RarityMasterDuel : card.RarityDuelLink;

        private IEnumerable<Deck> DecksIn(string gameplay)
        {
            var format = FindFormat(gameplay);
            return format == null ? [] : decks.Where(d => d.GameplayTypeId == format.Id);
        }

        private IEnumerable<Deck> DecksOf(string archetype, string gameplay) =>
            DecksIn(gameplay).Where(d => Same(ArchetypeById(d.DeckArchetypeId)?.Name, archetype));

        private static IEnumerable<Deck> NewestFirst(IEnumerable<Deck> list) =>
            list.OrderByDescending(d => d.Created).ThenByDescending(d => d.Id);

        private static GameplayType V1(Format format) => format?.ConvertToV1();

        private CharacterSkill SkillView(SkillRow skill) => skill == null ? null : new CharacterSkill
        {
            Id = skill.Id,
            Name = skill.Name,
            Description = skill.Description,
            CardList = CardsByIds(skill.CardIds),
            GameplayType = V1(FindFormat(skill.Gameplay))
        };

        private Deck DeckView(Deck deck) => new Deck
        {
            Id = deck.Id,
            Name = deck.Name,
            Title = deck.Title,
            TournamentId = deck.TournamentId,
            IsNotEditable = deck.IsNotEditable,
            IsNotDeletable = deck.IsNotDeletable,
            CustomUserId = deck.CustomUserId,
            CustomUser = UserById(deck.CustomUserId),
            DeckArchetypeId = deck.DeckArchetypeId,
            DeckArchetype = ArchetypeById(deck.DeckArchetypeId),
            CharacterSkillId = deck.CharacterSkillId,
            CharacterSkill = SkillView(SkillById(deck.CharacterSkillId)),
            GameplayTypeId = deck.GameplayTypeId,
            GameplayType = V1(FormatById(deck.GameplayTypeId)),
            CardIDList = deck.CardIDList.ToList(),
            SideDeckCardIDList = deck.SideDeckCardIDList.ToList(),
            Created = deck.Created,
            Updated = deck.Updated
        };

        private List<Deck> DeckViews(IEnumerable<Deck> list) => list.Select(DeckView).ToList();

        private Box BoxView(BoxRow box) => new Box
        {
            Name = box.Name,
            Image = box.Image,
            GameplayType = V1(FindFormat(box.Gameplay)),
            BoxType = new BoxType { Name = box.BoxType }
        };

        private GuideTopic GuideView(GuideRow guide) => new GuideTopic
        {
            Id = guide.Id,
            Name = guide.Name,
            Slug = guide.Slug,
            Image = guide.Image,
            Updated = guide.Updated,
            GameplayType = V1(FindFormat(guide.Gameplay)),
            DeckArchetype = ArchetypeById(guide.ArchetypeId),
            CustomUser = UserById(guide.UserId),
            ViewCount = guide.ViewCount
        };

        private VideoGameplay VideoView(VideoRow video) => new VideoGameplay
        {
            Url = video.Url,
            Created = video.Created,
            GameplayType = V1(FindFormat(video.Gameplay)),
            DeckArchetype = ArchetypeById(video.ArchetypeId)
        };

        private BlogPost PostView(PostRow post) => new BlogPost
        {
            Id = post.Id,
            Slug = post.Slug,
            Image = post.Image,
            Title = post.Title,
            Abstract = post.Abstract,
            CustomUser = UserById(post.UserId),
            CreateDate = post.CreateDate,
            BlogCategory = blogCategories.Find(c => Same(c.Slug, post.Category)),
            PostComments = Enumerable.Range(0, post.Comments).Select(_ => new PostComment()).ToList(),
            ViewCount = post.ViewCount
        };

        private QARulling RulingView(RulingRow ruling) => new QARulling
        {
            Id = ruling.Id,
            TitleVietSub = ruling.TitleVietSub,
            QuestionVietSub = ruling.QuestionVietSub,
            AnswerVietSub = ruling.AnswerVietSub,
            CardList = CardsByIds(ruling.CardIds)
        };

        #endregion

        #region App

        // The client sends the library assembly's informational version; this server was built with the same library.
        public bool IsTheSameVersion(string clientVersion)
        {
            return string.Equals(clientVersion, AppVersion, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Archetype

        public DeckArchetype GetArchetypeByGameplayIdAndName(int gameplayId, string name) =>
            FormatById(gameplayId) == null ? null : archetypes.Find(a => Same(a.Name, name));

        #endregion

        #region BanlistHistory

        public List<SelectDropDown> GetBanlistLogs(string gameplay)
        {
            var format = FindFormat(gameplay);
            return banlistLogs.Where(l => In(l.Gameplay, format))
                .OrderByDescending(l => l.Date)
                .Select(l => new SelectDropDown { Id = l.Id, Name = l.Date.ToString("dd/MM/yyyy"), Value = l.Date.ToString("dd-MM-yyyy") })
                .ToList();
        }

        public List<ShortBanlist> GetShortBanlistById(int id) =>
            banlistLogs.Find(l => l.Id == id)?.Changes
                .Select(c => new ShortBanlist { CardName = CardById(c.CardId)?.Name, Before = c.Before, Later = c.Later })
                .ToList() ?? [];

        #endregion

        #region Blog

        public List<BlogPost> GetBlogsForGameplay() =>
            posts.OrderByDescending(p => p.CreateDate).Take(6).Select(PostView).ToList();

        public BlogRightNavModel GetRightNavData() => new BlogRightNavModel
        {
            CategoryList = blogCategories
                .Select(c => new BlogCategory { Slug = c.Slug, Name = c.Name, NumberOfPosts = posts.Count(p => Same(p.Category, c.Slug)) })
                .ToList(),
            PostList = posts.OrderByDescending(p => p.CreateDate).Take(5).Select(PostView).ToList(),
            TagList = posts.SelectMany(p => p.Tags).Distinct(StringComparer.OrdinalIgnoreCase).Select(t => new BlogTag { Name = t }).ToList()
        };

        #endregion

        #region Box

        // The boxes of the format that hold some of the given cards, with the UR and SR among them.
        private List<DeckPackBoxModel> PackBoxes(Format format, List<int> cardIds) =>
            boxes.Where(b => In(b.Gameplay, format))
                .Select(b =>
                {
                    var held = CardsByIds(cardIds.Where(b.CardIds.Contains));
                    return new DeckPackBoxModel
                    {
                        Box = BoxView(b),
                        NumberOfUR = held.Count(c => Rarity(c, format) == "UR"),
                        NumberOfSR = held.Count(c => Rarity(c, format) == "SR")
                    };
                })
                .Where(m => m.NumberOfUR + m.NumberOfSR > 0)
                .OrderByDescending(m => m.NumberOfUR).ThenByDescending(m => m.NumberOfSR)
                .ToList();

        // Over an archetype, each card counts once however many decks play it.
        public List<DeckPackBoxModel> GetPackBoxModelByArchetypeGameplay(string archetype, string gameplay) =>
            PackBoxes(FindFormat(gameplay), DecksOf(archetype, gameplay).SelectMany(d => d.CardIDList).Distinct().ToList());

        // Over a deck, each copy counts.
        public List<DeckPackBoxModel> GetPackBoxModelByDeckId(int deckId)
        {
            var deck = DeckById(deckId);
            return deck == null ? [] : PackBoxes(FormatById(deck.GameplayTypeId), deck.CardIDList);
        }

        public List<Box> SearchBoxes(string part) =>
            string.IsNullOrWhiteSpace(part) ? [] : boxes.Where(b => Has(b.Name, part)).Select(BoxView).ToList();

        #endregion

        #region Card

        public CardDetailModel GetCardDetailsPage(string name)
        {
            var card = FindCard(name);
            if (card == null)
            {
                return null;
            }
            var price = cardPrices.Find(p => p.CardId == card.CardId);
            bool holds(BoxRow box) => box.CardIds.Contains(card.CardId);
            return new CardDetailModel
            {
                CardId = card.CardId,
                CardSets = price?.Sets ?? [],
                Prices = price?.Prices ?? [],
                RelativeCards = cards.Where(c => c.CardId != card.CardId && !string.IsNullOrEmpty(c.Archetype) && Same(c.Archetype, card.Archetype)).ToList(),
                AntiCards = cards.Where(c => c.CardId != card.CardId && IsRushCard(c) == IsRushCard(card) && (c.IsHandTrap || c.IsFloodGate)).ToList(),
                DuelLinkBoxes = boxes.Where(b => (b.Gameplay == "duel-links" || b.Gameplay == "rush-duel-sevens") && holds(b)).Select(BoxView).ToList(),
                MasterDuelBoxes = boxes.Where(b => b.Gameplay == "master-duel" && holds(b)).Select(BoxView).ToList(),
                Character = characters
                    .Where(c => c.DropReward.Contains(card.CardId) || c.LevelUpReward.Contains(card.CardId))
                    .Select(c => new Character
                    {
                        Name = c.Name,
                        Image = c.Image,
                        GameplayType = V1(FindFormat(c.Gameplay)),
                        CardListIntDropReward = c.DropReward.ToList(),
                        CardListIntLevelUpReward = c.LevelUpReward.ToList()
                    })
                    .ToList(),
                CharacterSkillList = skills.Where(s => s.CardIds.Contains(card.CardId)).Select(SkillView).ToList()
            };
        }

        // The distinct cards of a deck (main, extra and side) in deck order.
        public List<Card> GetListCardByDeckId(int deckId)
        {
            var deck = DeckById(deckId);
            return deck == null ? [] : CardsByIds(deck.CardIDList.Concat(deck.SideDeckCardIDList).Distinct());
        }

        public List<Card> GetNumberOfCard(int count) =>
            cards.Where(c => !IsRushCard(c)).OrderByDescending(c => c.ViewCount).Take(count).ToList();

        public List<Card> GetNumberOfRushCard(int count) =>
            cards.Where(IsRushCard).OrderByDescending(c => c.ViewCount).Take(count).ToList();

        private List<Card> SearchCards(string part, bool rush) =>
            string.IsNullOrWhiteSpace(part)
                ? []
                : cards.Where(c => IsRushCard(c) == rush && (Has(c.Name, part) || Has(c.NameVietSub, part))).OrderBy(c => c.Name).ToList();

        public List<Card> GetSearchCard(string name) => SearchCards(name, rush: false);

        public List<Card> GetSearchRushCard(string name) => SearchCards(name, rush: true);

        public Card GetSingleCardByCardId(int cardId) => CardById(cardId) is Card card && !IsRushCard(card) ? card : null;

        public Card GetSingleRushCardByCardId(int cardId) => CardById(cardId) is Card card && IsRushCard(card) ? card : null;

        #endregion

        #region CardSuggestion

        public List<CardSuggestion> SearchCardSuggestion(string filter) =>
            SearchCards(filter, rush: false).Take(10).Select(c => new CardSuggestion { Name = c.Name }).ToList();

        public List<CardSuggestion> SearchRushCardSuggestion(string filter) =>
            SearchCards(filter, rush: true).Take(10).Select(c => new CardSuggestion { Name = c.Name }).ToList();

        #endregion

        #region Character

        public List<CharacterSkill> GetDistinctCharacterSkillByGameplayId(int gameplayId)
        {
            var format = FormatById(gameplayId);
            return skills.Where(s => In(s.Gameplay, format)).DistinctBy(s => Key(s.Name)).Select(SkillView).ToList();
        }

        public CharacterSkill GetNoSkillCharacterSkillByGameplayId(int gameplayId)
        {
            var format = FormatById(gameplayId);
            return SkillView(skills.Find(s => In(s.Gameplay, format) && IsNoSkill(s)));
        }

        public List<SkillRow> SearchSkills(string part) =>
            string.IsNullOrWhiteSpace(part) ? [] : skills.Where(s => !IsNoSkill(s) && Has(s.Name, part)).ToList();

        public List<CharacterRow> SearchCharacters(string part) =>
            string.IsNullOrWhiteSpace(part) ? [] : characters.Where(c => Has(c.Name, part)).ToList();

        #endregion

        #region Combo

        private IEnumerable<YGOVN2.Shared.Combo> CombosOf(string archetype, string gameplay)
        {
            var deckIds = DecksOf(archetype, gameplay).Select(d => d.Id).ToHashSet();
            return combos.Where(c => deckIds.Contains(c.DeckId)).OrderBy(c => c.Id);
        }

        // The newest combo of the archetype: the one GetComboByArchetypeGameplay lists last.
        public YGOVN2.Shared.Combo GetBreakDownComboByArchetypeGameplay(string archetype, string gameplay) =>
            CombosOf(archetype, gameplay).LastOrDefault();

        public List<YGOVN2.Shared.Combo> GetComboByArchetypeGameplay(string archetype, string gameplay) =>
            CombosOf(archetype, gameplay).ToList();

        public List<YGOVN2.Shared.Combo> GetComboByDeckId(int deckId) =>
            combos.Where(c => c.DeckId == deckId).OrderBy(c => c.Id).ToList();

        public YGOVN2.Shared.Combo GetComboById(int comboId) => combos.Find(c => c.Id == comboId);

        public YGOVN2.Shared.Combo SaveCombo(YGOVN2.Shared.Combo combo)
        {
            lock (gate)
            {
                if (combo.Id == 0 || combos.All(c => c.Id != combo.Id))
                {
                    combo.Id = nextComboId++;
                }
                if (string.IsNullOrEmpty(combo.CustomUserName))
                {
                    combo.CustomUserName = UserById(combo.CustomUserId)?.NickName;
                }
                combos = combos.Where(c => c.Id != combo.Id).Append(combo).OrderBy(c => c.Id).ToList();
                return combo;
            }
        }

        #endregion

        #region Deck

        // What the store keeps of a deck sent by a client: the ids, not the joined objects.
        private Deck Stored(Deck deck) => new Deck
        {
            Id = deck.Id,
            Name = deck.Name,
            Title = deck.Title,
            TournamentId = deck.TournamentId,
            IsNotEditable = deck.IsNotEditable,
            IsNotDeletable = deck.IsNotDeletable,
            CustomUserId = deck.CustomUserId ?? deck.CustomUser?.Id,
            DeckArchetypeId = deck.DeckArchetypeId != 0 ? deck.DeckArchetypeId : deck.DeckArchetype?.Id ?? 0,
            CharacterSkillId = deck.CharacterSkillId != 0 ? deck.CharacterSkillId : deck.CharacterSkill?.Id ?? 0,
            GameplayTypeId = deck.GameplayTypeId != 0 ? deck.GameplayTypeId : FindFormat(deck.GameplayType?.Slug)?.Id ?? 0,
            CardIDList = deck.CardIDList?.ToList() ?? [],
            SideDeckCardIDList = deck.SideDeckCardIDList?.ToList() ?? [],
            Created = deck.Created == default ? DateTime.UtcNow : deck.Created,
            Updated = deck.Updated == default ? DateTime.UtcNow : deck.Updated
        };

        public int AddDeck(Deck deck)
        {
            lock (gate)
            {
                var stored = Stored(deck);
                stored.Id = nextDeckId++;
                decks = decks.Append(stored).ToList();
                return stored.Id;
            }
        }

        // The shop's deck builder saves a new locked deck each time, in the same way.
        public int AddDeckBuilder(Deck deck) => AddDeck(deck);

        public void EditDeck(Deck deck)
        {
            lock (gate)
            {
                var old = DeckById(deck.Id);
                if (old == null)
                {
                    return;
                }
                var stored = Stored(deck);
                stored.Created = old.Created;
                stored.Updated = DateTime.UtcNow;
                decks = decks.Select(d => d.Id == stored.Id ? stored : d).ToList();
            }
        }

        public void DeleteDeck(Deck deck)
        {
            lock (gate)
            {
                decks = decks.Where(d => d.Id != deck.Id).ToList();
            }
        }

        private (List<int> Main, List<int> Extra, List<int> Side) Split(Deck deck)
        {
            var main = deck.CardIDList.Where(id => CardById(id) is not Card card || !IsExtraDeckCard(card)).ToList();
            var extra = deck.CardIDList.Where(id => CardById(id) is Card card && IsExtraDeckCard(card)).ToList();
            return (main, extra, deck.SideDeckCardIDList.ToList());
        }

        // The .ydk file: "#created by ...", then the main deck ids, the extra deck ids and the side deck ids.
        public byte[] DownloadYDKDeck(int deckId)
        {
            var deck = DeckById(deckId);
            if (deck == null)
            {
                return null;
            }
            var (main, extra, side) = Split(deck);
            var text = new StringBuilder();
            text.AppendLine("#created by " + (UserById(deck.CustomUserId)?.ShowName ?? "YGO Việt Nam"));
            text.AppendLine("#main");
            main.ForEach(id => text.AppendLine(id.ToString()));
            text.AppendLine("#extra");
            extra.ForEach(id => text.AppendLine(id.ToString()));
            text.AppendLine("!side");
            side.ForEach(id => text.AppendLine(id.ToString()));
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        // The EDOPro text form of a deck: "ydke://" + main + "!" + extra + "!" + side + "!",
        // each part the base64 of the card ids as 32-bit little-endian numbers.
        public byte[] DownloadEDODeck(int deckId)
        {
            var deck = DeckById(deckId);
            if (deck == null)
            {
                return null;
            }
            static string Part(List<int> ids)
            {
                var bytes = new byte[ids.Count * 4];
                for (int i = 0; i < ids.Count; i++)
                {
                    BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(i * 4), ids[i]);
                }
                return Convert.ToBase64String(bytes);
            }
            var (main, extra, side) = Split(deck);
            return Encoding.UTF8.GetBytes($"ydke://{Part(main)}!{Part(extra)}!{Part(side)}!");
        }

        public List<Deck> GetDeckByArchetype(string archetype, string gameplay) =>
            DeckViews(NewestFirst(DecksOf(archetype, gameplay)));

        public List<Deck> GetDeckByCardName(string cardName, string gameplay)
        {
            var card = FindCard(cardName);
            return card == null
                ? []
                : DeckViews(NewestFirst(DecksIn(gameplay).Where(d => d.CardIDList.Contains(card.CardId) || d.SideDeckCardIDList.Contains(card.CardId))));
        }

        public List<Deck> GetDeckByCharacter(string character, string gameplay) =>
            DeckViews(NewestFirst(DecksIn(gameplay).Where(d => Same(SkillById(d.CharacterSkillId)?.Character, character))));

        // The decks of the guide's archetype in the format.
        public List<Deck> GetDeckByGuide(int guideId, string gameplay)
        {
            var guide = guides.Find(g => g.Id == guideId);
            var archetype = guide == null ? null : ArchetypeById(guide.ArchetypeId);
            return archetype == null ? [] : DeckViews(NewestFirst(DecksOf(archetype.Name, gameplay)));
        }

        public Deck GetDeckById(int deckId) => DeckById(deckId) is Deck deck ? DeckView(deck) : null;

        public List<Deck> GetDeckBySkill(string skill, string gameplay) =>
            DeckViews(NewestFirst(DecksIn(gameplay).Where(d => Same(SkillById(d.CharacterSkillId)?.Name, skill))));

        public List<Deck> GetDeckUserProfile(Guid userId) =>
            DeckViews(NewestFirst(decks.Where(d => SameId(d.CustomUserId, userId.ToString()))));

        // The archetype's newest deck in the format.
        public Deck GetExampleBreakDownDeck(string archetype, string gameplay) =>
            NewestFirst(DecksOf(archetype, gameplay)).FirstOrDefault() is Deck deck ? DeckView(deck) : null;

        public List<Deck> GetStatisticDeckByTournament(int tournamentId) =>
            DeckViews(decks.Where(d => d.TournamentId == tournamentId).OrderBy(d => d.Id));

        public List<DeckTournamentsStatistics> GetTopDeckStatisticResultByTournamentId(int tournamentId) =>
            tournaments.Find(t => t.Id == tournamentId)?.Results
                .Select(r => new DeckTournamentsStatistics
                {
                    Title = r.Title,
                    Decks = DeckViews(r.DeckIds.Select(DeckById).Where(d => d != null))
                })
                .ToList() ?? [];

        #endregion

        #region Gameplay

        public List<GameplayTypeV2> GetShowGamePlay() => formats.Where(f => f.Show).ToList<GameplayTypeV2>();

        public GameplayTypeV2 GetSingleGameplay(string slug) => FindFormat(slug);

        #endregion

        #region General

        public void SendCardReport(int cardId, bool isRushCard)
        {
            lock (gate)
            {
                reports = reports.Append(new CardReport(cardId, isRushCard, DateTime.UtcNow)).ToList();
            }
        }

        #endregion

        #region Guide

        public List<GuideTopic> GetAttachedGuideTopicByGameplay(string gameplay)
        {
            var format = FindFormat(gameplay);
            return guides.Where(g => g.Pinned && In(g.Gameplay, format)).OrderByDescending(g => g.Updated).Select(GuideView).ToList();
        }

        public List<GuideTopic> GetGuideByArchetypeGameplay(string archetype, string gameplay)
        {
            var format = FindFormat(gameplay);
            return guides.Where(g => In(g.Gameplay, format) && Same(ArchetypeById(g.ArchetypeId)?.Name, archetype))
                .OrderByDescending(g => g.Updated).Select(GuideView).ToList();
        }

        // The guides of the deck's archetype in the deck's format.
        public List<GuideTopic> GetGuideByDeckId(int deckId)
        {
            var deck = DeckById(deckId);
            if (deck == null)
            {
                return [];
            }
            var format = FormatById(deck.GameplayTypeId);
            return guides.Where(g => In(g.Gameplay, format) && g.ArchetypeId == deck.DeckArchetypeId)
                .OrderByDescending(g => g.Updated).Select(GuideView).ToList();
        }

        public List<GuideTopic> SearchGuides(string part) =>
            string.IsNullOrWhiteSpace(part)
                ? []
                : guides.Where(g => Has(g.Name, part) || Has(ArchetypeById(g.ArchetypeId)?.Name, part))
                    .OrderByDescending(g => g.Updated).Select(GuideView).ToList();

        #endregion

        #region LeaderBoard

        // The players ranked by points; in a format, only those with decks in it, with their archetypes there.
        private List<LeaderBoard> Ranking(Format format) =>
            leaderBoard
                .Where(r => format == null || decks.Any(d => SameId(d.CustomUserId, r.UserId) && d.GameplayTypeId == format.Id))
                .OrderByDescending(r => r.Point).ThenByDescending(r => r.Win)
                .Select((r, i) => new LeaderBoard
                {
                    Id = r.Id,
                    Rank = i + 1,
                    Name = UserById(r.UserId)?.ShowName,
                    Point = r.Point,
                    UserId = Guid.Parse(r.UserId),
                    Archetypes = decks
                        .Where(d => SameId(d.CustomUserId, r.UserId) && (format == null || d.GameplayTypeId == format.Id))
                        .Select(d => (Format: FormatById(d.GameplayTypeId), Archetype: ArchetypeById(d.DeckArchetypeId)))
                        .Where(x => x.Format != null && x.Archetype != null)
                        .DistinctBy(x => (x.Format.Id, x.Archetype.Id))
                        .Select(x => new ArchetypeLogo { Gameplay = x.Format.Slug, Name = x.Archetype.Name, Image = x.Archetype.Image })
                        .ToList(),
                    Win = r.Win,
                    Lose = r.Lose,
                    Matches = r.Win + r.Lose
                })
                .ToList();

        // 0 asks for the short board of the home page.
        public List<LeaderBoard> GetLeaderBoards(int amount) => Ranking(null).Take(amount > 0 ? amount : 10).ToList();

        public List<LeaderBoard> GetLeaderBoards(string gameplay) =>
            FindFormat(gameplay) is Format format ? Ranking(format) : [];

        #endregion

        #region Menu

        private static MenuSelectionV2 MenuView(MenuRow menu) => new MenuSelectionV2
        {
            Name = menu.Name,
            VietSub = menu.VietSub,
            URL = menu.URL,
            Image = menu.Image,
            Updated = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.SpecifyKind(menu.Updated, DateTimeKind.Utc))
        };

        public List<MenuSelectionV2> GetHotMenu(string gameplay)
        {
            var format = FindFormat(gameplay);
            return menus.Where(m => m.Hot && In(m.Gameplay, format)).OrderByDescending(m => m.Updated).Select(MenuView).ToList();
        }

        public List<MenuSelectionV2> GetMenuByGameplaySlug(string gameplay)
        {
            var format = FindFormat(gameplay);
            return menus.Where(m => In(m.Gameplay, format)).Select(MenuView).ToList();
        }

        #endregion

        #region Rulling

        public List<QARulling> GetRullings(string cardName)
        {
            var card = FindCard(cardName);
            return card == null ? [] : rulings.Where(r => r.CardIds.Contains(card.CardId)).Select(RulingView).ToList();
        }

        public QARulling GetSingleRullings(int rullingId) =>
            rulings.Find(r => r.Id == rullingId) is RulingRow ruling ? RulingView(ruling) : null;

        #endregion

        #region Shop

        public List<Cart> GetCurrentUserCart(string userId) => carts.Where(c => SameId(c.CustomUserId, userId)).ToList();

        // A user holds one line per item: a line sent again replaces the old one.
        public void AddListCart(List<Cart> list)
        {
            lock (gate)
            {
                foreach (var cart in list)
                {
                    carts = carts.Where(c => !(SameId(c.CustomUserId, cart.CustomUserId) && c.ItemId == cart.ItemId)).Append(cart).ToList();
                }
            }
        }

        public void RemoveCart(Cart cart)
        {
            lock (gate)
            {
                carts = carts.Where(c => !(SameId(c.CustomUserId, cart.CustomUserId) && c.ItemId == cart.ItemId)).ToList();
            }
        }

        #endregion

        #region Statistics

        // How many of the decks play the card (percentage) and how many copies they play on average.
        private StatisticsCard Usage(List<Deck> list, int cardId, DeckArchetype archetype)
        {
            var copies = list.Select(d => d.CardIDList.Count(id => id == cardId)).Where(n => n > 0).ToList();
            return new StatisticsCard
            {
                Card = CardById(cardId),
                DeckArchetype = archetype,
                NumberOfCard = (int)Math.Round(copies.Average(), MidpointRounding.AwayFromZero),
                Percentage = Math.Round(100.0 * copies.Count / list.Count, 2)
            };
        }

        public List<StatisticsCard> GetStatisticsCardByArchetypeGameplay(string archetype, string gameplay)
        {
            var list = DecksOf(archetype, gameplay).ToList();
            var deckArchetype = archetypes.Find(a => Same(a.Name, archetype));
            return list.SelectMany(d => d.CardIDList).Distinct()
                .Where(id => CardById(id) != null)
                .Select(id => Usage(list, id, deckArchetype))
                .OrderByDescending(s => s.Percentage).ThenByDescending(s => s.NumberOfCard)
                .ToList();
        }

        // For one card: in each archetype of the format that plays it, how many of its decks do.
        public List<StatisticsCard> GetStatisticsCardDetail(string cardName, string gameplay)
        {
            var card = FindCard(cardName);
            if (card == null)
            {
                return [];
            }
            return DecksIn(gameplay).GroupBy(d => d.DeckArchetypeId)
                .Where(g => g.Any(d => d.CardIDList.Contains(card.CardId)))
                .Select(g => Usage(g.ToList(), card.CardId, ArchetypeById(g.Key)))
                .OrderByDescending(s => s.Percentage)
                .ToList();
        }

        public List<StatisticsSkill> GetStatisticsSkillByArchetypeGameplay(string archetype, string gameplay)
        {
            var list = DecksOf(archetype, gameplay).ToList();
            return list.GroupBy(d => d.CharacterSkillId)
                .Select(g => (Skill: SkillById(g.Key), Count: g.Count()))
                .Where(x => x.Skill != null && !IsNoSkill(x.Skill))
                .Select(x => new StatisticsSkill { CharacterSkill = SkillView(x.Skill), Percentage = Math.Round(100.0 * x.Count / list.Count, 2) })
                .OrderByDescending(s => s.Percentage)
                .ToList();
        }

        #endregion

        #region Tier

        public List<YGOVN2.Shared.TierlistHistory> GetTierChangeLog(string gameplay)
        {
            var format = FindFormat(gameplay);
            return tierChanges.Where(t => In(t.Gameplay, format))
                .OrderByDescending(t => t.Date).ThenBy(t => t.After)
                .Select(t => new YGOVN2.Shared.TierlistHistory { Date = t.Date, Before = t.Before, After = t.After, DeckArchetype = ArchetypeById(t.ArchetypeId) })
                .ToList();
        }

        #endregion

        #region TopDeck

        public List<Deck> GetTopDeckNew(string gameplay) => DeckViews(NewestFirst(DecksIn(gameplay)).Take(30));

        #endregion

        #region User

        public CustomUser GetSingleUserByEmail(string email) => users.Find(u => SameId(u.Email, email));

        public CustomUserProfile GetUserProfile(Guid userId)
        {
            var user = UserById(userId.ToString());
            if (user == null)
            {
                return null;
            }
            var board = Ranking(null).Find(b => b.UserId == userId)
                ?? new LeaderBoard { Name = user.ShowName, UserId = userId, Archetypes = [] };
            return new CustomUserProfile
            {
                Name = user.ShowName,
                Image = user.Image,
                Rank = board.Rank == 0 ? "--" : board.Rank.ToString(),
                Point = board.Point,
                TournamentsRecord = NewestFirst(decks.Where(d => SameId(d.CustomUserId, user.Id) && d.TournamentId != 0))
                    .Select(d => new TournamentRecord { Gameplay = FormatById(d.GameplayTypeId)?.Slug, Title = d.Title, TournamentId = d.TournamentId })
                    .ToList(),
                LeaderBoard = board
            };
        }

        // The real server drops its cached copy of the user here; this store keeps no cache.
        public void RemoveSingleUserByEmail(string email)
        {
        }

        public void UpdateUserDeck(string userId, int deckCount)
        {
            lock (gate)
            {
                if (UserById(userId) is UserRow user)
                {
                    user.DeckCount = deckCount;
                }
            }
        }

        #endregion

        #region VideoGameplay

        private IEnumerable<VideoRow> VideosOf(string archetype, string gameplay)
        {
            var format = FindFormat(gameplay);
            return videos.Where(v => In(v.Gameplay, format) && Same(ArchetypeById(v.ArchetypeId)?.Name, archetype))
                .OrderByDescending(v => v.Created);
        }

        public List<VideoGameplay> GetAllVideoGameplayByArchetypeGameplay(string archetype, string gameplay) =>
            VideosOf(archetype, gameplay).Select(VideoView).ToList();

        // The few newest; the page links to all of them.
        public List<VideoGameplay> GetVideoGameplayByArchetypeGameplay(string archetype, string gameplay) =>
            VideosOf(archetype, gameplay).Take(3).Select(VideoView).ToList();

        public List<VideoGameplay> GetVideoGameplayByDeckId(int deckId) =>
            videos.Where(v => v.DeckId == deckId).OrderByDescending(v => v.Created).Select(VideoView).ToList();

        #endregion
    }
}
