/*
 * Builds the page title, choosing the site suffix by whether the current URI is a Meta Duelist
 * one.
 */
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared;

namespace ShareComponent.Shared;
public partial class YGOTitle : ComponentBase
{
    [Parameter] public string Title { get; set; }

    [Inject] NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// A null or empty Title yields only the site name.
    /// </summary>
    public string DisplayTitle => !string.IsNullOrEmpty(Title)
        ? NavigationManager.Uri.IsMetaDuelist() ? (Title + " | Meta Duelist") : (Title + " | Yu-Gi-Oh! Việt Nam | YGO Việt Nam")
        : NavigationManager.Uri.IsMetaDuelist() ? "Meta Duelist" : "YGO Việt Nam";
}
