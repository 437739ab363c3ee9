// Stand-in for FreshTinyIoC's RegisterOptions (FreshMvvm package, not served): makes a type registration a singleton.
namespace FreshTinyIoC
{
    public sealed class RegisterOptions
    {
        private readonly Registration _registration;

        internal RegisterOptions(Registration registration)
        {
            _registration = registration;
        }

        public RegisterOptions AsSingleton()
        {
            _registration.IsSingleton = true;
            return this;
        }
    }
}
