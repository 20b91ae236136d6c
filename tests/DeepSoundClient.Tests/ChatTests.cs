/*
 * Checks that conversation listing, message sending and the three comment calls each answer 404
 * and a string when no licence is verified. A token is set in each test, so a missing login token
 * cannot be the cause.
 */
using System.Threading.Tasks;
using DeepSoundClient.Requests;
using Xunit;

namespace DeepSoundClient.Tests;

public class ChatTests
{
    [Fact]
    public async Task ChatRefusesWithoutLicence()
    {
        Current.AccessToken = "token";

        var (listStatus, list) = await RequestsAsync.Chat.GetConversationListAsync("7", "1", "15");
        Assert.Equal(404, listStatus);
        Assert.IsType<string>(list);

        var (sendStatus, send) = await RequestsAsync.Chat.SendMessageChatAsync("7", "[]");
        Assert.Equal(404, sendStatus);
        Assert.IsType<string>(send);
    }

    [Fact]
    public async Task CommentsRefuseWithoutLicence()
    {
        Current.AccessToken = "token";

        var (addStatus, add) = await RequestsAsync.Comments.AddCommentAsync("3", true);
        Assert.Equal(404, addStatus);
        Assert.IsType<string>(add);

        var (createStatus, create) = await RequestsAsync.Comments.CreateCommentAsync("3", "50", "nice");
        Assert.Equal(404, createStatus);
        Assert.IsType<string>(create);

        // The empty third argument is refused the same way as the other comment calls.
        var (postStatus, post) = await RequestsAsync.Comments.CreateComment("3", "nice", "");
        Assert.Equal(404, postStatus);
        Assert.IsType<string>(post);
    }
}
