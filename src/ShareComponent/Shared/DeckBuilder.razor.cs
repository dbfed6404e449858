using System.Linq.Expressions;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Authorization;
using Radzen;
using Radzen.Blazor;
using ShopService.Services;
using InterfaceService.Services;
using InterfaceService.State;
using ShareLoading;
using Majorsoft.Blazor.Components.Modal;
using Majorsoft.Blazor.Components.Loading;
using EnumExtensions = YGOVN2.Shared.EnumExtensions;

namespace ShareComponent.Shared
{
    public class DeckBuilder : ComponentBase
    {
        public bool isSearching = false;
        public bool isLoading = false;
        public string Url;
        public AuthenticationState authentication;
        public CustomUser User = new CustomUser();
        private double _overlayOpacity = 0.3;
        private double _modalWitdth = 800;
        private bool _modalCloseOnClick = true, _modalCloseOnEsc = true;
        private bool _modalFocus = true;
        private bool _modalAnimate = false;
        private bool _modalCentered = true;
        private bool _modalShowClose = true;

        public Card currentCard = new Card();
        public Deck currentDeck = new Deck();
        [Parameter] public bool IsShop { get; set; }
        public List<Card> AllCardList = new List<Card>();
        private string AllCardListGameplay;
        public List<Card> CurrentCardList = new List<Card>();
        public List<Card> SideDeckCardList = new List<Card>();
        public List<GameplayType> GameplayList = new List<GameplayType>();
        public YGOVN2.Shared.gRPCService.GameplayTypeV2 CurrentGameplay = new YGOVN2.Shared.gRPCService.GameplayTypeV2();
        public DeckArchetype DeckArchetype = new DeckArchetype();
        public CharacterSkill CharacterSkill = new CharacterSkill();
        public List<CardSuggestion> cardSuggestions = new List<CardSuggestion>();
        public int PrintSettingId = EnumExtensions.GetIntValue(PrintSettings.Standard);
        public List<SelectDropDown> Types = new List<SelectDropDown>();
        public bool IsMetaDuelist;
        private ModalDialog _dialog;
        public Search searchModel = new Search();
        public bool SideDeck = false;
        public List<Deck> LocalDecks = new List<Deck>();
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IShoppingCart _shoppingCart { get; set; }
        [Inject] private IShopService _shopService { get; set; }
        [Inject] private IAuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject] private ICharacterService _characterService { get; set; }
        [Inject] private IArchetypeService _archetypeService { get; set; }
        [Inject] private IGameplayService _gameplayService { get; set; }
        [Inject] private IDeckService _deckService { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private ICardSuggestionService _cardSuggestionService { get; set; }
        [Inject] private IUserService _userService { get; set; }
        [Inject] private IImageService _imageService { get; set; }
        [Inject] private ICardService _cardService { get; set; }

        public async Task OpenModal(Card card)
        {
            var result = await JSRuntime.InvokeAsync<double>("GetScreenWidth");
            if (result < 768)
            {
                currentCard = card;
                await _dialog.Open();
            }
        }
        public async Task CloseModal()
        {
            await _dialog.Close();
        }
        [Parameter] public int DeckId { get; set; }
        [Parameter] public string? Gameplay { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            await GetData();
        }

        public async Task GetData()
        {
            IsMetaDuelist = YGOVN2.Shared.StringExtension.IsMetaDuelist(NavigationManager.Uri);
            isSearching = true;
            if (IsShop)
            {
                Types = new List<SelectDropDown>();
                SelectDropDown Standard = new SelectDropDown { Name = $"In: {EnumExtensions.GetDisplayName(PrintSettings.Standard)}", Id = EnumExtensions.GetIntValue(PrintSettings.Standard) };
                SelectDropDown Metal = new SelectDropDown { Name = $"In: {EnumExtensions.GetDisplayName(PrintSettings.Metal)}", Id = EnumExtensions.GetIntValue(PrintSettings.Metal) };
                Types.Add(Standard);
                Types.Add(Metal);
                var authstate = await AuthenticationStateProvider.GetAuthenticationStateAsync();
                (bool isAuthen, string email) = (authstate.Item1, authstate.Item2);
                IsAuthenticated = isAuthen;
                if (IsAuthenticated)
                {
                    User = await _userService.GetSingleUserByEmail(email);
                    currentDeck.CustomUserId = User.Id;
                }

                CurrentGameplay = await _gameplayService.GetSingleGameplay("shop");
                CurrentCardList = new List<Card>();
                SideDeckCardList = new List<Card>();
                if (DeckId != 0)
                {
                    isLoading = true;
                    StateHasChanged();
                    currentDeck = await _deckService.GetDeckById(DeckId);
                    var cards = await _cardService.GetListCardByDeckId(currentDeck.Id);
                    CurrentCardList = cards.Where(c => currentDeck.CardIDList.Exists(d => d == c.CardId)).ToList();
                    foreach (var item in CurrentCardList.ToList())
                    {
                        var copyCount = currentDeck.CardIDList?.Count(c => c == item.CardId);
                        if (copyCount > 1)
                        {
                            for (int i = 0; i < copyCount - 1; i++)
                            {
                                CurrentCardList.Add(item);
                            }
                        }
                    }
                    if (currentDeck.SideDeckCardIDList is not null)
                    {
                        SideDeckCardList = cards.Where(c => currentDeck.SideDeckCardIDList.Exists(d => d == c.CardId)).ToList();
                        foreach (var item in SideDeckCardList.ToList())
                        {
                            var copyCount = currentDeck.SideDeckCardIDList?.Count(c => c == item.CardId);
                            if (copyCount > 1)
                            {
                                for (int i = 0; i < copyCount - 1; i++)
                                {
                                    SideDeckCardList.Add(item);
                                }
                            }
                        }
                    }
                    DeckArchetype = await _archetypeService.GetArchetypeByGameplayIdAndName(currentDeck.GameplayTypeId, NameUltilities.FixName(currentDeck.DeckArchetype.Name));
                    var CharacterSkillList = await _characterService.GetDistinctCharacterSkillByGameplayId(currentDeck.GameplayTypeId);
                    CharacterSkill = CharacterSkillList.Find(c => c.Id == currentDeck.CharacterSkillId);
                    CurrentCardList = CurrentCardList.SortCards();
                    SideDeckCardList = SideDeckCardList.SortCards();
                    var listCart = await _shopService.GetCurrentCart();
                    var currentCart = listCart.Find(c => c.ItemId == DeckId);
                    if (currentCart is not null)
                    {
                        PrintSettingId = currentCart.PrintSetting;
                    }
                    if (IsShop)
                    {
                        CalculatePrice();
                    }
                    isLoading = false;
                    StateHasChanged();
                }
                else
                {
                    DeckArchetype = await _archetypeService.GetArchetypeByGameplayIdAndName(CurrentGameplay.Id, "Không có");
                    var CharacterSkillList = await _characterService.GetDistinctCharacterSkillByGameplayId(CurrentGameplay.Id);
                    var characterSkillNone = CharacterSkillList.Find(c => c.Name.IsNone() == true);
                    if (characterSkillNone is not null)
                    {
                        CharacterSkill = characterSkillNone;
                    }
                    else if (characterSkillNone == null && CharacterSkillList.Any())
                    {
                        CharacterSkill = CharacterSkillList.First();
                    }
                    currentDeck.DeckArchetypeId = DeckArchetype.Id;
                    currentDeck.CharacterSkillId = CharacterSkill.Id;
                    currentDeck.GameplayTypeId = CurrentGameplay.Id;
                }
            }
            else
            {
                CurrentGameplay = await _gameplayService.GetSingleGameplay(Gameplay);
                DeckArchetype = await _archetypeService.GetArchetypeByGameplayIdAndName(CurrentGameplay.Id, "Không có");
                CharacterSkill = await _characterService.GetNoSkillCharacterSkillByGameplayId(CurrentGameplay.Id);
#if DEBUG
                User = await _userService.GetSingleUserByEmail("deck.tester@mail.example");
#else
                var authstate = await AuthenticationStateProvider.GetAuthenticationStateAsync();
                (bool isAuthen, string email) = (authstate.Item1, authstate.Item2);
                User = await _userService.GetSingleUserByEmail(email);
#endif
                LocalDecks = await _deckService.GetLocalDeck(CurrentGameplay.Slug);
                if (LocalDecks is not null && LocalDecks.Any())
                {
                    currentDeck = LocalDecks.FirstOrDefault();
                    CurrentCardList = new List<Card>();
                    SideDeckCardList = new List<Card>();
                    if (currentDeck is not null)
                    {
                        currentDeck = await _deckService.GetDeckById(currentDeck.Id);
                        currentDeck.Name = LocalDecks.Find(c => c.Id == currentDeck.Id).Name;
                        var cards = await _cardService.GetListCardByDeckId(currentDeck.Id);
                        CurrentCardList = cards.Where(c => currentDeck.CardIDList.Exists(d => d == c.CardId)).ToList();
                        foreach (var item in CurrentCardList.ToList())
                        {
                            var copyCount = currentDeck.CardIDList?.Count(c => c == item.CardId);
                            if (copyCount > 1)
                            {
                                for (int i = 0; i < copyCount - 1; i++)
                                {
                                    CurrentCardList.Add(item);
                                }
                            }
                        }
                        if (currentDeck.SideDeckCardIDList is not null)
                        {
                            SideDeckCardList = cards.Where(c => currentDeck.SideDeckCardIDList.Exists(d => d == c.CardId)).ToList();
                            foreach (var item in SideDeckCardList.ToList())
                            {
                                var copyCount = currentDeck.SideDeckCardIDList?.Count(c => c == item.CardId);
                                if (copyCount > 1)
                                {
                                    for (int i = 0; i < copyCount - 1; i++)
                                    {
                                        SideDeckCardList.Add(item);
                                    }
                                }
                            }
                        }
                        CurrentCardList = CurrentCardList.SortCards();
                        SideDeckCardList = SideDeckCardList.SortCards();
                    }
                }

            }
            if (AllCardList.Count == 0 || AllCardListGameplay != CurrentGameplay.Slug)
            {
                AllCardListGameplay = CurrentGameplay.Slug;
                if (CardExtension.isRushDuel(CurrentGameplay.Slug))
                {
                    AllCardList = await _cardService.GetNumberOfRushCard(50);
                }
                else
                {
                    AllCardList = await _cardService.GetNumberOfCard(50);
                }
            }
            if (currentDeck.Id != 0)
            {
                Url = $@"{YGOVN2.Shared.StringExtension.GetBaseUrl(NavigationManager.Uri)}deck/details/{currentDeck.Id}";
            }
            isSearching = false;
            StateHasChanged();
        }
        public async Task RemoveDeck()
        {
            LocalDecks = LocalDecks.Where(c => c.Id != currentDeck.Id).ToList();
            currentDeck = LocalDecks.FirstOrDefault();
            CurrentCardList = new List<Card>();
            SideDeckCardList = new List<Card>();
            if (currentDeck is not null)
            {
                currentDeck = await _deckService.GetDeckById(currentDeck.Id);
                currentDeck.Name = LocalDecks.Find(c => c.Id == currentDeck.Id).Name;
                Url = $@"{YGOVN2.Shared.StringExtension.GetBaseUrl(NavigationManager.Uri)}deck/details/{currentDeck.Id}";
                var cards = await _cardService.GetListCardByDeckId(currentDeck.Id);
                CurrentCardList = cards.Where(c => currentDeck.CardIDList.Exists(d => d == c.CardId)).ToList();
                foreach (var item in CurrentCardList.ToList())
                {
                    var copyCount = currentDeck.CardIDList?.Count(c => c == item.CardId);
                    if (copyCount > 1)
                    {
                        for (int i = 0; i < copyCount - 1; i++)
                        {
                            CurrentCardList.Add(item);
                        }
                    }
                }
                if (currentDeck.SideDeckCardIDList is not null)
                {
                    SideDeckCardList = cards.Where(c => currentDeck.SideDeckCardIDList.Exists(d => d == c.CardId)).ToList();
                    foreach (var item in SideDeckCardList.ToList())
                    {
                        var copyCount = currentDeck.SideDeckCardIDList?.Count(c => c == item.CardId);
                        if (copyCount > 1)
                        {
                            for (int i = 0; i < copyCount - 1; i++)
                            {
                                SideDeckCardList.Add(item);
                            }
                        }
                    }
                }
            }
            else
            {
                currentDeck = new Deck();
            }
            CurrentCardList = CurrentCardList.SortCards();
            SideDeckCardList = SideDeckCardList.SortCards();
            await _deckService.SetLocalDeck(CurrentGameplay.Slug, LocalDecks);
            StateHasChanged();
        }
        public async Task OnChangeSelectDeck(object value)
        {
            isLoading = true;
            var val = value is IEnumerable<object> values ? string.Join(", ", values) : value;
            int deckId = Convert.ToInt32(val.ToString());
            currentDeck = await _deckService.GetDeckById(deckId);
            currentDeck.Name = LocalDecks.Find(c => c.Id == currentDeck.Id).Name;
            StateHasChanged();
            CurrentCardList = new List<Card>();
            SideDeckCardList = new List<Card>();
            var cards = await _cardService.GetListCardByDeckId(deckId);
            CurrentCardList = cards.Where(c => currentDeck.CardIDList.Exists(d => d == c.CardId)).ToList();
            foreach (var item in CurrentCardList.ToList())
            {
                var copyCount = currentDeck.CardIDList?.Count(c => c == item.CardId);
                if (copyCount > 1)
                {
                    for (int i = 0; i < copyCount - 1; i++)
                    {
                        CurrentCardList.Add(item);
                    }
                }
            }
            if (currentDeck.SideDeckCardIDList is not null)
            {
                SideDeckCardList = cards.Where(c => currentDeck.SideDeckCardIDList.Exists(d => d == c.CardId)).ToList();
                foreach (var item in SideDeckCardList.ToList())
                {
                    var copyCount = currentDeck.SideDeckCardIDList?.Count(c => c == item.CardId);
                    if (copyCount > 1)
                    {
                        for (int i = 0; i < copyCount - 1; i++)
                        {
                            SideDeckCardList.Add(item);
                        }
                    }
                }
            }

            CurrentCardList = CurrentCardList.SortCards();
            SideDeckCardList = SideDeckCardList.SortCards();
            if (currentDeck.Id != 0)
            {
                Url = $@"{YGOVN2.Shared.StringExtension.GetBaseUrl(NavigationManager.Uri)}deck/details/{currentDeck.Id}";
            }
            isLoading = false;
            StateHasChanged();
        }
        public bool IsAuthenticated;
        public string Price;
        public void CalculatePrice()
        {
            double count = CurrentCardList.Count + SideDeckCardList.Count;
            int printPrice = 0;
            if (PrintSettingId == EnumExtensions.GetIntValue(PrintSettings.Standard))
            {
                printPrice = EnumExtensions.GetIntValue(PrintPrices.Standard);
            }
            else if (PrintSettingId == EnumExtensions.GetIntValue(PrintSettings.Metal))
            {
                printPrice = EnumExtensions.GetIntValue(PrintPrices.Metal);
            }
            Price = (count * printPrice).ConvertCurrenct();
            StateHasChanged();
        }

        private void removeCurrentCardFromCurrentDeck(Card card)
        {
            if (CurrentCardList.Contains(card))
            {
                CurrentCardList.Remove(card);
            }
            CurrentCardList = CurrentCardList.SortCards();
            if (IsShop)
            {
                CalculatePrice();
            }
            StateHasChanged();
        }
        private void removeCurrentCardFromSideDeck(Card card)
        {
            if (SideDeckCardList.Contains(card))
            {
                SideDeckCardList.Remove(card);
            }
            SideDeckCardList = SideDeckCardList.SortCards();
            if (IsShop)
            {
                CalculatePrice();
            }
            StateHasChanged();
        }
        private async Task OnChangeSelectCurrentCard(object value)
        {
            var val = value?.ToString();
            if (!string.IsNullOrEmpty(val) && !string.IsNullOrWhiteSpace(val))
            {
                isSearching = true;
                searchModel.SearchString = val;
                if (CardExtension.isRushDuel(CurrentGameplay.Slug))
                {
                    var searchCards = await _cardService.GetSearchRushCard(val.ToLower());
                    if (searchCards.Any())
                    {
                        AllCardList = searchCards.ToList();
                    }
                }
                else
                {
                    var searchCards = await _cardService.GetSearchCard(val.ToLower());
                    if (searchCards.Any())
                    {
                        AllCardList = searchCards.ToList();
                    }
                }
                isSearching = false;
            }
        }
        private void AddCurrentCardFromCurrentDeck(Card card)
        {
            var isNotSkillCard = !card.IsSkillCard();
            var isMainDeckCard = card.Type.IsMainDeckCard();
            if (SideDeck)
            {
                if (SideDeckCardList.Count < CurrentGameplay.SideDeck)
                {
                    if (SideDeckCardList.AllowToAdd(card.CardId))
                    {
                        SideDeckCardList.Add(card);
                    }
                    SideDeckCardList = SideDeckCardList.SortCards();
                }
            }
            else
            {
                if (CurrentCardList.CountMainDeck() < CurrentGameplay.MainDeck && isMainDeckCard && isNotSkillCard)
                {
                    if (CurrentCardList.AllowToAdd(card.CardId))
                    {
                        CurrentCardList.Add(card);
                    }
                }
                else if (CurrentCardList.CountExtraDeck() < CurrentGameplay.ExtraDeck && !isMainDeckCard && isNotSkillCard)
                {
                    if (CurrentCardList.AllowToAdd(card.CardId))
                    {
                        CurrentCardList.Add(card);
                    }
                }
                CurrentCardList = CurrentCardList.SortCards();
            }
            if (IsShop)
            {
                CalculatePrice();
            }
            StateHasChanged();
        }
        private void AddCurrentCardFromCurrentMainDeck(Card card)
        {
            var isNotSkillCard = !card.IsSkillCard();
            var isMainDeckCard = card.Type.IsMainDeckCard();
            if (CurrentCardList.CountMainDeck() < CurrentGameplay.MainDeck && isMainDeckCard && isNotSkillCard)
            {
                if (CurrentCardList.AllowToAdd(card.CardId))
                {
                    CurrentCardList.Add(card);
                }
            }
            else if (CurrentCardList.CountExtraDeck() < CurrentGameplay.ExtraDeck && !isMainDeckCard && isNotSkillCard)
            {
                if (CurrentCardList.AllowToAdd(card.CardId))
                {
                    CurrentCardList.Add(card);
                }
            }
            CurrentCardList = CurrentCardList.SortCards();
            if (IsShop)
            {
                CalculatePrice();
            }
            StateHasChanged();
        }
        private void AddSideCardFromCurrentDeck(Card card)
        {
            if (SideDeckCardList.Count < CurrentGameplay.SideDeck)
            {
                if (SideDeckCardList.AllowToAdd(card.CardId))
                {
                    SideDeckCardList.Add(card);
                }
                SideDeckCardList = SideDeckCardList.SortCards();
            }
            if (IsShop)
            {
                CalculatePrice();
            }
            StateHasChanged();
        }
        private async Task OnLoadData(LoadDataArgs args)
        {
            if (!string.IsNullOrWhiteSpace(args.Filter) && !string.IsNullOrEmpty(args.Filter))
            {
                if (CurrentGameplay.Slug.Contains("rush-duel"))
                {
                    cardSuggestions = await _cardSuggestionService.SearchRushCardSuggestion(args.Filter);
                }
                else
                {
                    cardSuggestions = await _cardSuggestionService.SearchCardSuggestion(args.Filter);
                }
                await InvokeAsync(StateHasChanged);
            }
        }
        public async Task AddDeck()
        {
            try
            {
                if (IsShop)
                {
                    var MainDeck = CurrentCardList.CountMainDeck();
                    if (MainDeck >= CurrentGameplay.MinDeck && MainDeck <= CurrentGameplay.MainDeck)
                    {
                        currentDeck.Id = 0;
                        currentDeck.CardIDList = CurrentCardList.Select(c => c.CardId).ToList();
                        currentDeck.Created = DateTime.UtcNow;
                        currentDeck.Updated = currentDeck.Created;
                        if (IsAuthenticated)
                        {
                            currentDeck.CustomUserId = User.Id;
                        }
                        currentDeck.SideDeckCardIDList = SideDeckCardList.Select(c => c.CardId).ToList();
                        currentDeck.IsNotDeletable = true;
                        currentDeck.IsNotEditable = true;
                        currentDeck.CustomUser = null;
                        currentDeck.CharacterSkill = null;
                        currentDeck.DeckArchetype = null;
                        currentDeck.GameplayType = null;
                        var deckId = await _deckService.AddDeckBuilder(currentDeck);
                        if (IsAuthenticated)
                        {
                            User.DeckCount += 1;
                            await _userService.UpdateUserDeck(User.Id, User.DeckCount);
                            await _userService.RemoveSingleUserByEmail(User.Email);
                        }

                        currentDeck.CharacterSkill = CharacterSkill;
                        currentDeck.DeckArchetype = DeckArchetype;
                        currentDeck.GameplayType = CurrentGameplay.ConvertToV1();
                        if (IsShop)
                        {
                            currentDeck.Id = deckId;
                            if (DeckId != 0)
                            {
                                var deck = await _deckService.GetDeckById(DeckId);
                                await _shopService.RemoveDeckFromCart(deck, IsAuthenticated, User);
                            }
                            await AddToCart(currentDeck);
                        }
                        StateHasChanged();
                        if (IsShop)
                        {
                            NavigationManager.NavigateTo($"/shop/deckbuilder/{deckId}", false);
                        }
                    }
                    else
                    {
                        await JSRuntime.InvokeVoidAsync("UserDeckMissing");
                    }
                }
                else
                {
                    currentDeck.CardIDList = CurrentCardList.Select(c => c.CardId).ToList();
                    currentDeck.Created = DateTime.UtcNow;
                    currentDeck.Updated = currentDeck.Created;
                    currentDeck.SideDeckCardIDList = SideDeckCardList.Select(c => c.CardId).ToList();
                    currentDeck.CustomUser = null;
                    currentDeck.CharacterSkill = null;
                    currentDeck.DeckArchetype = null;
                    currentDeck.GameplayType = null;
                    currentDeck.DeckArchetypeId = DeckArchetype.Id;
                    currentDeck.CharacterSkillId = CharacterSkill.Id;
                    currentDeck.GameplayTypeId = CurrentGameplay.Id;
                    currentDeck.CustomUserId = User.Id;
                    if (currentDeck.Id == 0)
                    {
                        var deckId = await _deckService.AddDeck(currentDeck);
                        currentDeck.Id = deckId;
                    }
                    else
                    {
                        await _deckService.EditDeck(currentDeck);
                        LocalDecks = LocalDecks.Where(c => c.Id != currentDeck.Id).ToList();
                    }
                    if (string.IsNullOrEmpty(currentDeck.Name))
                    {
                        currentDeck.Name = $"Deck chưa có tên #{currentDeck.Id}";
                    }
                    LocalDecks.Add(new Deck { Id = currentDeck.Id, Name = currentDeck.Name });
                    await _deckService.SetLocalDeck(CurrentGameplay.Slug, LocalDecks);
                }
                if (currentDeck.Id != 0)
                {
                    Url = $@"{YGOVN2.Shared.StringExtension.GetBaseUrl(NavigationManager.Uri)}deck/details/{currentDeck.Id}";
                }
                await JSRuntime.InvokeVoidAsync("UserSaveDeck");
            }
            catch (Exception e)
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
        }

        public async Task AddToCart(Deck deck)
        {
            await _shopService.AddDeckToCart(deck, PrintSettingId, IsAuthenticated, User);
            await JSRuntime.InvokeVoidAsync("AddToCartSuccess");
        }

        public async Task CreateNewDeck()
        {
            CurrentCardList = new List<Card>();
            SideDeckCardList = new List<Card>();
            currentDeck = new Deck();
            if (DeckId != 0)
            {
                if (IsShop)
                {
                    NavigationManager.NavigateTo($"/shop/deckbuilder", false);
                }
                else
                {
                    NavigationManager.NavigateTo($"/deckbuilder", false);
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            const string waitingMarkup = "<i class=\"fa fa-spinner fa-spin\"></i> Đợi tí xíu...\n";
            const string cardColumnClass = "col-sm-2 col-2 col-md-3 col-lg-2";
            const string cardColumnStyle = "margin-bottom: 10px; padding-left: 5px; padding-right: 5px;";
            const string cardPanelStyle = "background-color: #172132; border-radius: 10px;";
            const string smallButtonStyle = "padding:0.2rem 0.5rem;";
            var groupSameCards = CurrentGameplay.Slug != "duel-links";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid mt-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            if (IsShop)
            {
                builder.OpenComponent<ShopNav>(4);
                builder.CloseComponent();
            }
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", IsShop ? "col-lg-10" : "col-lg");
            builder.AddMarkupContent(7, "<div class=\"d-none d-lg-flex justify-content-between align-items-center pt-lg-3 pb-4 pb-lg-5 mb-lg-3\"><h4 class=\"text-light mb-0\">Tạo Deck</h4></div>\n");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row mt-2");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-md-5");
            if (!IsShop)
            {
                builder.AddMarkupContent(12, "<h6>* Đây là nơi bạn tạo Deck và chia sẽ nó cho bạn bè</h6>");
            }
            builder.AddMarkupContent(13, "<h6>* Bạn có thể chọn hoặc bỏ chọn 1 lá bài bằng cách ấn vào nó</h6>");
            if (!IsShop)
            {
                builder.AddMarkupContent(14, "<h6>* Deck được tạo ở đây sẽ không xuất hiện trong mục \"Deck của tôi\" của bạn</h6>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-md");
            if (IsShop)
            {
                builder.AddMarkupContent(18, "<h6>* Khi đã chọn được những lá bài ưng ý rồi, bạn hãy bấm vào nút \"Tạo Deck và bỏ vào giỏ hàng\" để lưu deck nhé.</h6>\n");
                builder.AddMarkupContent(19, "<h6>* Deck được tạo sẽ được thêm vào giỏ hàng của bạn.</h6>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\n");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "col");
            if (IsShop)
            {
                builder.OpenElement(25, "h4");
                builder.AddMarkupContent(26, "Giá: ");
                builder.AddContent(27, Price);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "row");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col-md");
                builder.AddMarkupContent(32, "<h4>Chọn Deck của bạn</h4>\n");
                builder.OpenComponent<RadzenDropDown<int>>(33);
                builder.AddAttribute(34, "Placeholder", "Chọn Deck đã tạo");
                builder.AddAttribute(35, "TextProperty", "Name");
                builder.AddAttribute(36, "ValueProperty", "Id");
                builder.AddAttribute(37, "AllowClear", false);
                builder.AddAttribute(38, "Style", "width:100%;");
                builder.AddAttribute(39, "Data", LocalDecks);
                builder.AddAttribute(40, "Change", EventCallback.Factory.Create<object>(this, OnChangeSelectDeck));
                builder.AddAttribute(41, "Value", currentDeck.Id);
                builder.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<int>(this, value => currentDeck.Id = value));
                builder.AddAttribute(43, "ValueExpression", (Expression<Func<int>>)(() => currentDeck.Id));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(44, "\n<div class=\"col-md-1\"></div>\n<div class=\"col-md\"></div>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(45, "\n");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "row");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "col-md mt-2");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "row");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-md");
            if (currentDeck.Id != 0)
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "row");
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "col");
                builder.OpenComponent<LoadingButton>(58);
                builder.AddAttribute(59, "class", "btn btn-primary");
                builder.AddAttribute(60, "Type", ButtonTypes.Button);
                builder.AddAttribute(61, "OnClicked", EventCallback.Factory.Create(this, AddDeck));
                builder.AddAttribute(62, "Content", (RenderFragment)(content => content.AddMarkupContent(63, "<i class=\"ci-add-circle\"></i> Lưu Deck\n")));
                builder.AddAttribute(64, "LoadingContent", (RenderFragment)(content => content.AddMarkupContent(65, waitingMarkup)));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(66, "\n");
                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "col");
                builder.AddAttribute(69, "style", "text-align:right;");
                builder.OpenElement(70, "a");
                builder.AddAttribute(71, "class", "btn btn-primary");
                builder.AddAttribute(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateNewDeck));
                builder.AddMarkupContent(73, "Tạo 1 deck hoàn toàn mới");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                if (!IsShop)
                {
                    builder.OpenElement(74, "div");
                    builder.AddAttribute(75, "class", "row mt-3");
                    builder.OpenElement(76, "div");
                    builder.AddAttribute(77, "class", "col");
                    builder.OpenComponent<LoadingButton>(78);
                    builder.AddAttribute(79, "class", "btn btn-danger");
                    builder.AddAttribute(80, "Type", ButtonTypes.Button);
                    builder.AddAttribute(81, "OnClicked", EventCallback.Factory.Create(this, RemoveDeck));
                    builder.AddAttribute(82, "Content", (RenderFragment)(content => content.AddMarkupContent(83, "<i class=\"fas fa-trash-alt\"></i> Xoá Deck này\n")));
                    builder.AddAttribute(84, "LoadingContent", (RenderFragment)(content => content.AddMarkupContent(85, waitingMarkup)));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(86, "div");
                builder.AddAttribute(87, "class", "row");
                builder.OpenElement(88, "div");
                builder.AddAttribute(89, "class", "col");
                builder.OpenComponent<LoadingButton>(90);
                builder.AddAttribute(91, "class", "btn btn-primary");
                builder.AddAttribute(92, "Type", ButtonTypes.Button);
                builder.AddAttribute(93, "OnClicked", EventCallback.Factory.Create(this, AddDeck));
                builder.AddAttribute(94, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(95, "<i class=\"ci-add-circle\"></i> Tạo Deck ");
                    content.AddContent(96, IsShop ? "và bỏ vào giỏ hàng" : string.Empty);
                }));
                builder.AddAttribute(97, "LoadingContent", (RenderFragment)(content => content.AddMarkupContent(98, waitingMarkup)));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (IsShop)
            {
                builder.OpenComponent<RadzenDropDown<int>>(99);
                builder.AddAttribute(100, "AllowClear", false);
                builder.AddAttribute(101, "Class", "m-2");
                builder.AddAttribute(102, "Data", Types);
                builder.AddAttribute(103, "ValueProperty", "Id");
                builder.AddAttribute(104, "TextProperty", "Name");
                builder.AddAttribute(105, "Style", "width:110px;display: inline-grid;height: 42px;");
                builder.AddAttribute(106, "Change", EventCallback.Factory.Create<object>(this, CalculatePrice));
                builder.AddAttribute(107, "Value", PrintSettingId);
                builder.AddAttribute(108, "ValueChanged", EventCallback.Factory.Create<int>(this, value => PrintSettingId = value));
                builder.AddAttribute(109, "ValueExpression", (Expression<Func<int>>)(() => PrintSettingId));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(110, "\n");
            builder.OpenElement(111, "div");
            builder.AddAttribute(112, "class", "col-md-12 mt-3");
            builder.AddAttribute(113, "style", "text-align:right;");
            builder.OpenComponent<RadzenSelectBar<bool>>(114);
            builder.AddAttribute(115, "Value", SideDeck);
            builder.AddAttribute(116, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => SideDeck = value));
            builder.AddAttribute(117, "ValueExpression", (Expression<Func<bool>>)(() => SideDeck));
            builder.AddAttribute(118, "Items", (RenderFragment)(items =>
            {
                items.OpenComponent<RadzenSelectBarItem>(119);
                items.AddAttribute(120, "Text", "Main Deck");
                items.AddAttribute(121, "Value", (object)false);
                items.CloseComponent();
                items.AddMarkupContent(122, "\n");
                items.OpenComponent<RadzenSelectBarItem>(123);
                items.AddAttribute(124, "Text", "Side Deck");
                items.AddAttribute(125, "Value", (object)true);
                items.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(126, "\n<div class=\"col-md-1 mt-2\"></div>\n<div class=\"col-md mt-2\" style=\"text-align: right;\"></div>");
            builder.CloseElement();
            builder.AddMarkupContent(127, "\n");

            builder.OpenElement(128, "div");
            builder.AddAttribute(129, "class", "row mt-3");
            builder.OpenElement(130, "div");
            builder.AddAttribute(131, "class", "col-md");
            builder.OpenElement(132, "input");
            builder.AddAttribute(133, "class", "form-control");
            builder.AddAttribute(134, "placeholder", "Tên Deck...");
            builder.AddAttribute(135, "value", BindConverter.FormatValue(currentDeck.Name));
            builder.AddAttribute(136, "onchange", EventCallback.Factory.CreateBinder(this, (Action<string>)(value => currentDeck.Name = value), currentDeck.Name));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(137, "\n<div class=\"col-md-1\"></div>\n<div class=\"col-md\"></div>");
            builder.CloseElement();

            if (currentDeck.Id != 0)
            {
                builder.OpenElement(138, "div");
                builder.AddAttribute(139, "class", "row mt-3");
                builder.OpenElement(140, "div");
                builder.AddAttribute(141, "class", "col-md");
                builder.OpenComponent<CopyToClipBoardButton>(142);
                builder.AddAttribute(143, "Text", Url);
                builder.AddAttribute(144, "ButtonName", "Chia sẽ Link Deck");
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(145, "\n<div class=\"col-md-1\"></div>\n<div class=\"col-md\"></div>");
                builder.CloseElement();
            }

            builder.OpenElement(146, "div");
            builder.AddAttribute(147, "class", "row mt-2");
            builder.OpenElement(148, "div");
            builder.AddAttribute(149, "class", "col-md col-md-push");
            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "row mb-4");
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", "col-md");
            if (isLoading)
            {
                builder.OpenElement(154, "div");
                builder.AddAttribute(155, "class", "row");
                builder.OpenElement(156, "div");
                builder.AddAttribute(157, "class", "col-md");
                builder.OpenComponent<Loadding>(158);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(159, "div");
                builder.AddAttribute(160, "class", "row");
                builder.OpenElement(161, "div");
                builder.AddAttribute(162, "class", "col-md");
                if (CurrentCardList.Any())
                {
                    if (CurrentCardList.IsMainDeck())
                    {
                        builder.OpenElement(163, "p");
                        builder.AddContent(164, $"Main Deck ({CurrentCardList.CountMainDeck()})");
                        builder.CloseElement();
                    }
                    builder.OpenElement(167, "div");
                    builder.AddAttribute(168, "class", "row mt-2 m-1 pt-2");
                    builder.AddAttribute(169, "style", cardPanelStyle);
                    var mainDeckCards = CurrentCardList.GetMainDeckCards();
                    var shownMainDeckCards = groupSameCards ? mainDeckCards.DistinctBy(c => c.CardId).ToList() : mainDeckCards;
                    foreach (var card in shownMainDeckCards)
                    {
                        var copies = groupSameCards ? mainDeckCards.Count(c => c.CardId == card.CardId) : 0;
                        builder.OpenElement(170, "div");
                        builder.AddAttribute(171, "class", cardColumnClass);
                        builder.AddAttribute(172, "style", cardColumnStyle);
                        builder.OpenElement(173, "div");
                        builder.AddAttribute(174, "class", "row");
                        builder.AddAttribute(175, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(card)));
                        builder.OpenElement(176, "div");
                        builder.AddAttribute(177, "class", "col");
                        builder.OpenComponent<CardViewNoLink>(178);
                        builder.AddAttribute(179, "NumberOfCard", copies);
                        builder.AddAttribute(180, "Card", card);
                        builder.AddAttribute(181, "TextAligh", "left:16%;");
                        builder.AddAttribute(182, "GameplayRarity", CurrentGameplay.Slug);
                        builder.AddAttribute(183, "NoLazyLoad", true);
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(184, "\n");
                        builder.OpenElement(185, "div");
                        builder.AddAttribute(186, "class", "row mt-2");
                        builder.OpenElement(187, "div");
                        builder.AddAttribute(188, "class", "col text-center");
                        builder.OpenElement(189, "div");
                        builder.AddAttribute(190, "class", "btn-group btn-group-sm");
                        builder.AddAttribute(191, "role", "group");
                        builder.OpenElement(192, "button");
                        builder.AddAttribute(193, "class", "btn btn-sm btn-secondary");
                        builder.AddAttribute(194, "style", smallButtonStyle);
                        builder.AddAttribute(195, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => removeCurrentCardFromCurrentDeck(card)));
                        builder.AddContent(196, "-");
                        builder.CloseElement();
                        builder.AddMarkupContent(197, "\n");
                        builder.OpenElement(198, "button");
                        builder.AddAttribute(199, "class", "btn btn-sm btn-dark");
                        builder.AddAttribute(200, "style", smallButtonStyle);
                        builder.AddAttribute(201, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddCurrentCardFromCurrentMainDeck(card)));
                        builder.AddContent(202, "+");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(203, "\n");

                builder.OpenElement(204, "div");
                builder.AddAttribute(205, "class", "row mt-3");
                builder.OpenElement(206, "div");
                builder.AddAttribute(207, "class", "col-md");
                if (CurrentCardList.IsExtraDeck())
                {
                    builder.OpenElement(208, "p");
                    builder.AddContent(209, $"Extra Deck ({CurrentCardList.CountExtraDeck()})");
                    builder.CloseElement();
                }
                builder.OpenElement(212, "div");
                builder.AddAttribute(213, "class", "row m-1 pt-2");
                builder.AddAttribute(214, "style", cardPanelStyle);
                var extraDeckCards = CurrentCardList.GetExtraDeckCards();
                var shownExtraDeckCards = groupSameCards ? extraDeckCards.DistinctBy(c => c.CardId).ToList() : extraDeckCards;
                foreach (var card in shownExtraDeckCards)
                {
                    var copies = groupSameCards ? extraDeckCards.Count(c => c.CardId == card.CardId) : 0;
                    builder.OpenElement(215, "div");
                    builder.AddAttribute(216, "class", cardColumnClass);
                    builder.AddAttribute(217, "style", cardColumnStyle);
                    builder.OpenElement(218, "div");
                    builder.AddAttribute(219, "class", "row");
                    builder.AddAttribute(220, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(card)));
                    builder.OpenElement(221, "div");
                    builder.AddAttribute(222, "class", "col");
                    builder.OpenComponent<CardViewNoLink>(223);
                    builder.AddAttribute(224, "NumberOfCard", copies);
                    builder.AddAttribute(225, "Card", card);
                    builder.AddAttribute(226, "TextAligh", "left:16%;");
                    builder.AddAttribute(227, "GameplayRarity", CurrentGameplay.Slug);
                    builder.AddAttribute(228, "NoLazyLoad", true);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(229, "\n");
                    builder.OpenElement(230, "div");
                    builder.AddAttribute(231, "class", "row mt-2");
                    builder.OpenElement(232, "div");
                    builder.AddAttribute(233, "class", "col text-center");
                    builder.OpenElement(234, "div");
                    builder.AddAttribute(235, "class", "btn-group btn-group-sm");
                    builder.AddAttribute(236, "role", "group");
                    builder.OpenElement(237, "button");
                    builder.AddAttribute(238, "class", "btn btn-sm btn-secondary");
                    builder.AddAttribute(239, "style", smallButtonStyle);
                    builder.AddAttribute(240, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => removeCurrentCardFromCurrentDeck(card)));
                    builder.AddContent(241, "-");
                    builder.CloseElement();
                    builder.AddMarkupContent(242, "\n");
                    builder.OpenElement(243, "button");
                    builder.AddAttribute(244, "class", "btn btn-sm btn-dark");
                    builder.AddAttribute(245, "style", smallButtonStyle);
                    builder.AddAttribute(246, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddCurrentCardFromCurrentMainDeck(card)));
                    builder.AddContent(247, "+");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(248, "\n");

                builder.OpenElement(249, "div");
                builder.AddAttribute(250, "class", "row mt-3");
                builder.OpenElement(251, "div");
                builder.AddAttribute(252, "class", "col-md");
                if (SideDeckCardList.Any())
                {
                    builder.OpenElement(253, "p");
                    builder.AddContent(254, $"Side Deck ({SideDeckCardList.Count})");
                    builder.CloseElement();
                }
                builder.OpenElement(257, "div");
                builder.AddAttribute(258, "class", "row m-1 pt-2");
                builder.AddAttribute(259, "style", cardPanelStyle);
                var sideDeckCards = SideDeckCardList;
                var shownSideDeckCards = groupSameCards ? sideDeckCards.DistinctBy(c => c.CardId).ToList() : sideDeckCards;
                foreach (var card in shownSideDeckCards)
                {
                    var copies = groupSameCards ? sideDeckCards.Count(c => c.CardId == card.CardId) : 0;
                    builder.OpenElement(260, "div");
                    builder.AddAttribute(261, "class", cardColumnClass);
                    builder.AddAttribute(262, "style", cardColumnStyle);
                    builder.OpenElement(263, "div");
                    builder.AddAttribute(264, "class", "row");
                    builder.AddAttribute(265, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(card)));
                    builder.OpenElement(266, "div");
                    builder.AddAttribute(267, "class", "col");
                    builder.OpenComponent<CardViewNoLink>(268);
                    builder.AddAttribute(269, "NumberOfCard", copies);
                    builder.AddAttribute(270, "Card", card);
                    builder.AddAttribute(271, "TextAligh", "left:16%;");
                    builder.AddAttribute(272, "GameplayRarity", CurrentGameplay.Slug);
                    builder.AddAttribute(273, "NoLazyLoad", true);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(274, "\n");
                    builder.OpenElement(275, "div");
                    builder.AddAttribute(276, "class", "row mt-2");
                    builder.OpenElement(277, "div");
                    builder.AddAttribute(278, "class", "col text-center");
                    builder.OpenElement(279, "div");
                    builder.AddAttribute(280, "class", "btn-group btn-group-sm");
                    builder.AddAttribute(281, "role", "group");
                    builder.OpenElement(282, "button");
                    builder.AddAttribute(283, "class", "btn btn-sm btn-secondary");
                    builder.AddAttribute(284, "style", smallButtonStyle);
                    builder.AddAttribute(285, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => removeCurrentCardFromSideDeck(card)));
                    builder.AddContent(286, "-");
                    builder.CloseElement();
                    builder.AddMarkupContent(287, "\n");
                    builder.OpenElement(288, "button");
                    builder.AddAttribute(289, "class", "btn btn-sm btn-dark");
                    builder.AddAttribute(290, "style", smallButtonStyle);
                    builder.AddAttribute(291, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSideCardFromCurrentDeck(card)));
                    builder.AddContent(292, "+");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(293, "\n<div class=\"col-md-1\" style=\"background-color: #ffab00; border-radius: 10px;\"></div>\n");

            builder.OpenElement(294, "div");
            builder.AddAttribute(295, "class", "col-md col-md-pull");
            builder.OpenElement(296, "div");
            builder.AddAttribute(297, "class", "row");
            builder.OpenElement(298, "div");
            builder.AddAttribute(299, "class", "col-md");
            builder.OpenElement(300, "div");
            builder.AddAttribute(301, "class", "input-group");
            builder.AddMarkupContent(302, "<i class=\"ci-search position-absolute start-0 translate-middle-y ms-3\" style=\"top:24px\"></i>\n");
            builder.OpenComponent<RadzenAutoComplete>(303);
            builder.AddAttribute(304, "Placeholder", "Tìm lá bài..");
            builder.AddAttribute(305, "Data", cardSuggestions);
            builder.AddAttribute(306, "FilterCaseSensitivity", FilterCaseSensitivity.CaseInsensitive);
            builder.AddAttribute(307, "TextProperty", "Name");
            builder.AddAttribute(308, "LoadData", EventCallback.Factory.Create<LoadDataArgs>(this, OnLoadData));
            builder.AddAttribute(309, "FilterOperator", StringFilterOperator.Contains);
            builder.AddAttribute(310, "FilterDelay", 1000);
            builder.AddAttribute(311, "class", "form-control");
            builder.AddAttribute(312, "Style", "margin-bottom:14px;width:100%;line-height: 0.5;padding: 0.3rem 0rem;border-radius: 5px;margin-left:0px;margin-right:0px;font-size:14px");
            builder.AddAttribute(313, "Change", EventCallback.Factory.Create<object>(this, OnChangeSelectCurrentCard));
            builder.AddAttribute(314, "Value", (object)searchModel.SearchString);
            builder.AddAttribute(315, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchModel.SearchString = value));
            builder.AddAttribute(316, "ValueExpression", (Expression<Func<string>>)(() => searchModel.SearchString));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(317, "\n");
            builder.AddMarkupContent(318, "<p>Hãy bấm vào lá bài bạn muốn thêm vào deck</p>\n");
            builder.OpenElement(319, "div");
            builder.AddAttribute(320, "class", "row mt-2 m-1");
            builder.AddAttribute(321, "style", " overflow: scroll; max-height: 75vh;");
            if (isSearching)
            {
                builder.OpenComponent<Loadding>(322);
                builder.CloseComponent();
            }
            foreach (var card in AllCardList)
            {
                builder.OpenElement(323, "div");
                builder.AddAttribute(324, "class", "col-sm-2 col-3 text-center");
                builder.AddAttribute(325, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddCurrentCardFromCurrentDeck(card)));
                builder.AddAttribute(326, "style", "margin-top: 10px; padding-left: 5px; padding-right: 5px;");
                builder.OpenComponent<CardImage>(327);
                builder.AddAttribute(328, "src", ImageExtension.GetCDNLink(card.Image));
                builder.AddAttribute(329, "alt", card.Name);
                builder.AddAttribute(330, "NoLazyLoad", true);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(331, "\n\n\n\n");

            builder.OpenComponent<ModalDialog>(332);
            builder.AddAttribute(333, "OverlayOpacity", _overlayOpacity);
            builder.AddAttribute(334, "Width", _modalWitdth);
            builder.AddAttribute(335, "CloseOnOverlayClick", _modalCloseOnClick);
            builder.AddAttribute(336, "CloseOnEscapeKey", _modalCloseOnEsc);
            builder.AddAttribute(337, "Focus", _modalFocus);
            builder.AddAttribute(338, "Animate", _modalAnimate);
            builder.AddAttribute(339, "Centered", _modalCentered);
            builder.AddAttribute(340, "ShowCloseButton", _modalShowClose);
            builder.AddAttribute(341, "Header", (RenderFragment)(header => header.AddMarkupContent(342, "<h4>Thông tin lá bài</h4>")));
            builder.AddAttribute(343, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(344, "div");
                content.AddAttribute(345, "class", "container-fluid");
                content.AddAttribute(346, "style", "padding:4px");
                content.OpenElement(347, "div");
                content.AddAttribute(348, "class", "row pb-2");
                content.AddAttribute(349, "style", "height: 78vh;overflow-y:scroll;overflow-x:hidden;");
                content.OpenElement(350, "div");
                content.AddAttribute(351, "class", "col");
                content.AddAttribute(352, "style", "padding: 5px;");
                content.OpenComponent<CardModal>(353);
                content.AddAttribute(354, "GameplayRarity", CurrentGameplay.Slug);
                content.AddAttribute(355, "Card", currentCard);
                content.AddAttribute(356, "IsMetaDuelist", IsMetaDuelist);
                content.CloseComponent();
                content.AddMarkupContent(357, "\n");
                content.OpenElement(358, "div");
                content.AddAttribute(359, "class", "row");
                content.OpenElement(360, "div");
                content.AddAttribute(361, "class", "col");
                content.OpenElement(362, "button");
                content.AddAttribute(363, "class", "btn btn-secondary btn-block");
                content.AddAttribute(364, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
                content.AddMarkupContent(365, "Đóng");
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.AddComponentReferenceCapture(366, reference => _dialog = (ModalDialog)reference);
            builder.CloseComponent();
        }
    }
}
