using Licensing;
using Taldelor.Key.Server;
using Xunit;

namespace Program.Tests.Licensing3;

public class KeyServerTests
{
    // The server reads its settings (port included) from files under the key location, which is
    // not found here: neither the server nor its listener starts, and a client lock request is
    // refused while it is built, since the request's element name is a hidden string.
    [Fact]
    public void ServerDoesNotStartAndLockRequestIsRefused()
    {
        Assert.Contains("CommonConfig.GetKeyLocation", Assert.Throws<NullReferenceException>(() => BaseKeyServer.Start()).StackTrace);
        Assert.Contains("CommonConfig.GetKeyLocation", Assert.Throws<NullReferenceException>(() => new KeyListener()).StackTrace);

        var client = new global::Licensing3.KeyClient();
        var error = Assert.Throws<NullReferenceException>(() => client.Store(new ClientInfo(), "program", 2024, "1.0", new List<int> { 1 }));
        Assert.Contains("KeyClient.CreateRequest", error.StackTrace);
        Assert.Throws<NullReferenceException>(() => client.Contains(null, 1));
    }

    // Sessions are told apart by IP address and session id only; users by exact name.
    [Fact]
    public void SessionsAndUsersAreFoundByTheirKeys()
    {
        var sessions = new KeySessionList();
        var session = new KeySession(new ClientInfo("host", "10.0.0.5", "1", "domain", "user"), 7);
        sessions.AddSession(session);
        Assert.Same(session, sessions.FindSession(new KeySession(new ClientInfo("other", "10.0.0.5", "1", "x", "y"), 9)));
        Assert.Null(sessions.FindSession(new KeySession(new ClientInfo("host", "10.0.0.5", "2", "domain", "user"), 7)));

        session.Users().AddUser(new ConnectedUser("A", "host"));
        Assert.True(session.Users().ContainsUser("A"));
        Assert.False(session.Users().ContainsUser("a"));
        session.Users().RemoveUser(session.Users().FindUser("A"));
        Assert.Equal(0, session.Users().Count());
    }
}
