// Stand-in for Majorsoft.Blazor.Components (not served by any registry): the button types LoadingButton renders.
namespace Majorsoft.Blazor.Components.Loading
{
    public enum ButtonTypes
    {
        Button,
        Submit,
        Reset
    }
}
