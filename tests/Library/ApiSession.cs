/*
 * Builds a library-level session against the API server running in this process. StartServer
 * launches it on a free port and publishes its address through the process-wide API_BASE_URL
 * variable, so it must run before any client call; the constructor then wires an
 * AuthenticationService and a REST client that share one mapper, analytics sink and messenger.
 * SignedIn goes one step further and authenticates the seeded official. DisposeAsync clears the
 * variable and then stops and disposes the server. Credentials and Messages are exposed so tests
 * can inspect what the library stored and sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Library.Accounts;
using Library.Authentication;
using Library.Blocks;
using Library.Common;
using Library.Contacts;
using Library.Games;
using Library.Inbox;
using Library.Notifications;
using Library.Users;
using Microsoft.AspNetCore.Builder;
using RestSharp.Portable.WebRequest;

namespace Tests.Library
{
    /// <summary>
    /// Starts the backend stand-in in this process on a free loopback port, points API_BASE_URL at
    /// it and joins the library's services as the app's Bootstrapper does, with in-memory stand-ins
    /// for the device's credential store, analytics and messaging.
    /// </summary>
    public sealed class ApiSession : IAsyncDisposable
    {
        /// <summary>
        /// The seeded official's sign-in, used by SignedIn.
        /// </summary>
        public const string Username = "jordan.reyes@example.com";
        public const string Password = "whistle123";

        private readonly WebApplication _server;

        public CredentialStore Credentials { get; } = new CredentialStore();
        public Messenger Messages { get; } = new Messenger();
        public AuthenticationService Authentication { get; }
        public UserService Users { get; }

        private ApiSession(WebApplication server)
        {
            _server = server;
            var mapper = NewMapper();
            var analytics = new Analytics();
            // Both clients share one mapper, analytics sink and messenger; UserService reaches the
            // server only through the REST client built on Authentication.
            Authentication = new AuthenticationService(new RestClient(), Credentials, mapper, analytics, Messages);
            var rest = new CyretixRestClient(new RestClient(), Authentication, mapper, analytics, Messages);
            Users = new UserService(rest);
        }

        public static async Task<ApiSession> Start(params string[] serverArgs)
        {
            return new ApiSession(await StartServer(serverArgs));
        }

        /// <summary>Starts the backend stand-in on a free loopback port and points API_BASE_URL at it.</summary>
        public static async Task<WebApplication> StartServer(params string[] serverArgs)
        {
            // Port 0 lets the operating system choose a free port; logging at Warning keeps test
            // output short; extra server arguments come after these defaults.
            var server = CyretixApi.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }
                .Concat(serverArgs).ToArray());
            await server.StartAsync();
            // Urls is read after StartAsync, so it carries the port actually bound rather than 0.
            Environment.SetEnvironmentVariable("API_BASE_URL", server.Urls.First());
            return server;
        }

        /// <summary>The mapper as the app's composition root builds it, from the Library's profiles.</summary>
        public static global::Library.Infrastructure.Mapper NewMapper()
        {
            return new global::Library.Infrastructure.Mapper(new Profile[]
            {
                new UserMapperProfile(), new GamesMapperProfile(), new ContactsMapperProfile(), new TokenDataMapperProfile(),
                new CommonMapperProfile(), new AccountsMapperProfile(), new BlocksMapperProfile(), new NotificationsMapperProfile(),
                new InboxMapperProfile(),
            });
        }

        /// <summary>Starts a server and signs the first seeded official in.</summary>
        public static async Task<ApiSession> SignedIn(params string[] serverArgs)
        {
            var session = await Start(serverArgs);
            await session.Authentication.Authenticate(Username, Password);
            return session;
        }

        public async ValueTask DisposeAsync()
        {
            // The address is cleared before the server stops, so no later client is pointed at a
            // stopped server.
            Environment.SetEnvironmentVariable("API_BASE_URL", null);
            await _server.StopAsync();
            await _server.DisposeAsync();
        }

        public sealed class CredentialStore : ICredentialStore
        {
            public StoredCredentials Stored { get; private set; }
            public StoredCredentials GetCredentials() => Stored;
            public void SaveCredentials(StoredCredentials credsToStore) => Stored = credsToStore;
            /// <summary>
            /// Clearing authentication keeps only the username and drops everything else; with
            /// nothing stored it stays null.
            /// </summary>
            public void ClearAuthentication() => Stored = Stored == null ? null : new StoredCredentials { Username = Stored.Username };
            public void ClearCredentials() => Stored = null;
        }

        public sealed class Messenger : IMessagingCenter
        {
            public List<string> Sent { get; } = new List<string>();
            /// <summary>
            /// Messages are only recorded, in order; subscriptions are ignored, so no callback ever
            /// runs.
            /// </summary>
            public void Send<TSender>(TSender sender, string message) where TSender : class => Sent.Add(message);
            public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class { }
        }

        private sealed class Analytics : IAnalytics
        {
            /// <summary>
            /// Every analytics call does nothing.
            /// </summary>
            public void LogApiDelay(string resource, long waitTimeMs, bool withError = false) { }
            public void LogApiCall(string resource, string body) { }
            public void LogApiError(string resource, string body, string error) { }
            public void LogView(string pageTitle) { }
            public void LogUserAction(string eventType, string eventDescription, int value = 0) { }
            public void LogStartupCrash(Exception exception) { }
            public void LogAppDelay(string taskName, long waitTimeMs) { }
        }
    }
}
