/*
 * Supplies the fixed string keys that name the login, main-menu and biometric-blocker navigation
 * services.
 */
namespace UI.Common.Infrastructure
{
	public static class NavigationServiceNames
	{
		public static string LoginNavigation => "loginnav";
		public static string MenuNavigation => "mainmenunav";
		public static string BiometricBlocker => "biometricblocker";
	}
}
