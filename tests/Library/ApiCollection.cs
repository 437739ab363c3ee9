using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// Tests that run the backend stand-in: API_BASE_URL is one per process, so they run alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public sealed class ApiCollection
    {
        public const string Name = "Backend stand-in";
    }
}
