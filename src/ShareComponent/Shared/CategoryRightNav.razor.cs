/*
 * Blazor right-side navigation panel that, after its first render, loads categories, posts and
 * tags in one service call and re-renders, and runs searches by fully reloading the blog search
 * route.
 */
using InterfaceService.Services;
using Majorsoft.Blazor.Components.Loading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Radzen;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared;

public partial class CategoryRightNav : ComponentBase
{
    [Inject]
    NavigationManager NavigationManager { get; set; }
    [Inject]
    private IBlogService _blogService { get; set; }
    [Inject]
    private IImageService _imageService { get; set; }
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    public List<BlogCategory> CategoryList = new List<BlogCategory>();
    public List<BlogPost> PostList = new List<BlogPost>();
    public List<BlogTag> TagList = new List<BlogTag>();

    public Search searchPost = new Search();

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Limited to the first render because StateHasChanged triggers another render and thus
        // this method again; loading every time would loop.
        if (firstRender)
        {
            await GetData();
        }
    }

    public async Task GetData()
    {
        var results = await _blogService.GetRightNavData();
        CategoryList = results.CategoryList;
        PostList = results.PostList;
        TagList = results.TagList;        
        // Needed because Blazor does not re-render on its own after OnAfterRenderAsync completes.
        this.StateHasChanged();
    }

    public void Search()
    {
        // A null search string becomes "/blog/search/"; "a b" becomes "a%20b". The true argument
        // forces a full page load rather than client-side routing.
        NavigationManager.NavigateTo($"/blog/search/{Uri.EscapeDataString(searchPost.SearchString ?? "")}",true);
    }
}
