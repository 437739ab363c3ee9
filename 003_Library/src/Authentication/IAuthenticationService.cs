/*
 * Handles sign-in with a username and password and token refresh. It adds the authorization header
 * to RestSharp requests, and it has separate calls to clear the session and the stored
 * credentials.
 */
using System.Threading.Tasks;
using Library.Users;
using RestSharp.Portable;

namespace Library.Authentication
{
    public interface IAuthenticationService
    {
		bool CanAttemptRefresh();
	    Task Authenticate(string username, string password);
		bool IsAuthorizationFresh(); 
        Task Refresh();
        void AddAuthorizationHeader(IRestRequest request);
		void ClearAuthentication();
		void ClearCredentials();
	}


}
