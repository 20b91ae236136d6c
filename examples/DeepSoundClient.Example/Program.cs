/*
 * Example console entry point. With at least two arguments it passes the first two to
 * InitializeDeepSound.Initialize; otherwise it skips initialization. It then sets an access token
 * and prints the status and result of one GetOptionsAsync call.
 */
using System;
using System.Threading.Tasks;
using DeepSoundClient;

// Usage: dotnet run --project examples/DeepSoundClient.Example [licenceData packageName [accessToken]]
public static class Program
{
    public static async Task Main(string[] args)
    {
        if (args.Length >= 2)
            InitializeDeepSound.Initialize(args[0], args[1], true, false);

        Current.AccessToken = args.Length >= 3 ? args[2] : "your-access-token";

        var (status, result) = await Current.GetOptionsAsync();
        Console.WriteLine($"GetOptionsAsync: {status} {result}");
    }
}
