using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class CommonTests
{
    [Fact]
    public async Task CommonRefusesWithoutLicence()
    {
        Current.AccessToken = "token";

        // one call of each Common file: each checks the licence before it builds a request
        await AssertRefused(new Task<(int, object)>[]
        {
            RequestsAsync.Common.DeleteFile("audio", "upload/audio/a.mp3"),
            RequestsAsync.Common.GetTrendingAsync("0", "10", "rock"),
            RequestsAsync.Common.ContactAsync("Ann", "ann@example.com", "Hello"),
            RequestsAsync.Common.Common_Report("7", "spam"),
            RequestsAsync.Common.FetchNotificationsAsync(),
        });
    }

    [Fact]
    public async Task CallsWithoutTheirOwnCheckStillReachNoSite()
    {
        Current.AccessToken = "token";

        // these post at once: the client and the site address come only from the licence
        await AssertRefused(new Task<(int, object)>[]
        {
            RequestsAsync.Common.DeleteVideo("7"),
            RequestsAsync.Common.Checkout("PAY-1"),
            RequestsAsync.Common.GetReferrals(),
        });
    }
}
