/*
 * Checks that five payment helpers are refused without a licence. Each is called twice with
 * Methods.ResetErrorState between the passes, and every call must return status 404 and a string
 * result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class PaymentsTests
{
    [Fact]
    public async Task PaymentsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // Each file's first guard (session, network), then the licence guard behind it
        for (var pass = 0; pass < 2; pass++)
        {
            AssertRefused(await RequestsAsync.Payments.ProcessPaysWhenLinkingPost("1", "paypal", "USD"));
            AssertRefused(await RequestsAsync.Payments.OcRequestTx("request", "value"));
            AssertRefused(await RequestsAsync.Payments.CashFreeAsync("10", "pro", "1", "data"));
            AssertRefused(await RequestsAsync.Payments.WithdrawalRequestAsync(new Dictionary<string, string> { ["paypal_email"] = "a@b.c" }, "paypal"));
            AssertRefused(await RequestsAsync.Payments.BuyProSeller("1", "paypal", "10"));

            // The second pass repeats the same five calls after this reset and expects the same
            // refusal.
            Methods.ResetErrorState();
        }
    }
}
