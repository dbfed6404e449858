/*
 * Renders a grid of menu cards for one gameplay slug, each linking to /gameplay/{gameplay}/{URL}
 * with an image, a localized title and the time since its last update. OnParametersSetAsync drives
 * loading: it first tries the list saved in PersistentComponentState under a key built from the
 * slug, and calls the menu service through GetData only when nothing was saved. The persisting
 * callback is registered again on each parameter change, so the current list is saved under the
 * current slug. On the home page the list is cut to HomeMenu items and shown in a tighter layout.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ShareComponent.Shared.Skeleton;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using YGOVN2.Shared.gRPCService;

namespace ShareComponent.Shared;

public class MenuGameplay : ComponentBase, IDisposable
{
    [Inject]
    private PersistentComponentState ApplicationState { get; set; }

    [Inject]
    private IMenuService _menuService { get; set; }

    [Inject]
    private IImageService _imageService { get; set; }

    [Inject]
    private IGameplayService _gameplayService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Parameter]
    public string gameplay { get; set; }

    [Parameter]
    public int HomeMenu { get; set; } = 2;

    [Parameter]
    public bool IsHomePage { get; set; }

    public List<MenuSelectionV2> ItemList = new();
    public bool IsDownloading = false;
    public bool _isLoading;
    /// <summary>
    /// Set once when the component is created; every card's elapsed time is measured against this
    /// instant, not the time of each render.
    /// </summary>
    public DateTime currentTime = DateTime.UtcNow;
    public bool IsMetaDuelist = false;

    /// <summary>
    /// Default: two cards per row below the sm breakpoint, three from sm up; the home page swaps in
    /// col-4, three per row at every width.
    /// </summary>
    public string col = "col-sm-4 col-6 px-2 mb-4";
    public string rowMargin = "mt-2 mb-4";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (_isLoading && ItemList == null)
        {
            builder.OpenComponent<MenuSkeleton>(0);
            builder.CloseComponent();
        }

        // An empty list shows the skeleton while loading and _404 once loading ends.
        if (ItemList.Count == 0)
        {
            if (_isLoading)
            {
                builder.OpenComponent<MenuSkeleton>(1);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<_404>(2);
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row " + rowMargin + " justify-content-center");

        foreach (var menu in CollectionExtension.SpanLoop(ItemList))
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", col);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card");
            builder.AddAttribute(9, "style", "border:none");

            string timePass = DateTimeExtension.GetTimePass(currentTime, menu.Updated.ToDateTime(), IsMetaDuelist);

            builder.OpenElement(10, "a");
            builder.AddAttribute(11, "href", "/gameplay/" + gameplay + "/" + menu.URL);
            // Each click flips IsDownloading: the first sets it, the next clears it; the href
            // still performs the navigation.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "thumbnail shining-img text-center zoom");

            builder.OpenElement(15, "img");
            builder.AddAttribute(16, "style", "border-radius: 8px;");
            builder.AddAttribute(17, "src", ImageExtension.GetCDNLink(menu.Image));
            builder.AddAttribute(18, "alt", menu.Name + ", " + menu.VietSub);
            builder.AddAttribute(19, "class", "img-responsive");
            builder.AddAttribute(20, "loading", "lazy");
            builder.CloseElement();
            builder.AddMarkupContent(21, "\n                            ");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "caption");
            builder.AddAttribute(24, "style", "text-align:left;");

            builder.OpenElement(25, "h4");
            builder.AddAttribute(26, "class", "menu-game-name");
            builder.AddAttribute(27, "itemprop", "name");
            // IsMetaDuelist picks the English name and label over VietSub and the Vietnamese
            // label; the alt text carries both names.
            builder.AddContent(28, IsMetaDuelist ? menu.Name : menu.VietSub);
            builder.CloseElement();
            builder.AddMarkupContent(29, "\n                                ");

            builder.OpenElement(30, "h6");
            builder.AddAttribute(31, "class", "menu-game-note");
            builder.AddContent(32, IsMetaDuelist ? "Last updated" : "Cập nhật lần cuối vào");
            builder.AddContent(33, " ");
            builder.AddContent(34, timePass);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(35, "\n                <hr class=\"d-sm-none\">");
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    public async Task GetData()
    {
        // The list is cleared and rendered before the await, so the skeleton replaces cards from a
        // previous slug.
        _isLoading = true;
        IsDownloading = false;
        ItemList = new List<MenuSelectionV2>();
        StateHasChanged();

        try
        {
            ItemList = await _menuService.GetMenuByGameplaySlug(gameplay);

            if (IsHomePage)
            {
                // Example: with HomeMenu at its default 2 and ten menus returned, only the first
                // two remain; the same cut is applied to restored state.
                ItemList = ItemList.Take(HomeMenu).ToList();
                col = "col-4 px-2 mb-4";
                rowMargin = string.Empty;
            }
        }
        catch
        {
            // The list stays the empty one set above, so the _404 branch renders once loading
            // ends.
            await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
        }

        _isLoading = false;
        StateHasChanged();
    }

    private PersistingComponentStateSubscription persistingSubscription;

    private Task Persist()
    {
        // Saves the list as it stands, already cut on the home page; cutting it again after
        // restore changes nothing.
        ApplicationState.PersistAsJson($"ItemList-{gameplay}", ItemList);

        return Task.CompletedTask;
    }

    protected override async Task OnParametersSetAsync()
    {
        // Decided from the full current URI, not the base URI.
        IsMetaDuelist = StringExtension.IsMetaDuelist(NavigationManager.Uri);

        // Ends the registration made for earlier parameters so that only one callback is live and
        // it uses the current slug.
        persistingSubscription.Dispose();
        persistingSubscription =
            ApplicationState.RegisterOnPersisting(Persist);

        // TryTakeFromJson removes the entry it returns, so a later parameter set with the same
        // slug falls through to GetData.
        if (ApplicationState.TryTakeFromJson<List<MenuSelectionV2>>("ItemList-" + gameplay, out var item))
        {
            _isLoading = false;
            IsDownloading = false;
            ItemList = item;
            if (IsHomePage)
            {
                ItemList = ItemList.Take(HomeMenu).ToList();
                col = "col-4 px-2 mb-4";
                rowMargin = string.Empty;
            }
        } else {
            await GetData();
        }

        // Needed for the restored-state path, which never calls StateHasChanged itself.
        StateHasChanged();
    }

    void IDisposable.Dispose()
        => persistingSubscription.Dispose();

    public void Navigate()
    {
        if (IsDownloading)
        {
            IsDownloading = false;
            return;
        }

        IsDownloading = true;
    }
}
