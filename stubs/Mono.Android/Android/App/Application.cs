// Stand-in for Mono.Android's Application: the process's one application object, whose static
// Context is the application context.
namespace Android.App
{
    public class Application : Content.Context
    {
        public static Content.Context Context { get; } = new Application();
    }
}
