/*
 * Sends every API request through one client. Each call first makes sure authentication is fresh,
 * then times and logs the call. The call turns transport failures into user-facing exceptions and
 * retries once on a 401. The public Execute methods map a business object to a request DTO and
 * send it, then map the response DTO back. Most of them also reject any response whose body does
 * not report success. Token refresh is guarded by an interlocked flag shared by all concurrent
 * calls on this instance, so only one refresh runs at a time and the other calls wait for it to
 * finish.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Library.Authentication;
using Library.Infrastructure;
using RestSharp.Portable;

#endregion

namespace Library.Common
{
    /// <summary>
    /// Wrapper around RestSharp.Portable's IRestClient to provide simpler single method requests
    /// for all CYRETIX RESTful requests by validating and inspecting responses
    /// and provide descriptive success or failure messages.
    /// </summary>
    public sealed class CyretixRestClient : ICyretixRestClient
    {
        private readonly IRestClient _restClient;
        private readonly IAuthenticationService _authenticationService;
        private readonly IMapper _mapper;
        private readonly IAnalytics _apiLogger;
        private readonly IMessagingCenter _messagingCenter;
        /// <summary>
        /// Holds 0 when idle and 1 while one caller is checking or refreshing authentication. It is
        /// only set through Interlocked.Exchange.
        /// </summary>
        private int _isRefreshing;

        public CyretixRestClient(IRestClient restClient, IAuthenticationService authenticationService, IMapper mapper, IAnalytics apiLogger,
            IMessagingCenter messagingCenter)
        {
            _restClient = restClient;
            _authenticationService = authenticationService;
            _mapper = mapper;
            _apiLogger = apiLogger;
            _messagingCenter = messagingCenter;
            // The base address is set once here, so every uri passed to the Execute methods is
            // resolved relative to it.
            _restClient.BaseUrl = new Uri("https://mobileapi.selvobex.com");
        }

        /// <summary>
        /// GET, then require a successful body, then map the DTO to the business type.
        /// </summary>
        public async Task<TRespBo> ExecuteGet<TRespDto, TRespBo>(string uri) where TRespDto : CyretixResponseDto
        {
            var getRequest = new RestRequest(uri);
            var response = await ExecuteAndValidate<TRespDto>(getRequest);
            return _mapper.Map<TRespDto, TRespBo>(response);
        }

        public async Task ExecutePost<TReqBo, TReqDto>(string uri, TReqBo requestBody)
        {
            var postRequest = new RestRequest(uri, Method.POST);
            // The business object is mapped to its DTO before it is attached, so the DTO shape is
            // what the server receives.
            postRequest.AddBody(_mapper.Map<TReqBo, TReqDto>(requestBody));
            await ExecuteAndValidate<CyretixResponseDto>(postRequest);
        }

        public async Task<TRespBo> ExecutePost<TReqBo, TReqDto, TRespDto, TRespBo>(string uri, TReqBo requestBody)
            where TRespDto : CyretixResponseDto
        {
            var postRequest = new RestRequest(uri, Method.POST);
            postRequest.AddBody(_mapper.Map<TReqBo, TReqDto>(requestBody));
            var response = await ExecuteAndValidate<TRespDto>(postRequest);
            return _mapper.Map<TRespDto, TRespBo>(response);
        }

        /// <summary>
        /// Skips the IsSuccess check, for endpoints whose response does not derive from
        /// CyretixResponseDto.
        /// </summary>
        public async Task<TRespBo> ExecuteGetWithNonCyretixResponse<TRespDto, TRespBo>(string uri)
        {
            var getRequest = new RestRequest(uri);
            var response = await Execute<TRespDto>(getRequest);
            // No success check here: whatever Data holds goes straight to the mapper.
            return _mapper.Map<TRespDto, TRespBo>(response.Data);
        }

        /// <summary>
        /// For endpoints that answer with a bare boolean instead of an CyretixResponseDto; a false
        /// answer is logged and then thrown.
        /// </summary>
        public async Task ExecutePostWithBoolResponse<TReqBo, TReqDto>(string uri, TReqBo requestBody)
        {
            var request = new RestRequest(uri, Method.POST);
            request.AddBody(_mapper.Map<TReqBo, TReqDto>(requestBody));
            var response = await Execute<bool>(request);
            // A false Data value is logged together with the sent body, then raised as an
            // exception with no message.
            if (!response.Data)
            {
                _apiLogger.LogApiError(request.Resource,
                    request.Parameters.Find(ParameterType.RequestBody,
                        "body").FirstOrDefault()?.ToString(), "Response was false.");
                throw new Exception();
            }
        }

        public async Task<TRespBo> ExecutePost<TRespDto, TRespBo>(string uri) where TRespDto : CyretixResponseDto
        {
            var postRequest = new RestRequest(uri, Method.POST);
            // An empty object is attached as the body of this POST.
            postRequest.AddBody(new object());
            var response = await ExecuteAndValidate<TRespDto>(postRequest);
            return _mapper.Map<TRespDto, TRespBo>(response);
        }

        /// <summary>
        /// Runs the request and returns the body only when IsSuccess is true. Otherwise it logs the
        /// resource, the body and the server message, and throws.
        /// </summary>
        private async Task<TRespDto> ExecuteAndValidate<TRespDto>(IRestRequest request) where TRespDto : CyretixResponseDto
        {
            var response = await Execute<TRespDto>(request);

            var body = response.Data;

            // An empty or unreadable body counts as a failure.
            if (body?.IsSuccess != true)
            {
                _apiLogger.LogApiError(request.Resource,
                    request.Parameters.Find(ParameterType.RequestBody,
                        "body").FirstOrDefault()?.ToString(), body?.Message);
                // The server's message, possibly empty, follows a fixed apology prefix so that
                // callers can show it directly.
                throw new Exception(Constants.SERVER_ERROR_APOLOGY_PREFIX + body?.Message);
            }

            return body;
        }

        /// <summary>
        /// Attempts to refresh authentication if needed.
        ///     We need to ensure this is thread safe because:
        ///         CYRETIX API will invalidate refresh token if we perform multiple refreshes in parallel.
        /// </summary>
        private async Task<IRestResponse<TRespDto>> Execute<TRespDto>(IRestRequest request, bool isRetry = false)
        {
            // Authentication is settled before the stopwatch starts, so any time spent waiting on
            // a refresh is not counted in the logged delay.
            await ThreadSafeAssureAuthenticationReady(request);

            IRestResponse<TRespDto> restResponse;
            // One stopwatch per call, so overlapping calls on this client time only themselves.
            var stopwatch = new Stopwatch();

            try
            {
                // Only a request-body parameter named "body" is logged, and nothing is logged when
                // the request has none.
                _apiLogger.LogApiCall(request.Resource,
                    request.Parameters.Find(ParameterType.RequestBody,
                        "body").FirstOrDefault()?.ToString());
                stopwatch.Restart();
                restResponse = await _restClient.Execute<TRespDto>(request);
            }
            catch (Exception e)
            {
                stopwatch.Stop();

                // An authentication failure clears the stored credentials and broadcasts
                // AUTHENTICATION_FAILURE so listeners can react. It then rethrows the original
                // exception.
                if (e is AuthenticationException)
                {
                    _authenticationService.ClearAuthentication();
                    _apiLogger.LogApiDelay($"{request.Method} {request.Resource}", stopwatch.ElapsedMilliseconds, false);
                    _messagingCenter.Send(this, Constants.MessageKeys.AUTHENTICATION_FAILURE);
                    throw;
                }

                if (e is WebException wex)
                {
                    stopwatch.Stop();
                    // A web error with no response means the server was never reached, so the user
                    // is asked to check the connection.
                    if (wex.Response == null)
                    {
                        _apiLogger.LogApiDelay($"{request.Method} {request.Resource}", stopwatch.ElapsedMilliseconds, true);
                        _apiLogger.LogApiError(request.Resource,
                            request.Parameters.Find(ParameterType.RequestBody,
                                "body").FirstOrDefault()?.ToString(), wex.ToString());
                        throw new Exception("Please check your internet connection and try again.");
                    }


                    // A 401 is detected from the message text. On the first one, a refresh is
                    // tried if allowed and the request is sent once more with isRetry set. If that
                    // second attempt also gets a 401, the credentials are cleared, the failure is
                    // broadcast and an AuthenticationException is thrown.
                    if (wex.Message.Contains("401"))
                    {
                        if (_authenticationService.CanAttemptRefresh())
                        {
                            await ThreadSafeAssureAuthenticationReady(request);
                        }

                        if (!isRetry)
                        {
                            return await Execute<TRespDto>(request, true);
                        }

                        _authenticationService.ClearAuthentication();
                        _messagingCenter.Send(this, Constants.MessageKeys.AUTHENTICATION_FAILURE);
                        throw new AuthenticationException();
                    }

                    // Any other web error reaches the caller as an apology-prefixed message.
                    throw new Exception(Constants.SERVER_ERROR_APOLOGY_PREFIX + wex.Message);
                }

                // Unexpected exceptions are timed, logged with the full exception text, and
                // rethrown as apology-prefixed messages.
                _apiLogger.LogApiDelay($"{request.Method} {request.Resource}", stopwatch.ElapsedMilliseconds, true);
                _apiLogger.LogApiError(request.Resource,
                    request.Parameters.Find(ParameterType.RequestBody,
                        "body").FirstOrDefault()?.ToString(), e.ToString());
                throw new Exception(Constants.SERVER_ERROR_APOLOGY_PREFIX + e.Message);
            }

            stopwatch.Stop();
            // Success path: the delay is logged with false as the last flag, and the raw response
            // is returned without checking its contents.
            _apiLogger.LogApiDelay($"{request.Method} {request.Resource}", stopwatch.ElapsedMilliseconds, false);
            return restResponse;
        }

        /// <summary>
        /// Makes sure at most one refresh runs at a time, then attaches the authorization header to
        /// the request.
        /// </summary>
        private async Task ThreadSafeAssureAuthenticationReady(IRestRequest request)
        {
            // Exchange sets the flag to 1 and returns the old value. Only the caller that saw 0
            // performs the freshness check and the refresh. For example, if call A sees 0 and
            // starts refreshing, call B sees 1 and waits.
            if (Interlocked.Exchange(ref _isRefreshing, 1) == 0)
            {
                try
                {
                    if (!_authenticationService.IsAuthorizationFresh() && _authenticationService.CanAttemptRefresh())
                    {
                        await _authenticationService.Refresh();
                    }
                }
                finally
                {
                    // The flag is reset in finally, so a failed refresh does not leave every later
                    // call waiting forever.
                    Interlocked.Exchange(ref _isRefreshing, 0);
                }
            }
            else
            {
                // Waiting callers poll every 100 ms until the refreshing caller resets the flag,
                // then go on to use its result.
                while (_isRefreshing > 0)
                {
                    await Task.Delay(100);
                }
            }

            // The header is added on both paths and after any refresh, so it carries the newest
            // credentials.
            _authenticationService.AddAuthorizationHeader(request);
        }
    }
}
