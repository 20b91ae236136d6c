/*
 * Checks that the playlist and product helpers are refused without a licence. Each test sets the
 * shared access token and runs every helper twice, with Methods.ResetErrorState between the
 * passes. Every call must come back with status 404 and a string result, as checked by
 * Refusal.AssertRefused.
 */
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;
using static DeepSoundClient.Tests.Refusal;

namespace DeepSoundClient.Tests;

public class PlaylistTests
{
    [Fact]
    public async Task PlaylistsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // Each file's first guard (network, session), then the licence guard behind it
        for (var pass = 0; pass < 2; pass++)
        {
            AssertRefused(await RequestsAsync.Playlist.AddNewPlaylist("mix"));
            AssertRefused(await RequestsAsync.Playlist.AddAudioToPlaylist("1", "2"));
            AssertRefused(await RequestsAsync.Playlist.CreatePlaylist("mix", "songs", "cover.jpg"));
            AssertRefused(await RequestsAsync.Playlist.DeletePlaylist("1"));
            AssertRefused(await RequestsAsync.Playlist.AddTrackToPlaylist("1", "2", "add"));

            // The loop bound of two means each playlist helper is called once before this reset
            // and once after it.
            Methods.ResetErrorState();
        }
    }

    [Fact]
    public async Task ProductsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        // The machine check of RequestsAsync.Product.Edit.cs refuses on any machine without a licence
        for (var pass = 0; pass < 2; pass++)
        {
            // The eight product calls share one pass, so a single helper that is not refused fails
            // the whole test.
            AssertRefused(await RequestsAsync.Product.CreateProduct("song", "text", "5", "1", "here", "digital", "1", "USD"));
            AssertRefused(await RequestsAsync.Product.AddToCart("1", "add"));
            AssertRefused(await RequestsAsync.Product.HideProduct("1"));
            AssertRefused(await RequestsAsync.Product.Create("product", "post_comments"));
            AssertRefused(await RequestsAsync.Product.Get("product"));
            AssertRefused(await RequestsAsync.Product.Delete("product", "1"));
            AssertRefused(await RequestsAsync.Product.EditProduct("1", "1", "5", "text", "song", "0", "1"));
            AssertRefused(await RequestsAsync.Product.ViewProducts("1"));

            // Clears error state so the second pass repeats all eight product calls after the
            // reset.
            Methods.ResetErrorState();
        }
    }
}
