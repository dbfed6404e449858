// Stand-in for the site's API server (the real server and its database can't be had).
// It answers every route the library's services call, api/{Controller}/{Action}/{arguments...},
// from an in-memory store loaded at start from data.json beside it. Reads are GET and answer JSON;
// writes are POST with the complex argument as the JSON body and change the store for the life of the process.
// The six quick-search routes answer HTML fragments.
// Start: dotnet run --project stubs/Backend --urls http://127.0.0.1:5100
using Backend;
using YGOVN2.Shared;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCors(options => options.AddDefaultPolicy(policy => policy.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod()));
// data.json is copied beside the program; a host started from the project folder finds it there too.
string seedPath = Path.Combine(AppContext.BaseDirectory, "data.json");
if (!File.Exists(seedPath))
{
    seedPath = Path.Combine(builder.Environment.ContentRootPath, "data.json");
}
builder.Services.AddSingleton(_ => Store.Load(seedPath));

var app = builder.Build();
app.UseCors();
var store = app.Services.GetRequiredService<Store>();

var appService = app.MapGroup("api/App");
appService.MapGet("IsTheSameVersion/{clientVersion}", (string clientVersion) => store.IsTheSameVersion(clientVersion));

var archetype = app.MapGroup("api/Archetype");
archetype.MapGet("GetArchetypeByGameplayIdAndName/{gameplayId:int}/{name}", (int gameplayId, string name) => store.GetArchetypeByGameplayIdAndName(gameplayId, name));

var banlistHistory = app.MapGroup("api/BanlistHistory");
banlistHistory.MapGet("GetBanlistLogs/{gameplay}", (string gameplay) => store.GetBanlistLogs(gameplay));
banlistHistory.MapGet("GetShortBanlistById/{id:int}", (int id) => store.GetShortBanlistById(id));

var blog = app.MapGroup("api/Blog");
blog.MapGet("GetBlogsForGameplay", () => store.GetBlogsForGameplay());
blog.MapGet("GetRightNavData", () => store.GetRightNavData());

