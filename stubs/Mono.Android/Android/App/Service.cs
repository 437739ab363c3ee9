// Stand-in for Mono.Android's Service: the base of background components such as the push receiver.
namespace Android.App
{
    public abstract class Service : Content.Context
    {
    }
}
