// Stand-in for FreshMvvm's FreshPageModelResolver (package not served): builds a page model through the
// container, finds its page by name (XPageModel -> XPage, same assembly), joins the two and returns the page.
using System;
using Xamarin.Forms;

namespace FreshMvvm
{
    public static class FreshPageModelResolver
    {
        public static Page ResolvePageModel<T>() where T : FreshBasePageModel
        {
            return ResolvePageModel<T>(null);
        }

        public static Page ResolvePageModel<T>(object initData) where T : FreshBasePageModel
        {
            var pageModel = FreshIOC.Container.Resolve<T>();
            var pageModelType = pageModel.GetType();
            var pageTypeName = pageModelType.FullName.Replace("PageModel", "Page");
            var pageType = pageModelType.Assembly.GetType(pageTypeName)
                ?? throw new InvalidOperationException($"No page {pageTypeName} for {pageModelType.FullName}");
            var page = (Page)FreshIOC.Container.Resolve(pageType);

            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(page, pageModel);
            pageModel.Init(initData);
            page.BindingContext = pageModel;
            pageModel.WireEvents(page);
            return page;
        }
    }
}
