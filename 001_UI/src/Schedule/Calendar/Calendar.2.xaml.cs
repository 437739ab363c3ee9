using System;
using System.Collections.Generic;
using Library.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Schedule.Calendar
{
    public sealed partial class Calendar : StackLayout
    {
        /// <summary>
        /// The default command does nothing, so a tap with no bound command runs harmlessly instead
        /// of hitting null.
        /// </summary>
        public static readonly BindableProperty DateTappedCommandProperty = BindableProperty.Create("DateTappedCommand",
            typeof(Command), typeof(Calendar), new Command(() => { }), BindingMode.TwoWay);

        /// <summary>
        /// Both date lists share one change handler, so a change to either list goes through the
        /// same redraw path.
        /// </summary>
        public static readonly BindableProperty DatesWithBlocksProperty = BindableProperty.Create("DatesWithBlocks",
            typeof(IEnumerable<DateTime>), typeof(Calendar), new DateTime[0], BindingMode.TwoWay, propertyChanged: OnDatesWithEventsChanged);

        public static readonly BindableProperty DatesWithGamesProperty = BindableProperty.Create("DatesWithGames",
            typeof(IEnumerable<DateTime>), typeof(Calendar), new DateTime[0], BindingMode.TwoWay, propertyChanged: OnDatesWithEventsChanged);


    }
}
