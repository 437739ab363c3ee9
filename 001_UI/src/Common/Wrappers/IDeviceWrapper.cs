/*
 * Abstracts the device: an OS string and opening a URI given as a string.
 */
namespace UI.Common.Wrappers
{
    public interface IDeviceWrapper
    {
        string OS { get; }
        void OpenUri(string uri);
    }
}
