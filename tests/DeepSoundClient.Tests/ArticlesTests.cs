/*
 * Checks that article calls refuse without a licence. The article list, a single article and
 * comment deletion answer 404. Creating and fetching comments answer 400 with "Error in :
 * API_Request --->" text. The test also confirms that DE.Js stays empty and that the server key
 * stays null after these calls.
 */
using System.Threading.Tasks;
using DeepSoundClient.Core;
using DeepSoundClient.Requests;
using Xunit;

namespace DeepSoundClient.Tests;

public class ArticlesTests
{
    [Fact]
    public async Task ArticlesRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        var (listStatus, list) = await RequestsAsync.Articles.GetArticlesTask("10", "0");
        Assert.Equal(404, listStatus);
        Assert.IsType<string>(list);

        var (articleStatus, article) = await RequestsAsync.Articles.GetArticleByIdAsync("3");
        Assert.Equal(404, articleStatus);
        Assert.StartsWith("Error ", Assert.IsType<string>(article));

        // The article service file's own refusal code is 400 with its error text
        var (commentStatus, comment) = await RequestsAsync.Articles.CreateCommentsAsync("3", "nice");
        // Unlike the other article calls, comment create and fetch refuse with 400, so a 404 check
        // here would fail.
        Assert.Equal(400, commentStatus);
        Assert.StartsWith("Error in : API_Request --->", Assert.IsType<string>(comment));

        var (fetchStatus, fetch) = await RequestsAsync.Articles.GetCommentsAsync("3", "20", "0");
        Assert.Equal(400, fetchStatus);
        Assert.StartsWith("Error in : API_Request --->", Assert.IsType<string>(fetch));

        // After every call above, nothing has filled DE.Js or the server key.
        Assert.True(string.IsNullOrEmpty(DE.Js));
        Assert.Null(InitializeDeepSound.ServerKey);
    }

    [Fact]
    public async Task ValidSessionStillRefusesWithoutTheLicence()
    {
        // The session is reset to valid first, so the delete refusal cannot come from an invalid
        // session state.
        Methods.ResetErrorState();

        var (deleteStatus, delete) = await RequestsAsync.Articles.DeleteCommentsArticlesTask("9");
        Assert.Equal(404, deleteStatus);
        Assert.IsType<string>(delete);
    }
}
