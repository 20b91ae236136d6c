/*
 * Checks that the event and advertise request helpers are refused without a licence, each call
 * returning status 404 and a string result. Each test sets the shared access token. It then runs
 * every helper twice, calling Methods.ResetErrorState between the passes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class EventTests
{
    [Fact]
    public async Task EventsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // Each file's first guard (session, network), then the licence guard behind it
        for (var pass = 0; pass < 2; pass++)
        {
            // Each call is checked on its own, so the test fails at the first helper that returns
            // another status or a non-string result.
            AssertRefused(await RequestsAsync.Event.CreateEvent(new Dictionary<string, string> { ["name"] = "Live" }, "cover.jpg", "pane.png"));
            AssertRefused(await RequestsAsync.Event.CreateEventPayment("5"));
            AssertRefused(await RequestsAsync.Event.DownloadTicket("9"));
            AssertRefused(await RequestsAsync.Event.GetEvent("5"));
            AssertRefused(await RequestsAsync.Event.SendTicket("5", "ticket"));

            // Runs between the passes, so each helper is refused once before this reset and once
            // after it.
            Methods.ResetErrorState();
        }
    }

    [Fact]
    public async Task AdvertiseRefusesWithoutLicence()
    {
        Current.AccessToken = "token";

        for (var pass = 0; pass < 2; pass++)
        {
            AssertRefused(await RequestsAsync.Advertise.AddAdvertiseAsync("ad", "1", "all", "https://deepsound.example/ad", "media", "click", "2026-01-01"));
            AssertRefused(await RequestsAsync.Advertise.GetAdvertiseListAsync("all"));
            AssertRefused(await RequestsAsync.Advertise.CreateAsync(new Dictionary<string, string> { ["name"] = "ad" }, "ad.png", "image"));
            AssertRefused(await RequestsAsync.Advertise.DeleteAsync("3"));

            Methods.ResetErrorState();
        }
    }
}
