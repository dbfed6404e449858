/*
 * Renders a list of blog posts for a gameplay page. On initialization it reads whether the current
 * URI is a MetaDuelist site, registers a persisting callback and loads posts through GetData from
 * the blog service. BuildRenderTree shows a skeleton while _isLoading is set, a grid of post cards
 * when the list has entries, or the 404 component when the list is null or empty. Clicking any
 * link calls Navigate, which flips IsDownloading so a preloader is overlaid, and GetData clears
 * that flag when it finishes. The persisting callback writes the list into persistent component
 * state, and the subscription is released on disposal.
 */
using InterfaceService;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public class SharedFewBlogsInGameplay : ComponentBase, IDisposable
    {

        /// <summary>
        /// Handle returned by RegisterOnPersisting in OnInitializedAsync; disposing it in Dispose
        /// detaches Persist once the component goes away.
        /// </summary>
        private PersistingComponentStateSubscription persistingSubscription;
        [Inject] private PersistentComponentState ApplicationState { get; set; } = default!;
        [Inject] private IImageService _imageService { get; set; } = default!;
        [Inject] private IGameplayService _gameplayService { get; set; } = default!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] private IBlogService _blogService { get; set; } = default!;
        [Parameter] public string gameplay { get; set; } = default!;
        /// <summary>
        /// When true, the render adds a line break after the rule and leaves out the title row.
        /// </summary>
        [Parameter] public bool IsHomePage { get; set; } = false;
        [Inject] NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Posts to render. GetData first replaces this with an empty list and then with the
        /// service result, and Persist serializes it.
        /// </summary>
        public List<BlogPost> BlogItemList = new List<BlogPost>();
        public bool _isLoading = false;
        public bool IsDownloading = false;
        /// <summary>
        /// Set once in OnInitializedAsync from the URI. It chooses the English labels over the
        /// other labels throughout the render and in DisplayTitle.
        /// </summary>
        public bool IsMetaDuelist = false;
        public string DisplayTitle
        {
            get
            {
                if (IsMetaDuelist)
                {
                    return "News & Blogs";
                }
                return "Kênh thông tin chung";
            }
        }
        /// <summary>
        /// Refreshed to the current UTC time each time GetData runs.
        /// </summary>
        public DateTime currentTime = DateTime.UtcNow;

        /// <summary>
        /// Sequence numbers are fixed per source position, not per iteration, so every card in the
        /// loop reuses 17 to 101 and the diff can match each card's elements. Exactly one of three
        /// branches runs: loading, a non-empty list, or the 404 fallback. The preloader is appended
        /// after whichever branch ran.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<hr>");
            if (IsHomePage)
            {
                builder.AddMarkupContent(1, "<br>");
            }
            if (_isLoading)
            {
                builder.OpenComponent<Skeleton.BlogMenuSkeleton>(2);
                builder.CloseComponent();
            }
            else if (BlogItemList != null && BlogItemList.Count != 0)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "row mt-2 mb-3");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "col");
                if (!IsHomePage)
                {
                    builder.OpenElement(7, "div");
                    builder.AddAttribute(8, "class", "row pt-5 pb-4 mx-n2");
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "col");
                    builder.OpenElement(11, "h1");
                    builder.AddAttribute(12, "style", "font-size: 2.1vh;");
                    builder.AddAttribute(13, "itemprop", "title");
                    builder.AddContent(14, DisplayTitle);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "row mt-2 justify-content-center");
                // Walks BlogItemList through the shared CollectionExtension.SpanLoop helper. Each
                // post yields one col-sm-6 card, so two cards share a row on small and larger
                // screens.
                foreach (var post in CollectionExtension.SpanLoop(BlogItemList))
                {
                    // Example: a post with Id 42 and Slug "deck-guide" links to
                    // /post/details/42/deck-guide. Every link in the card uses this URL except the
                    // category link.
                    var postUrl = "/post/details/" + post.Id.ToString() + "/" + post.Slug;
                    // One callback per post, shared by every anchor in the card, so any click on
                    // the card invokes Navigate.
                    var onNavigate = EventCallback.Factory.Create<MouseEventArgs>(this, Navigate);

                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "col-sm-6 col-12 px-2");
                    builder.OpenElement(19, "article");
                    builder.AddAttribute(20, "class", "blog-list border-bottom pb-4 mb-5");

                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "blog-start-column");
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "d-flex align-items-center fs-sm pb-2 mb-1");
                    builder.OpenElement(25, "a");
                    builder.AddAttribute(26, "class", "blog-entry-meta-link");
                    builder.AddAttribute(27, "onclick", onNavigate);
                    builder.AddAttribute(28, "href", postUrl);
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "blog-entry-author-ava");
                    // The avatar img is emitted only when the author exists and has a non-empty
                    // Email; otherwise the avatar div stays empty. The name after it renders
                    // through the null-conditional and is empty when CustomUser is null.
                    if (post.CustomUser != null && !string.IsNullOrEmpty(post.CustomUser.Email))
                    {
                        builder.OpenElement(31, "img");
                        // The stored image value goes through GetCDNLink first, and that result
                        // goes through the image service's avatar decoder. Thumbnails follow the
                        // same order with DecodeFileBlogUrl.
                        builder.AddAttribute(32, "src", _imageService.DecodeFileAvatarUrl(ImageExtension.GetCDNLink(post.CustomUser.Image)));
                        builder.AddAttribute(33, "alt", post.CustomUser.ShowName);
                        builder.AddAttribute(34, "loading", "lazy");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.AddContent(35, post.CustomUser?.ShowName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(36, "\n                                ");
                    builder.OpenElement(37, "a");
                    builder.AddAttribute(38, "class", "blog-entry-meta-link");
                    builder.AddAttribute(39, "onclick", onNavigate);
                    builder.AddAttribute(40, "href", postUrl);
                    builder.AddContent(41, IsMetaDuelist ? "Created" : "Viết vào");
                    builder.AddContent(42, ": ");
                    // Two-digit day, then two-digit month, then four-digit year, separated by
                    // slashes.
                    builder.AddContent(43, post.CreateDate.ToString("dd/MM/yyyy"));
                    builder.CloseElement();
                    builder.AddMarkupContent(44, "\n                                ");
                    builder.OpenElement(45, "h2");
                    builder.AddAttribute(46, "class", "h5 blog-entry-title");
                    builder.OpenElement(47, "a");
                    builder.AddAttribute(48, "onclick", onNavigate);
                    builder.AddAttribute(49, "href", postUrl);
                    builder.AddContent(50, post.Title);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent(51, "\n                            ");
                    builder.OpenElement(52, "div");
                    builder.AddAttribute(53, "class", "blog-end-column");
                    builder.OpenElement(54, "a");
                    builder.AddAttribute(55, "class", "blog-entry-thumb shining-img mb-3");
                    builder.AddAttribute(56, "onclick", onNavigate);
                    builder.AddAttribute(57, "href", postUrl);
                    builder.OpenElement(58, "img");
                    builder.AddAttribute(59, "class", "img-fluid zoom");
                    builder.AddAttribute(60, "style", "border-radius: 8px;height: auto;width:100%;");
                    builder.AddAttribute(61, "src", _imageService.DecodeFileBlogUrl(ImageExtension.GetCDNLink(post.Image)));
                    builder.AddAttribute(62, "alt", post.Title);
                    builder.AddAttribute(63, "loading", "lazy");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(64, "\n                                ");
                    builder.OpenElement(65, "div");
                    builder.AddAttribute(66, "class", "d-flex justify-content-between mb-1");
                    builder.OpenElement(67, "div");
                    builder.AddAttribute(68, "class", "fs-sm text-muted pe-2 mb-2");
                    builder.AddContent(69, IsMetaDuelist ? "Category" : "Chủ đề");
                    builder.AddContent(70, ": ");
                    builder.OpenElement(71, "a");
                    builder.AddAttribute(72, "onclick", onNavigate);
                    // The category link points to /blog/category/ plus the category slug rather
                    // than to the post URL, but it still triggers Navigate.
                    builder.AddAttribute(73, "href", "/blog/category/" + post.BlogCategory.Slug);
                    builder.AddAttribute(74, "class", "blog-entry-meta-link");
                    builder.AddContent(75, post.BlogCategory.Name);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(76, "\n                                    ");
                    builder.OpenElement(77, "div");
                    builder.AddAttribute(78, "class", "fs-sm mb-2");
                    builder.OpenElement(79, "a");
                    builder.AddAttribute(80, "class", "blog-entry-meta-link text-nowrap");
                    builder.AddAttribute(81, "onclick", onNavigate);
                    builder.AddAttribute(82, "href", postUrl);
                    builder.AddMarkupContent(83, "<i class=\"ci-message\"></i>");
                    // Shows the size of the post's PostComments collection after the message icon.
                    builder.AddContent(84, post.PostComments.Count);
                    builder.CloseElement();
                    builder.AddMarkupContent(85, "\n                                        ");
                    builder.OpenElement(86, "a");
                    builder.AddAttribute(87, "class", "blog-entry-meta-link text-nowrap");
                    builder.AddAttribute(88, "onclick", onNavigate);
                    builder.AddAttribute(89, "href", postUrl);
                    builder.AddMarkupContent(90, "<i class=\"ci-eye\"></i>");
                    builder.AddContent(91, post.ViewCount);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(92, "\n                                ");
                    builder.OpenElement(93, "p");
                    builder.AddAttribute(94, "class", "fs-sm");
                    // The abstract is followed by a literal ellipsis and then the read-more link.
                    builder.AddContent(95, post.Abstract);
                    builder.AddContent(96, "... ");
                    builder.OpenElement(97, "a");
                    builder.AddAttribute(98, "onclick", onNavigate);
                    builder.AddAttribute(99, "href", postUrl);
                    builder.AddAttribute(100, "class", "blog-entry-meta-link fw-medium");
                    builder.AddContent(101, IsMetaDuelist ? "[Read more]" : "[Đọc thêm]");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                }
                // Closes the row of cards; the button row after it still sits inside the same
                // column.
                builder.CloseElement();
                builder.AddMarkupContent(102, "\n            ");
                builder.OpenElement(103, "div");
                builder.AddAttribute(104, "class", "row pt-2 pb-3 mx-n2");
                builder.OpenElement(105, "div");
                builder.AddAttribute(106, "class", "col p-0 text-center");
                builder.OpenElement(107, "a");
                builder.AddAttribute(108, "href", "/blog");
                // Creates its own callback because onNavigate exists only inside the loop.
                builder.AddAttribute(109, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Navigate));
                builder.AddAttribute(110, "class", "btn btn-primary");
                builder.AddContent(111, IsMetaDuelist ? "Check out all news" : "Xem tất cả tin tức");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Reached when not loading and the list is null or empty. This includes a caught
                // failure in GetData, which leaves the list as the empty list assigned before the
                // call.
                builder.OpenComponent<_404>(112);
                builder.CloseComponent();
            }
            // Rendered alongside whichever content branch ran, so the preloader overlays the page
            // while a link click is in progress.
            if (IsDownloading)
            {
                builder.OpenComponent<ShareLoading.Preloader>(113);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Toggles the flag rather than setting it: one click turns the preloader on and a second
        /// click before any reset turns it off. The navigation itself comes from each anchor's
        /// href. Apart from this method, only GetData clears the flag.
        /// </summary>
        public void Navigate()
        {
            if (IsDownloading)
            {
                IsDownloading = false;
            }
            else
            {
                IsDownloading = true;
            }
        }
        public async Task GetData()
        {
            // The first StateHasChanged shows the skeleton. The list is then emptied, and the
            // second render still shows the skeleton because _isLoading is true.
            _isLoading = true;
            StateHasChanged();
            BlogItemList = new();
            currentTime = DateTime.UtcNow;
            StateHasChanged();
            try
            {
                // If the service throws, the list stays empty and the browser-side
                // SomethingWentWrong function is invoked instead.
                BlogItemList = await _blogService.GetBlogsForGameplay();
                _isLoading = false;
            }
            catch (Exception)
            {
                await JSRuntime.InvokeVoidAsync("SomethingWentWrong");
            }
            // Runs after both success and a caught failure, so the skeleton disappears and any
            // preloader set by Navigate is cleared before the final render.
            _isLoading = false;
            IsDownloading = false;
            StateHasChanged();
        }
        protected override async Task OnInitializedAsync()
        {
            // Set before the first await, so even the first skeleton render and DisplayTitle use
            // the right language.
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // Registered before the data load so the framework can call Persist whenever it
            // persists state.
            this.persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);
            // Either outcome calls GetData, so in both cases the list comes from the blog service.
            if (ApplicationState.TryTakeFromJson<List<BlogPost>>(nameof(BlogItemList), out var restored))
            {
                await GetData();
            }
            else
            {
                await GetData();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Stores the list under the field's name through nameof, the same key TryTakeFromJson
        /// reads in OnInitializedAsync.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(nameof(BlogItemList), BlogItemList);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Explicit implementation, reachable only through IDisposable, which is how the framework
        /// disposes components.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
