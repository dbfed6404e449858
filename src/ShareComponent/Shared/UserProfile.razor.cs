/*
 * Shows one user's profile. It restores the profile from persisted component state when an earlier
 * render saved it, and otherwise loads it from the user service. Each time parameters are set, it
 * works out from the current URI whether the page is served as the meta-duelist site, which picks
 * English or Vietnamese for the page title and description. A persisting callback writes the
 * loaded profile back under a key built from UserId, so the next render can reuse it instead of
 * fetching again.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class UserProfile : ComponentBase,IDisposable
    {
        [Parameter]
        public Guid UserId { get; set; }
        /// <summary>
        /// Starts as an empty profile so the markup has an object to bind before loading ends.
        /// </summary>
        public CustomUserProfile User = new CustomUserProfile();
        public bool IsLoading = false;
        [Inject]
        private PersistentComponentState ApplicationState { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IImageService _imageService { get; set; }
        [Inject]
        private IUserService _userService { get; set; }
        public bool IsMetaDuelist = false;
        public string Title = "";

        /// <summary>
        /// Heading for the titles section: English on the meta-duelist site, Vietnamese otherwise.
        /// </summary>
        public string DisplayTitle
        {
            get
            {
                if (!IsMetaDuelist)
                    return "Các danh hiệu đạt được";
                return "Titles achieved";
            }
        }
        public string Description = "";
        private PersistingComponentStateSubscription persistingSubscription;
        /// <summary>
        /// Runs when component state is persisted and saves the current User under Key, which
        /// OnParametersSetAsync later reads back.
        /// </summary>
        private Task Persist()
        {
            ApplicationState.PersistAsJson(Key, User);

            return Task.CompletedTask;
        }
        /// <summary>
        /// The key changes with UserId, so saved state is only reused for the same user.
        /// </summary>
        public string Key { get { return $"ProfilePage-{UserId}"; } }

        protected override async Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            IsLoading = true;
            StateHasChanged();
            // Drops the earlier registration before adding a new one, so repeated parameter
            // changes leave only one persisting callback on this instance.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();

            // Taking the entry consumes it. A hit skips the service call but still rebuilds Title
            // and Description from the restored profile.
            if (ApplicationState.TryTakeFromJson<CustomUserProfile>(Key, out var profile))
            {
                User = profile;
                if (IsMetaDuelist)
                {
                    // Example: Name "An" with Rank "--" gives "Duelist An", and with Rank "5"
                    // gives "Duelist An | Rank 5".
                    Title = "Duelist " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                    Description = "Duelist information " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                }
                else
                {
                    Title = "Bài thủ " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                    Description = "Thông tin chi tiết bài thủ " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                }
            }
            else
            {
                await GetData();
            }

            IsLoading = false;

            StateHasChanged();
        }

        public async Task GetData()
        {
            User = await _userService.GetUserProfile(UserId);
            // When no profile comes back, the page redirects to the 404 route and Title and
            // Description keep their previous values.
            if (User == null)
                NavigationManager.NavigateTo("/404");
            else
            {
                if (IsMetaDuelist)
                {
                    Title = "Duelist " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                    Description = "Duelist information " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                }
                else
                {
                    Title = "Bài thủ " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                    Description = "Thông tin chi tiết bài thủ " + User.Name + (User.Rank == "--" ? "" : " | Rank " + User.Rank);
                }
            }
        }

        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
