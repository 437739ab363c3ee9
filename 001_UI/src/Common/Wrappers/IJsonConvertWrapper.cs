/*
 * A single call that turns any object into a string, behind an interface.
 */
namespace UI.Common.Wrappers
{
    public interface IJsonConvertWrapper
    {
        string Serialize(object target);
    }
}
