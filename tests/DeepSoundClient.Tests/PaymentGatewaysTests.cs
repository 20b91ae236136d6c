/*
 * Checks that four payment helpers are refused without a licence. Each is called once, with no
 * reset between calls, and each must return status 404 and a string result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;

namespace DeepSoundClient.Tests;

public class PaymentGatewaysTests
{
    [Fact]
    public async Task PaymentsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";
        var data = new Dictionary<string, string> { ["amount"] = "10" };

        // One call of each file: each guard refuses before any request is sent
        var (linkStatus, link) = await RequestsAsync.Payments.PaymentLink("7", "cashfree", data, "INR", "Test");
        var (proStatus, pro) = await RequestsAsync.Payments.BuyPro("10", "hash", "USD", "street 1", "Ann");
        var (initStatus, init) = await RequestsAsync.Payments.InitializePaymentAsync("paypal", data);
        var (trackStatus, track) = await RequestsAsync.Payments.PurchaseTrackAsync("5", "3", "wallet");

        // The four statuses are compared as one array in call order, so one assertion covers every
        // call.
        Assert.Equal(new[] { 404, 404, 404, 404 }, new[] { linkStatus, proStatus, initStatus, trackStatus });
        // Assert.All runs the type check on every result and reports each one that is not a
        // string.
        Assert.All(new[] { link, pro, init, track }, answer => Assert.IsType<string>(answer));
    }
}
