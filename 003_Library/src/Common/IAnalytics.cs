/*
 * Logging sink for API timings, calls and errors, page views, user actions, startup crashes and
 * app task delays. Delays are in milliseconds, withError defaults to false and value defaults to
 * 0.
 */
using System;

namespace Library.Common
{
	public interface IAnalytics
	{
        void LogApiDelay(string resource, long waitTimeMs, bool withError = false);
        void LogApiCall(string resource, string body);
        void LogApiError(string resource, string body, string error);
		void LogView(string pageTitle);
		void LogUserAction(string eventType, string eventDescription, int value = 0);
        void LogStartupCrash(Exception exception);
        void LogAppDelay(string taskName, long waitTimeMs);
	}
}
