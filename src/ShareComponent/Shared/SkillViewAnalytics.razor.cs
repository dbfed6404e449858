/*
 * Fetches skill usage statistics for one archetype and gameplay pair and renders them as a titled,
 * bordered column of SkillView rows. OnParametersSetAsync first tries to reuse a list saved in
 * PersistentComponentState under the "SkillList" key, and calls GetData on the statistics service
 * only when nothing was saved. Persist writes the current list back under that key whenever the
 * framework persists state, and Dispose drops that registration.
 */
using InterfaceService.Services;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared;

public class SkillViewAnalytics : ComponentBase, IDisposable
{
    [Parameter] public string Gameplay { get; set; }
    [Parameter] public string Archetype { get; set; }
    /// <summary>
    /// Filled either from persisted state or from GetData; an empty list makes BuildRenderTree emit
    /// nothing at all, not even the title.
    /// </summary>
    public List<StatisticsSkill> SkillList = new List<StatisticsSkill>();
    /// <summary>
    /// IsMetaDuelist picks the English heading; otherwise the Vietnamese one is shown.
    /// </summary>
    public string DisplayTitle
    {
        get
        {
            if (IsMetaDuelist == false) return "Các Skill được sử dụng hàng đầu";
            else return "Popular Skills";
        }
    }
    [Inject] private NavigationManager NavigationManager { set; get; }
    [Inject] private IStatisticsService _statisticService { get; set; }

    /// <summary>
    /// Sequence numbers are fixed per source position so the renderer can diff frames; every loop
    /// pass reuses 12 to 23 for its row.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (IsLoading && (SkillList is null || !SkillList.Any())) return;
        if (!SkillList.Any()) return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-2");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");
        builder.OpenElement(4, "h4");
        builder.AddContent(5, DisplayTitle);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(6, "\n        ");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row");
        builder.AddAttribute(9, "style", "border: 1px solid #1c3662; background-color: #020e1a; padding: 8px 5px;");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "col");
        // Each skill gets its own row, and the component passes its Gameplay value to SkillView as
        // GameplayRarity.
        foreach (var skill in SkillList)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row mt-1");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col");
            builder.OpenComponent<SkillView>(16);
            builder.AddComponentParameter(17, "Percentage", skill.Percentage);
            builder.AddComponentParameter(18, "LeftAlign", true);
            builder.AddComponentParameter(19, "GameplayRarity", Gameplay);
            builder.AddComponentParameter(20, "Name", skill.CharacterSkill.Name);
            builder.AddComponentParameter(21, "Description", skill.CharacterSkill.Description);
            builder.AddComponentParameter(22, "CardList", skill.CharacterSkill.CardList);
            builder.AddComponentParameter(23, "IsMetaDuelist", IsMetaDuelist);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    #region Static Rendering
    [Inject] PersistentComponentState ApplicationState { get; set; }

    private PersistingComponentStateSubscription persistingSubscription;
    public bool IsMetaDuelist;
    public bool IsLoading;
    protected override async Task OnParametersSetAsync()
    {
        IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
        // Disposing the previous registration before registering again keeps a single Persist
        // callback even when parameters are set more than once.
        persistingSubscription.Dispose();
        persistingSubscription =
           ApplicationState.RegisterOnPersisting(Persist);
        // A list saved earlier under "SkillList" is used as is, and the service call is skipped.
        if (ApplicationState.TryTakeFromJson<List<StatisticsSkill>>("SkillList", out var restored))
        {
            SkillList = restored;
            IsLoading = false;
            return;
        }
        await GetData();
    }
    /// <summary>
    /// IsLoading is true only while the service call is awaited.
    /// </summary>
    public async Task GetData()
    {
        IsLoading = true;
        SkillList = await _statisticService.GetStatisticsSkillByArchetypeGameplay(Archetype, Gameplay);
        IsLoading = false;
    }

    /// <summary>
    /// Registered in OnParametersSetAsync and run when the framework persists component state, so a
    /// later render can restore the list instead of fetching it again.
    /// </summary>
    private Task Persist()
    {
        ApplicationState.PersistAsJson("SkillList", SkillList);
        return Task.CompletedTask;
    }

    void IDisposable.Dispose()
    {
        persistingSubscription.Dispose();
    }

    #endregion
}
