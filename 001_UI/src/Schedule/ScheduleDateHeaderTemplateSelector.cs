/*
 * Picks TodayTemplate for a ScheduleItemsPerDay dated today according to SystemTime.Now.
 * StandardDayTemplate covers every other date and any other item type.
 */
using Library.Common;
using Xamarin.Forms;

namespace UI.Schedule
{
    public sealed class ScheduleDateHeaderTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StandardDayTemplate { private get; set; }
        public DataTemplate TodayTemplate { private get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ScheduleItemsPerDay headerDate)
            {
                if (headerDate.ScheduleDate.Date == SystemTime.Now().Date)
                {
                    return TodayTemplate;
                }
            }

            return StandardDayTemplate;
        }
    }
}
