/*
 * Gives a page model FreshMvvm's IPageModelCoreMethods; the property has a setter, so it can be
 * assigned after construction.
 */
using FreshMvvm;

namespace UI.Common.Wrappers
{
    public interface INavigablePageModel
    {
        IPageModelCoreMethods CoreMethods { get; set; }
    }
}
