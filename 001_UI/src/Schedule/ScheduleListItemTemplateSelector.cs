using Library.Blocks;
using Library.Games;
using Xamarin.Forms;


namespace UI.Schedule
{
    public sealed class ScheduleListItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Setters are public so templates can be assigned from the page's InitializeComponent;
        /// reading them is kept inside the selector.
        /// </summary>
        public DataTemplate GameViewDataTemplate { private get; set; }
        public DataTemplate BlockViewDataTemplate { private get; set; }
        public DataTemplate EmptyDayDataTemplate { private get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is GameOverview)
                return GameViewDataTemplate;

			if (item is BlockOverview)
				return BlockViewDataTemplate;
            
			// Any item that is neither a GameOverview nor a BlockOverview, including null, gets
			// the empty-day template.
			return EmptyDayDataTemplate;
        }
    }
}
