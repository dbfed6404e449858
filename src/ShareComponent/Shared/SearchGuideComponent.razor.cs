/*
 * Holds a Blazor component's inputs: a guide list and a flag set by its parent, plus a UTC
 * timestamp.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using YGOVN2.Shared;

namespace ShareComponent.Shared
{
    public partial class SearchGuideComponent : ComponentBase
    {
        /// <summary>
        /// Null unless the parent passes a value.
        /// </summary>
        [Parameter]
        public List<GuideTopic>? Guides { get; set; }
        [Parameter]
        public bool IsMetaDuelist { get; set; }
        /// <summary>
        /// Read once, when the instance is created; nothing here updates it.
        /// </summary>
        public DateTime currentTime = DateTime.UtcNow;
    }
}
