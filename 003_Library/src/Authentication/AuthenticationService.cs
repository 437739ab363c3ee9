/*
 * Obtains and renews OAuth bearer tokens, keeps the current one in memory and adds it to outgoing
 * requests. Authenticate posts a password grant and Refresh posts a refresh grant. Both go through
 * ExecuteAndMap, which adds the client credentials, times and logs the call, maps the reply into
 * TokenData, and sorts failures into connection, authentication and server errors. On success the
 * new refresh token is saved in the credential store along with the username and password, and
 * CanAttemptRefresh later checks for them. Callers use IsAuthorizationFresh to decide whether to
 * refresh before calling AddAuthorizationHeader.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;
using Library.Common;
using Library.Infrastructure;
using Library.Users;
using RestSharp.Portable;

namespace Library.Authentication
{
    public sealed class AuthenticationService : IAuthenticationService
    {
        #region Fields

        private readonly IRestClient _restClient;
        private readonly ICredentialStore _credentialStore;
        private readonly IMapper _mapper;
        private readonly IAnalytics _apiLogger;
        private readonly IMessagingCenter _messagingCenter;

        /// <summary>
        /// A single stopwatch is restarted for each token request and gives the delay that goes to
        /// the analytics logger.
        /// </summary>
        private readonly Stopwatch _stopwatch;
        /// <summary>
        /// Held only in memory: it is null until Authenticate or Refresh succeeds, and null again
        /// after either clear method.
        /// </summary>
        private TokenData _tokenData;

        private const string AUTHORIZATION_KEY = "Authorization";
        private const string TOKEN_PREFIX = "Bearer ";
        private const string API_MAINTENANCE_MESSAGE = "API down for maintenance.";

        #endregion

        #region Constructor

        public AuthenticationService(
            IRestClient restClient,
            ICredentialStore credentialStore,
            IMapper mapper,
            IAnalytics apiLogger,
            IMessagingCenter messagingCenter)
        {
            _restClient = restClient;
            _credentialStore = credentialStore;
            _mapper = mapper;
            _apiLogger = apiLogger;
            _messagingCenter = messagingCenter;

            // The base address is set here and replaces whatever the injected client had, so every
            // request from this service goes to the token server.
            _restClient.BaseUrl = new Uri("https://oauth.scheduling.example");
            _stopwatch = new Stopwatch();
        }

        #endregion

        public bool CanAttemptRefresh()
        {
            StoredCredentials creds = _credentialStore.GetCredentials();
            // A refresh needs both a stored username and a stored refresh token; a missing store
            // entry yields false rather than throwing.
            return creds?.Username != null && creds.RefreshToken != null;
        }


        public async Task Authenticate(string username, string password)
        {
            var request = new RestRequest(Constants.Endpoints.GET_TOKEN, Method.POST);
            request.AddParameter(Constants.OAuthKeys.GRANT_TYPE, Constants.OAuthValues.GRANT_TYPE);
            request.AddParameter(Constants.OAuthKeys.SCOPE, Constants.OAuthValues.SCOPE);
            request.AddParameter(Constants.OAuthKeys.USERNAME, username);
            request.AddParameter(Constants.OAuthKeys.PASSWORD, password);

            // If this throws, nothing is saved and _tokenData keeps its previous value.
            _tokenData = await ExecuteAndMap(request, false);

            _credentialStore.SaveCredentials(new StoredCredentials
            {
                Username = username,
                Password = password,
                RefreshToken = _tokenData.RefreshToken
            });
        }

        public bool IsAuthorizationFresh()
        {
            if (_tokenData == null)
            {
                return false;
            }

            // The token must have at least 60 seconds left. For example, if it expires at 12:00:30
            // and it is now 12:00:00, only 30 seconds remain, so the result is false and the
            // caller should refresh.
            return _tokenData.ExpiresAt >= SystemTime.UtcNow().AddSeconds(60);
        }

        public async Task Refresh()
        {
            // Refresh reads storedCreds without a null check, so callers must confirm
            // CanAttemptRefresh first.
            StoredCredentials storedCreds = _credentialStore.GetCredentials();

            var request = new RestRequest(Constants.Endpoints.GET_TOKEN, Method.POST);
            request.AddParameter(Constants.OAuthKeys.GRANT_TYPE, Constants.OAuthValues.REFRESH);
            request.AddParameter(Constants.OAuthKeys.REFRESH_TOKEN, storedCreds.RefreshToken);

            _tokenData = await ExecuteAndMap(request, true);

            // Keeps the stored username and password and replaces only the refresh token with the
            // one just issued.
            _credentialStore.SaveCredentials(new StoredCredentials
            {
                Username = storedCreds.Username,
                Password = storedCreds.Password,
                RefreshToken = _tokenData.RefreshToken
            });
        }

        public void AddAuthorizationHeader(IRestRequest request)
        {
            // With no token held, the header is still added, carrying the prefix alone.
            request.AddHeader(AUTHORIZATION_KEY, TOKEN_PREFIX + _tokenData?.Token);
        }

        public void ClearAuthentication()
        {
            _credentialStore.ClearAuthentication();
            _tokenData = null;
        }

        public void ClearCredentials()
        {
            _credentialStore.ClearCredentials();
            _tokenData = null;
        }
        
        private async Task<TokenData> ExecuteAndMap(IRestRequest request, bool refreshing)
        {
            // Client id and secret are added here, so both grant types send them.
            request.AddParameter(Constants.OAuthKeys.CLIENT_ID, Constants.OAuthValues.CLIENT_ID);
            request.AddParameter(Constants.OAuthKeys.SECRET, Constants.OAuthValues.SECRET);

            _stopwatch.Restart();
            IRestResponse<AuthenticationResponseDto> response;
            try
            {
                _apiLogger.LogApiCall(request.Resource, null);

                response = await _restClient.Execute<AuthenticationResponseDto>(request);

                _stopwatch.Stop();

                // This throw is caught by the catch below; its message matches the maintenance
                // check, so an empty reply is treated as an authentication failure.
                if (response.Data == null)
                {
                    throw new Exception(API_MAINTENANCE_MESSAGE);

                }
            }
            catch (Exception e)
            {
                _stopwatch.Stop();

                var we = e as WebException;
                // A WebException with no response means no reply arrived from the server, so the
                // user is asked to check the connection.
                if (we != null && we.Response == null)
                {
                    _apiLogger.LogApiError(request.Resource, null, we.Message);

                    throw new Exception("Please check your internet connection and try again.");
                }

                // A message mentioning 400, or the empty-reply case, drops the stored
                // authentication and the token. It then broadcasts the failure so listeners can
                // react, and raises AuthenticationException.
                if (e.Message.Contains("400") || e.Message.Contains(API_MAINTENANCE_MESSAGE))
                {
                    ClearAuthentication();

                    _apiLogger.LogApiError(refreshing ? "Refresh authentication" : "Authenticate", null, e.ToString());

                    _messagingCenter.Send(this, Constants.MessageKeys.AUTHENTICATION_FAILURE);

                    throw new AuthenticationException(e);

                }

                // Any other failure is logged with the delay flagged as an error and rethrown as a
                // generic exception that has the server-error prefix before the original message.
                _apiLogger.LogApiDelay(request.Method + " " + request.Resource, _stopwatch.ElapsedMilliseconds, true);
                _apiLogger.LogApiError(refreshing ? "Refresh authentication" : "Authenticate", null, e.ToString());

                throw new Exception(Constants.SERVER_ERROR_APOLOGY_PREFIX + e.Message);
            }

            _stopwatch.Stop();
            _apiLogger.LogApiDelay(request.Method + " " + request.Resource, _stopwatch.ElapsedMilliseconds, false);

            // Mapping runs through TokenDataMapperProfile, which builds TokenData with its
            // constructor so the expiry is counted from now.
            return _mapper.Map<AuthenticationResponseDto, TokenData>(response.Data);
        }
    }
}
