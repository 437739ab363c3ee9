/*
 * Logs an analytics view each time a page appears and gives subclasses PrepareToAppear as their
 * appearing hook.
 */
using FreshMvvm;
using Library.Common;
using System;
using UI.Common.Wrappers;

namespace UI.Common
{
    public abstract class BasePageModel : FreshBasePageModel, INavigablePageModel
    {
        private readonly IAnalytics _analytics;
        /// <summary>
        /// When this is null, the view is logged under the current page's Title.
        /// </summary>
        protected string PreferredAnalyticsTitle = null;

        protected BasePageModel(IAnalytics analytics)
        {
            _analytics = analytics;
        }

        /// <summary>
        /// Sealed, so subclasses override PrepareToAppear instead, and that override must call base
        /// to keep the analytics log.
        /// </summary>
        protected sealed override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            PrepareToAppear();
        }

        /// <summary>
        /// Called when the page of this PageModel is appearing. Happens just after <see cref="Init(object)" />.
        /// </summary>
        public virtual void PrepareToAppear()
        {
            _analytics.LogView(PreferredAnalyticsTitle ?? CurrentPage.Title);
        }
    }
}
