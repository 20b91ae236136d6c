using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace DeepSoundClient.Tests;

/// <summary> A request's own refusal without a licence: 404 and an error text </summary>
internal static class Refusal
{
    /// <summary>
    /// A 404 alone is not enough: the result must also be a plain string, not a parsed response.
    /// </summary>
    internal static void AssertRefused((int Status, object Result) answer)
    {
        Assert.Equal(404, answer.Status);
        Assert.IsType<string>(answer.Result);
    }

    /// <summary>
    /// Each task started when the array was built; this loop only awaits and checks them in order.
    /// </summary>
    internal static async Task AssertRefused(IEnumerable<Task<(int, object)>> calls)
    {
        foreach (var call in calls)
            AssertRefused(await call);
    }
}
