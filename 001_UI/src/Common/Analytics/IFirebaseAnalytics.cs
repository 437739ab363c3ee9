namespace UI.Common.Analytics
{
    /// <summary>
    /// The platform's native analytics, fetched from the DependencyService at start; it may be absent.
    /// </summary>
    public interface IFirebaseAnalytics
    { }
}
