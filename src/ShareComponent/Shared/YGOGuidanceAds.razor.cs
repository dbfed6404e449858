/*
 * Code-behind whose only member is an IsMetaDuelist flag set by the parent.
 */
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared;

namespace ShareComponent.Shared;

public partial class YGOGuidanceAds : ComponentBase
{
    [Parameter]
    public bool IsMetaDuelist { get; set; }
}
