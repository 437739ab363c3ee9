/*
 * Exposes the static Device platform name and URI opening through IDeviceWrapper instance members.
 */
using Xamarin.Forms;
using System;

namespace UI.Common.Wrappers
{
    public sealed class DeviceWrapper : IDeviceWrapper
    {
        public string OS
        {
            get
            {
                return Device.RuntimePlatform;
            }
        }
        public void OpenUri(string uri)
        {
            // Throws if uri is null or is not an absolute URI.
            Device.OpenUri(new Uri(uri));
        }
    }
}
