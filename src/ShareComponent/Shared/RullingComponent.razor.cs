/*
 * Loads question-and-answer rulings in one of two modes chosen by IsComponent. In component mode
 * it fetches every ruling for CardName into ItemList. Otherwise it fetches the single ruling
 * RullingId and builds the page Title, Keywords and Description. IsLoading is true while either
 * fetch runs.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Threading.Tasks;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
  
    public partial class RullingComponent : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }=default!;  
        [Inject] private IRullingService _rullingService { get; set; }=default!;
        [Parameter]
        public string? CardName { get; set; }
        [Parameter]
        public bool IsComponent { get; set; }=false;
        [Parameter]
        public int RullingId { get; set; }
        [Parameter]
        public string? GameplayRarity { get; set; }
        public List<QARulling>? ItemList = new();
        public QARulling CurrentItem = new();
        public bool IsLoading;
        public string Title;
        public string Description;
        public string Keywords;
        public bool IsExpand = false;

        public async Task GetData()
        {
            IsLoading = true;
            if (IsComponent)
            {
                // Reset before each list load.
                counter = 0;

                ItemList = await _rullingService.GetRullings(CardName);
            }
            else
            {
                CurrentItem =await _rullingService.GetSingleRullings(RullingId);
                // For example, RullingId 42 gives "Rulling #42 | Góc Hỏi Đáp/Luật Chơi".
                Title = $"Rulling #{RullingId} | Góc Hỏi Đáp/Luật Chơi";
                Keywords = "ygovietnam, yugioh vietnam, yugioh viet nam, yugi viet nam, ygo vietnam, ygo viet nam,Tìm kiếm,kết quả, lá bài, tìm lá bài, dịch bài, tìm bài yugioh,rulling, luật chơi yugi oh, chơi bài yugi oh, hỏi rulling, rulling yugioh";
                // Joins the question and answer with HTML stripped. When no ruling is found,
                // Description keeps its earlier value.
                if (CurrentItem is not null)
                    Description = $"{CurrentItem.QuestionVietSub.RemoveHtml()}. {CurrentItem.AnswerVietSub.RemoveHtml()} | Yu-Gi-Oh! Việt Nam | YGO Việt Nam";
            }

            IsLoading = false;
        }
        protected override async Task OnInitializedAsync()
        {
            // Data is loaded only once; a later change to CardName or RullingId does not reload,
            // because no parameter-set override exists.
            await GetData();

        }
        public int counter = 0;
    }
}
