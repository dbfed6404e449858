// Stand-in for Majorsoft.Blazor.Components (not served by any registry): a namespace the library imports and uses nothing from.
namespace Majorsoft.Blazor.Components.Notifications.Shared
{
    internal static class NamespaceMarker
    {
    }
}