var box = app.MapGroup("api/Box");
box.MapGet("GetPackBoxModelByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetPackBoxModelByArchetypeGameplay(archetype, gameplay));
box.MapGet("GetPackBoxModelByDeckId/{deckId:int}", (int deckId) => store.GetPackBoxModelByDeckId(deckId));
box.MapGet("GetSearchBoxComponent/{slug?}", (string slug) => SearchFragments.Boxes(app.Services, store.SearchBoxes(slug)));

var card = app.MapGroup("api/Card");
card.MapGet("GetCardDetailsPage/{name}", (string name) => store.GetCardDetailsPage(name));
card.MapGet("GetListCardByDeckId/{deckId:int}", (int deckId) => store.GetListCardByDeckId(deckId));
card.MapGet("GetNumberOfCard/{count:int}", (int count) => store.GetNumberOfCard(count));
card.MapGet("GetNumberOfRushCard/{count:int}", (int count) => store.GetNumberOfRushCard(count));
card.MapGet("GetSearchCard/{name}", (string name) => store.GetSearchCard(name));
card.MapGet("GetSearchRushCard/{name}", (string name) => store.GetSearchRushCard(name));
card.MapGet("GetSingleCardByCardId/{cardId:int}", (int cardId) => store.GetSingleCardByCardId(cardId));
card.MapGet("GetSingleRushCardByCardId/{cardId:int}", (int cardId) => store.GetSingleRushCardByCardId(cardId));
card.MapGet("GetSearchCardComponent/{slug?}", (string slug) => SearchFragments.Cards(app.Services, store.GetSearchCard(slug)));
card.MapGet("GetSearchRushCardComponent/{slug?}", (string slug) => SearchFragments.RushCards(store.GetSearchRushCard(slug)));

var cardSuggestion = app.MapGroup("api/CardSuggestion");
cardSuggestion.MapGet("SearchCardSuggestion/{filter}", (string filter) => store.SearchCardSuggestion(filter));
cardSuggestion.MapGet("SearchRushCardSuggestion/{filter}", (string filter) => store.SearchRushCardSuggestion(filter));

var character = app.MapGroup("api/Character");
character.MapGet("GetDistinctCharacterSkillByGameplayId/{gameplayId:int}", (int gameplayId) => store.GetDistinctCharacterSkillByGameplayId(gameplayId));
character.MapGet("GetNoSkillCharacterSkillByGameplayId/{gameplayId:int}", (int gameplayId) => store.GetNoSkillCharacterSkillByGameplayId(gameplayId));
character.MapGet("GetSearchSkillComponent/{slug?}", (string slug) => SearchFragments.Skills(store.SearchSkills(slug)));
character.MapGet("GetSearchCharacterComponent/{slug?}", (string slug) => SearchFragments.Characters(store.SearchCharacters(slug)));

var combo = app.MapGroup("api/Combo");
combo.MapGet("GetBreakDownComboByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetBreakDownComboByArchetypeGameplay(archetype, gameplay));
combo.MapGet("GetComboByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetComboByArchetypeGameplay(archetype, gameplay));
combo.MapGet("GetComboByDeckId/{deckId:int}", (int deckId) => store.GetComboByDeckId(deckId));
combo.MapGet("GetComboById/{comboId:int}", (int comboId) => store.GetComboById(comboId));
combo.MapPost("SaveCombo", (Combo body) => store.SaveCombo(body));

var deck = app.MapGroup("api/Deck");
deck.MapPost("AddDeck", (Deck body) => store.AddDeck(body));
deck.MapPost("AddDeckBuilder", (Deck body) => store.AddDeckBuilder(body));
deck.MapPost("DeleteDeck", (Deck body) => store.DeleteDeck(body));
deck.MapGet("DownloadEDODeck/{deckId:int}", (int deckId) => store.DownloadEDODeck(deckId));
deck.MapGet("DownloadYDKDeck/{deckId:int}", (int deckId) => store.DownloadYDKDeck(deckId));
deck.MapPost("EditDeck", (Deck body) => store.EditDeck(body));
deck.MapGet("GetDeckByArchetype/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetDeckByArchetype(archetype, gameplay));
deck.MapGet("GetDeckByCardName/{cardName}/{gameplay}", (string cardName, string gameplay) => store.GetDeckByCardName(cardName, gameplay));
deck.MapGet("GetDeckByCharacter/{character}/{gameplay}", (string character, string gameplay) => store.GetDeckByCharacter(character, gameplay));
deck.MapGet("GetDeckByGuide/{guideId:int}/{gameplay}", (int guideId, string gameplay) => store.GetDeckByGuide(guideId, gameplay));
deck.MapGet("GetDeckById/{deckId:int}", (int deckId) => store.GetDeckById(deckId));
deck.MapGet("GetDeckBySkill/{skill}/{gameplay}", (string skill, string gameplay) => store.GetDeckBySkill(skill, gameplay));
deck.MapGet("GetDeckUserProfile/{userId:guid}", (Guid userId) => store.GetDeckUserProfile(userId));
deck.MapGet("GetExampleBreakDownDeck/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetExampleBreakDownDeck(archetype, gameplay));
deck.MapGet("GetStatisticDeckByTournament/{tournamentId:int}", (int tournamentId) => store.GetStatisticDeckByTournament(tournamentId));
deck.MapGet("GetTopDeckStatisticResultByTournamentId/{tournamentId:int}", (int tournamentId) => store.GetTopDeckStatisticResultByTournamentId(tournamentId));

var gameplayService = app.MapGroup("api/Gameplay");
gameplayService.MapGet("GetShowGamePlay", () => store.GetShowGamePlay());
gameplayService.MapGet("GetSingleGameplay/{slug}", (string slug) => store.GetSingleGameplay(slug));

var general = app.MapGroup("api/General");
general.MapPost("SendCardReport/{cardId:int}", (int cardId) => store.SendCardReport(cardId, isRushCard: false));
general.MapPost("SendRushCardReport/{cardId:int}", (int cardId) => store.SendCardReport(cardId, isRushCard: true));

// The page's language decides the guide fragment's texts; the search request comes from that page.
var guide = app.MapGroup("api/Guide");
guide.MapGet("GetAttachedGuideTopicByGameplay/{gameplay}", (string gameplay) => store.GetAttachedGuideTopicByGameplay(gameplay));
guide.MapGet("GetGuideByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetGuideByArchetypeGameplay(archetype, gameplay));
guide.MapGet("GetGuideByDeckId/{deckId:int}", (int deckId) => store.GetGuideByDeckId(deckId));
guide.MapGet("GetSearchGuideComponent/{slug?}", (string slug, HttpRequest request) =>
{
    string page = request.Headers.Referer.ToString();
    return SearchFragments.Guides(app.Services, store.SearchGuides(slug), page.Length > 0 && page.IsMetaDuelist());
});

var leaderBoard = app.MapGroup("api/LeaderBoard");
leaderBoard.MapGet("GetLeaderBoards/{amount:int}", (int amount) => store.GetLeaderBoards(amount));
leaderBoard.MapGet("GetLeaderBoards/{gameplay}", (string gameplay) => store.GetLeaderBoards(gameplay));

var menu = app.MapGroup("api/Menu");
menu.MapGet("GetHotMenu/{gameplay}", (string gameplay) => store.GetHotMenu(gameplay));
menu.MapGet("GetMenuByGameplaySlug/{gameplay}", (string gameplay) => store.GetMenuByGameplaySlug(gameplay));

var rulling = app.MapGroup("api/Rulling");
rulling.MapGet("GetRullings/{cardName}", (string cardName) => store.GetRullings(cardName));
rulling.MapGet("GetSingleRullings/{rullingId:int}", (int rullingId) => store.GetSingleRullings(rullingId));

var shop = app.MapGroup("api/Shop");
shop.MapPost("AddListCart", (List<Cart> body) => store.AddListCart(body));
shop.MapPost("RemoveCart", (Cart body) => store.RemoveCart(body));
shop.MapGet("GetCurrentUserCart/{userId}", (string userId) => store.GetCurrentUserCart(userId));

var statistics = app.MapGroup("api/Statistics");
statistics.MapGet("GetStatisticsCardByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetStatisticsCardByArchetypeGameplay(archetype, gameplay));
statistics.MapGet("GetStatisticsCardDetail/{cardName}/{gameplay}", (string cardName, string gameplay) => store.GetStatisticsCardDetail(cardName, gameplay));
statistics.MapGet("GetStatisticsSkillByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetStatisticsSkillByArchetypeGameplay(archetype, gameplay));

var tier = app.MapGroup("api/Tier");
tier.MapGet("GetTierChangeLog/{gameplay}", (string gameplay) => store.GetTierChangeLog(gameplay));

var topDeck = app.MapGroup("api/TopDeck");
topDeck.MapGet("GetTopDeckNew/{gameplay}", (string gameplay) => store.GetTopDeckNew(gameplay));

var user = app.MapGroup("api/User");
user.MapGet("GetSingleUserByEmail/{email}", (string email) => store.GetSingleUserByEmail(email));
user.MapGet("GetUserProfile/{userId:guid}", (Guid userId) => store.GetUserProfile(userId));
// Neither a read nor a write with a body: taken on either method.
user.MapMethods("RemoveSingleUserByEmail/{email}", ["GET", "POST"], (string email) => store.RemoveSingleUserByEmail(email));
user.MapPost("UpdateUserDeck/{userId}/{deckCount:int}", (string userId, int deckCount) => store.UpdateUserDeck(userId, deckCount));

var videoGameplay = app.MapGroup("api/VideoGameplay");
videoGameplay.MapGet("GetAllVideoGameplayByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetAllVideoGameplayByArchetypeGameplay(archetype, gameplay));
videoGameplay.MapGet("GetVideoGameplayByArchetypeGameplay/{archetype}/{gameplay}", (string archetype, string gameplay) => store.GetVideoGameplayByArchetypeGameplay(archetype, gameplay));
videoGameplay.MapGet("GetVideoGameplayByDeckId/{deckId:int}", (int deckId) => store.GetVideoGameplayByDeckId(deckId));

app.Run();

public partial class Program { }
