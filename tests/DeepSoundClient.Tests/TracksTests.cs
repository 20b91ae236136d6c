/*
 * Checks that ten track helpers are refused without a licence. Each is called once before and once
 * after Methods.ResetErrorState, and must return status 404 with a string result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class TracksTests
{
    [Fact]
    public async Task TracksRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // Each file's first guard (connected flag, network, session), then the licence guard behind it
        for (var pass = 0; pass < 2; pass++)
        {
            AssertRefused(await RequestsAsync.Tracks.GetTracksByGenres("0", "0", "3"));
            AssertRefused(await RequestsAsync.Tracks.DeleteModeTrack("5"));
            AssertRefused(await RequestsAsync.Tracks.GetSpotlightTracks("10"));
            AssertRefused(await RequestsAsync.Tracks.PostTrackValuesAsync("a", "b"));
            AssertRefused(await RequestsAsync.Tracks.GetTracks("5", true));
            AssertRefused(await RequestsAsync.Tracks.ConvertToTrack("https://deepsound.example/a.mp3"));
            AssertRefused(await RequestsAsync.Tracks.HideShowTrack("5", "track", true));
            // The last argument is an empty string, and the call must still come back as a refusal
            // rather than throw.
            AssertRefused(await RequestsAsync.Tracks.SubmitTrack("5", "name", "a.mp3", "a.png", "text", "tag", "1", "0", "0", "0", "1", ""));
            AssertRefused(await RequestsAsync.Tracks.AddTrack("7", true));
            AssertRefused(await RequestsAsync.Tracks.EditTrackAsync("7", new Dictionary<string, string> { ["title"] = "name" }));

            // After this reset, the second pass repeats all ten calls and expects the same refusal
            // from each.
            Methods.ResetErrorState();
        }
    }
}
