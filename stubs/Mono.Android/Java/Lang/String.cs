// Stand-in for Mono.Android's Java.Lang.String: a string value held in a Bundle; ToString gives it.
namespace Java.Lang
{
    public sealed class String : Object
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
