using Microsoft.AspNetCore.Components;

namespace ShareComponent.Shared.Skeleton
{
    public partial class BanlistChangeLogSkeleton : ComponentBase
    {
    }
}
