using System;
using Library.Common;
using UI.Notifications;
using System.Collections.Generic;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace UI.Common.Analytics
{
    public sealed class AppCenterAnalytics : IAnalytics
    {
        public static bool IsInitialized = false;

        public void LogApiDelay(string resource, long waitTimeMs, bool withError = false)
        {
            const string eventName = "API Delay";
            var properties = new Dictionary<string, string>
            {
                { "Resource", ObfuscateResourceId(resource) },
                { "Wait Time", waitTimeMs.ToString() },
                { "With Error", withError.ToString() }
            };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
        }

        public void LogApiCall(string resource, string body)
        {
            const string eventName = "API Call";
            var properties = new Dictionary<string, string>
            {
                { "Resource", ObfuscateResourceId(resource) },
                { "Body", body }
            };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
        }

        public void LogApiError(string resource, string body, string error)
        {
            const string eventName = "API Error";
            var properties = new Dictionary<string, string>
            {
                { "Resource", ObfuscateResourceId(resource) },
                { "Body", body },
                { "Error", error }
            };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
        }


        public void LogView(string pageTitle)
        {
            var eventName = "Screen Visited";
            var properties = new Dictionary<string, string> { { "Title", pageTitle } };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
        }

        public void LogUserAction(string eventType, string eventDescription, int value = 0)
        {
            var properties = new Dictionary<string, string> { { "Description", eventDescription } };

            if (value != 0)
            {
                properties.Add("Value", value.ToString());
            }

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventType, properties);
        }


        public void LogStartupCrash(Exception exception)
        {
            const string eventName = "Startup Crash";
            var properties = new Dictionary<string, string> { { "exception", exception.ToString() }, { "message", exception.Message }, { "stack", exception.StackTrace } };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
            Crashes.TrackError(exception);
        }

        public void LogAppDelay(string taskName, long waitTimeMs)
        {
            const string eventName = "App Delay";
            var properties = new Dictionary<string, string>
            {
                { "Task", taskName },
                { "Wait Time", waitTimeMs.ToString() }
            };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
        }

        public static void LogPushNotificationReceived(PushNotification notification)
        {
            // ensure App Center has been initialized (this happens when fresh start from closed app state or iOS->Android)
            if (!IsInitialized)
            {
#if ENVIRONMENT_DEVINT || ENVIRONMENT_STAGING
                AppCenter.Start("ios=<TEST_IOS_APP_SECRET>;android=<TEST_ANDROID_APP_SECRET>;", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));
#else
                AppCenter.Start("ios=<IOS_APP_SECRET>;android=<ANDROID_APP_SECRET>;", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));
#endif
                IsInitialized = true;
            }

            const string eventName = "Push Notification Received";
            var properties = new Dictionary<string, string>
            {
                { "Type", notification.NotificationType.ToString() },
                { "Resource ID", notification.ResourceId }
            };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
        }

        private static string ObfuscateResourceId(string resourceToObfuscate)
        {
            if (resourceToObfuscate.EndsWith("/"))
                resourceToObfuscate = resourceToObfuscate.Substring(0, resourceToObfuscate.Length - 1);

            var original = resourceToObfuscate;

            // hide the trailing identifier segment of the endpoint
            while (resourceToObfuscate.Length > 0 && !char.IsLetter(resourceToObfuscate[resourceToObfuscate.Length - 1]))
                resourceToObfuscate = resourceToObfuscate.Substring(0, resourceToObfuscate.Length - 1);

            if (original != resourceToObfuscate)
                resourceToObfuscate += "/*";
            
            return resourceToObfuscate;
        }
    }
}
