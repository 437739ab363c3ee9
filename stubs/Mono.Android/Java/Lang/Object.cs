// Stand-in for Mono.Android's Java.Lang.Object: the base of the values a Bundle hands back.
namespace Java.Lang
{
    public class Object
    {
        protected Object()
        {
        }
    }
}
