using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class UserTests
{
    [Fact]
    public async Task UserRefusesWithoutLicence()
    {
        Current.AccessToken = "token";

        // one call of each User file: each guard refuses before a request is sent
        await AssertRefused(new Task<(int, object)>[]
        {
            RequestsAsync.User.UpdateProfileDetailsAsync("Ann", "Lee", "Paris"),
            RequestsAsync.User.GetUserData(),
            RequestsAsync.User.UpdateUserData("profile", new Dictionary<string, string> { ["about"] = "Hi" }),
            RequestsAsync.User.SearchForUsersAsync("ann", "users"),
            RequestsAsync.User.FollowUser("7", "follow"),
            RequestsAsync.User.SelectedGenresFollowing("3", "follow"),
        });
    }

    [Fact]
    public async Task ValidSessionStillRefusesWithoutTheLicenceSiteValue()
    {
        Current.AccessToken = "token";
        // Clearing the error state first moves these calls past the session flag to the licence
        // site check.
        Methods.ResetErrorState();

        // past the session flag, the site value must come from the licence store, which has none
        await AssertRefused(new Task<(int, object)>[]
        {
            RequestsAsync.User.UpdateImage("avatar.jpg"),
            RequestsAsync.User.UpdateUsernameAsync("ann", "secret", "secret"),
        });

        // A refused call leaves ServerKey unset.
        Assert.Null(InitializeDeepSound.ServerKey);
    }
}
