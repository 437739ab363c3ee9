#pragma warning disable 1591
namespace UI.Schedule {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using UI.Common.Behaviors;
    using UI.Common.CustomElements;
    using UI.Common.ValueConverters;

    public partial class SchedulePage : BaseContentPage {

        private void InitializeComponent() {
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);

            var scheduleResources = new ResourceDictionary();
            Resources = scheduleResources;

            var listGameDataTemplate = new DataTemplate();
            var listGameTemplateLoader = new ListGameTemplateLoader { root = this };
            ((IDataTemplate)listGameDataTemplate).LoadTemplate = listGameTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("listGameDataTemplate", listGameDataTemplate);

            var calendarGameDataTemplate = new DataTemplate();
            var calendarGameTemplateLoader = new CalendarGameTemplateLoader { root = this };
            ((IDataTemplate)calendarGameDataTemplate).LoadTemplate = calendarGameTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("calendarGameDataTemplate", calendarGameDataTemplate);

            var listBlockDataTemplate = new DataTemplate();
            var listBlockTemplateLoader = new ListBlockTemplateLoader { root = this };
            ((IDataTemplate)listBlockDataTemplate).LoadTemplate = listBlockTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("listBlockDataTemplate", listBlockDataTemplate);

            var calendarBlockDataTemplate = new DataTemplate();
            var calendarBlockTemplateLoader = new CalendarBlockTemplateLoader { root = this };
            ((IDataTemplate)calendarBlockDataTemplate).LoadTemplate = calendarBlockTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("calendarBlockDataTemplate", calendarBlockDataTemplate);

            var listNoItemsTemplate = new DataTemplate();
            var listNoItemsTemplateLoader = new ListNoItemsTemplateLoader { root = this };
            ((IDataTemplate)listNoItemsTemplate).LoadTemplate = listNoItemsTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("listNoItemsTemplate", listNoItemsTemplate);

            var calendarNoItemsTemplate = new DataTemplate();
            var calendarNoItemsTemplateLoader = new CalendarNoItemsTemplateLoader { root = this };
            ((IDataTemplate)calendarNoItemsTemplate).LoadTemplate = calendarNoItemsTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("calendarNoItemsTemplate", calendarNoItemsTemplate);

            var scheduleListTemplateSelector = new ScheduleListItemTemplateSelector();
            scheduleListTemplateSelector.GameViewDataTemplate = listGameDataTemplate;
            scheduleListTemplateSelector.BlockViewDataTemplate = listBlockDataTemplate;
            scheduleListTemplateSelector.EmptyDayDataTemplate = listNoItemsTemplate;
            scheduleResources.Add("scheduleListTemplateSelector", scheduleListTemplateSelector);

            var scheduleCalendarTemplateSelector = new ScheduleListItemTemplateSelector();
            scheduleCalendarTemplateSelector.GameViewDataTemplate = calendarGameDataTemplate;
            scheduleCalendarTemplateSelector.BlockViewDataTemplate = calendarBlockDataTemplate;
            scheduleCalendarTemplateSelector.EmptyDayDataTemplate = calendarNoItemsTemplate;
            scheduleResources.Add("scheduleCalendarTemplateSelector", scheduleCalendarTemplateSelector);

            var listDateHeaderLabel = new Style(typeof(Label)) { BaseResourceKey = "mediumText" };
            var listDateTodayTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("ScheduleDate"), Value = DateTime.Today };
            listDateTodayTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["arbiterRed"] });
            listDateTodayTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            listDateHeaderLabel.Triggers.Add(listDateTodayTrigger);
            scheduleResources.Add("listDateHeaderLabel", listDateHeaderLabel);

            var calendarDateHeaderLabel = new Style(typeof(Label)) { BaseResourceKey = "mediumText" };
            var calendarDateTodayTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("SelectedDay"), Value = DateTime.Today };
            calendarDateTodayTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["arbiterRed"] });
            calendarDateTodayTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            calendarDateHeaderLabel.Triggers.Add(calendarDateTodayTrigger);
            scheduleResources.Add("calendarDateHeaderLabel", calendarDateHeaderLabel);

            double groupHeaderHeight = 60d;
            scheduleResources.Add("groupHeaderHeight", groupHeaderHeight);

            var listDayGroupHeaderTemplate = new DataTemplate();
            var listDayGroupHeaderTemplateLoader = new ListDayGroupHeaderTemplateLoader { root = this };
            ((IDataTemplate)listDayGroupHeaderTemplate).LoadTemplate = listDayGroupHeaderTemplateLoader.LoadDataTemplate;
            scheduleResources.Add("listDayGroupHeaderTemplate", listDayGroupHeaderTemplate);

            Title = "Schedule";

            var toolbarFilterIcon = new ToolbarItem();
            toolbarFilterIcon.SetBinding(MenuItem.TextProperty, new Binding("ScheduleFilterOption.SelectedDisplayText"));
            toolbarFilterIcon.SetBinding(MenuItem.CommandProperty, new Binding("FilterScheduleCommand"));
            toolbarFilterIcon.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            ToolbarItems.Add(toolbarFilterIcon);

            var toolbarToggleViewIcon = new ToolbarItem();
            toolbarToggleViewIcon.SetBinding(MenuItem.IconProperty, new Binding("ModeIcon"));
            toolbarToggleViewIcon.SetBinding(MenuItem.CommandProperty, new Binding("ToggleViewModeCommand"));
            ToolbarItems.Add(toolbarToggleViewIcon);

            var toolbarAddIcon = new ToolbarItem();
            toolbarAddIcon.SetValue(MenuItem.IconProperty, (FileImageSource)"plus");
            toolbarAddIcon.SetBinding(MenuItem.CommandProperty, new Binding("NavigateToSaveBlockPageCommand"));
            toolbarAddIcon.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            ToolbarItems.Add(toolbarAddIcon);

            var spinner = new LayoutWithSpinner();
            spinner.SetBinding(LayoutWithSpinner.IsSpinningProperty, new Binding("FullSchedule", converter: new IsListNullOrEmptyConverter()));
            AbsoluteLayout.SetLayoutFlags(spinner, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(spinner, new Rectangle(0, 0, 1, 1));

            var scheduleWrapper = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutFlags(scheduleWrapper, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(scheduleWrapper, new Rectangle(0, 0, 1, 1));

            var schedulePageLayoutWrapper = new StackLayout { Spacing = 0 };
            AbsoluteLayout.SetLayoutFlags(schedulePageLayoutWrapper, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(schedulePageLayoutWrapper, new Rectangle(0, 0, 1, 1));

            foreach (var commandName in new[] { "GetScheduleCommand", "GetDayScheduleCommand", "NavigateToGameDetailsCommand", "NavigateToSaveBlockPageCommand" }) {
                var commandExceptionLabel = new CommandExceptionLabel();
                commandExceptionLabel.SetBinding(BindableObject.BindingContextProperty, new Binding(commandName));
                schedulePageLayoutWrapper.Children.Add(commandExceptionLabel);
            }

            var scheduleListWrapper = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand };
            scheduleListWrapper.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsListMode"));

            var noScheduleItemsLabel = new Label {
                Margin = new Thickness(10),
                Text = "There are no events to show based on your current filter.",
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            var defaultInvisibleBehavior = new DefaultInvisibleBehavior();
            defaultInvisibleBehavior.SetBinding(DefaultInvisibleBehavior.IsVisibleProperty, new Binding("FullSchedule", converter: new IsListEmptyAndNotNullConverter()));
            noScheduleItemsLabel.Behaviors.Add(defaultInvisibleBehavior);
            scheduleListWrapper.Children.Add(noScheduleItemsLabel);

            var fullScheduleList = new ListView(ListViewCachingStrategy.RecycleElement);
            ((INameScope)nameScope).RegisterName("_fullScheduleList", fullScheduleList);
            if (fullScheduleList.StyleId == null) {
                fullScheduleList.StyleId = "_fullScheduleList";
            }
            _fullScheduleList = fullScheduleList;
            fullScheduleList.SetBinding(ListView.ItemsSourceProperty, new Binding("FullSchedule"));
            fullScheduleList.HasUnevenRows = true;
            fullScheduleList.IsGroupingEnabled = true;
            fullScheduleList.SetBinding(VisualElement.IsVisibleProperty, new Binding("FullSchedule", converter: new IsListNotEmptyConverter()));
            fullScheduleList.SeparatorColor = (Color)Application.Current.Resources["lightGreyDivider"];
            fullScheduleList.VerticalOptions = LayoutOptions.FillAndExpand;
            fullScheduleList.ItemTemplate = scheduleListTemplateSelector;
            fullScheduleList.GroupHeaderTemplate = listDayGroupHeaderTemplate;

            var scrollToItemBehavior = new ScrollToItemBehavior();
            scrollToItemBehavior.SetBinding(ScrollToItemBehavior.ScrollTargetProperty, new Binding("ScheduleScrollTarget", BindingMode.TwoWay));
            fullScheduleList.Behaviors.Add(scrollToItemBehavior);

            var eventToCommand = new Corcav.Behaviors.EventToCommand();
            eventToCommand.SetValue(Corcav.Behaviors.EventToCommand.EventNameProperty, "ItemTapped");
            eventToCommand.SetBinding(Corcav.Behaviors.EventToCommand.CommandProperty, new Binding("ScheduleItemTappedCommand"));
            eventToCommand.PassEventArgument = true;
            var listBehaviors = new Corcav.Behaviors.BehaviorCollection();
            listBehaviors.Add(eventToCommand);
            fullScheduleList.SetValue(Corcav.Behaviors.Interaction.BehaviorsProperty, listBehaviors);
            scheduleListWrapper.Children.Add(fullScheduleList);

            var goToTodayButton = new Button { Text = "Go to Today" };
            goToTodayButton.SetBinding(Button.CommandProperty, new Binding("GoToTodayButtonCommand"));
            goToTodayButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            scheduleListWrapper.Children.Add(goToTodayButton);
            schedulePageLayoutWrapper.Children.Add(scheduleListWrapper);

            var scheduleScrollView = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 10, 0, 0) };
            scheduleScrollView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsListMode", converter: new BooleanInvertConverter()));

            var calendarWrapper = new StackLayout { Spacing = 0 };
            var scheduleCalendar = new UI.Schedule.Calendar.Calendar();
            scheduleCalendar.SetBinding(UI.Schedule.Calendar.Calendar.DateTappedCommandProperty, new Binding("CalendarDateTappedCommand"));
            scheduleCalendar.SetBinding(UI.Schedule.Calendar.Calendar.DatesWithBlocksProperty, new Binding("BlockDates"));
            scheduleCalendar.SetBinding(UI.Schedule.Calendar.Calendar.DatesWithGamesProperty, new Binding("GameDates"));
            calendarWrapper.Children.Add(scheduleCalendar);

            var calendarDayView = new AbsoluteLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            var calendarDayItemsWrapper = new StackLayout { Spacing = 0 };
            AbsoluteLayout.SetLayoutBounds(calendarDayItemsWrapper, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(calendarDayItemsWrapper, AbsoluteLayoutFlags.All);
            calendarDayItemsWrapper.SetBinding(VisualElement.IsVisibleProperty, new Binding("DaySchedule", converter: new IsListNotEmptyConverter()));

            var sectionDateHeaderText = new Label();
            sectionDateHeaderText.SetBinding(Label.TextProperty, new Binding("SelectedDay.Date", stringFormat: "{0:ddd, MMM dd, yyy}"));
            sectionDateHeaderText.HeightRequest = groupHeaderHeight;
            sectionDateHeaderText.Margin = new Thickness(10, 0, 0, 0);
            sectionDateHeaderText.Style = calendarDateHeaderLabel;
            sectionDateHeaderText.VerticalTextAlignment = TextAlignment.Center;
            calendarDayItemsWrapper.Children.Add(sectionDateHeaderText);

            var dayScheduleHeaderBottomBorder = new BoxView { HeightRequest = 1 };
            dayScheduleHeaderBottomBorder.Color = (Color)Application.Current.Resources["lightGreyDivider"];
            calendarDayItemsWrapper.Children.Add(dayScheduleHeaderBottomBorder);

            var calendarDayItemsList = new StackLayout { Spacing = 0 };
            BindableLayout.SetItemTemplateSelector(calendarDayItemsList, scheduleCalendarTemplateSelector);
            calendarDayItemsList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("DaySchedule"));
            calendarDayItemsWrapper.Children.Add(calendarDayItemsList);
            calendarDayView.Children.Add(calendarDayItemsWrapper);

            var calendarDayItemsLoading = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                InputTransparent = true,
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                Padding = new Thickness(10)
            };
            AbsoluteLayout.SetLayoutFlags(calendarDayItemsLoading, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(calendarDayItemsLoading, new Rectangle(1, 0, 1, groupHeaderHeight));
            var calendarDayLoadingViewTrigger = new MultiTrigger(typeof(StackLayout));
            calendarDayLoadingViewTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("GetScheduleCommand.Execution.IsNotCompleted"), Value = "True" });
            calendarDayLoadingViewTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsListMode", converter: new BooleanInvertConverter()), Value = "True" });
            calendarDayLoadingViewTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            calendarDayItemsLoading.Triggers.Add(calendarDayLoadingViewTrigger);
            calendarDayItemsLoading.Children.Add(new ActivityIndicator {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                InputTransparent = true
            });
            calendarDayItemsLoading.Children.Add(new Label {
                Text = "Loading...",
                InputTransparent = true,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End
            });
            calendarDayItemsLoading.Children.Add(new ActivityIndicator {
                IsRunning = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                InputTransparent = true
            });
            calendarDayView.Children.Add(calendarDayItemsLoading);

            calendarWrapper.Children.Add(calendarDayView);
            scheduleScrollView.Content = calendarWrapper;
            schedulePageLayoutWrapper.Children.Add(scheduleScrollView);
            scheduleWrapper.Children.Add(schedulePageLayoutWrapper);

            var scheduleListLoading = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                InputTransparent = true,
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                Padding = new Thickness(10)
            };
            AbsoluteLayout.SetLayoutFlags(scheduleListLoading, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(scheduleListLoading, new Rectangle(1, 0, 1, groupHeaderHeight));
            var scheduleListViewModeTrigger = new MultiTrigger(typeof(StackLayout));
            scheduleListViewModeTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("GetScheduleCommand.Execution.IsNotCompleted"), Value = "True" });
            scheduleListViewModeTrigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsListMode"), Value = "True" });
            scheduleListViewModeTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            scheduleListLoading.Triggers.Add(scheduleListViewModeTrigger);
            scheduleListLoading.Children.Add(new ActivityIndicator {
                IsRunning = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                InputTransparent = true
            });
            scheduleListLoading.Children.Add(new Label {
                Text = "Loading...",
                InputTransparent = true,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End
            });
            scheduleListLoading.Children.Add(new ActivityIndicator {
                IsRunning = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                InputTransparent = true
            });
            scheduleWrapper.Children.Add(scheduleListLoading);

            var scheduleChangeSuccessMessage = new SuccessMessage {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(scheduleChangeSuccessMessage, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(scheduleChangeSuccessMessage, new Rectangle(0, 0, 1, 1));
            var scheduleChangeSuccessMessageFadeInOutBehavior = new FadeInAndOutBehavior();
            scheduleChangeSuccessMessageFadeInOutBehavior.SetBinding(FadeInAndOutBehavior.TriggerProperty, new Binding("ScheduleChangeEventTrigger"));
            scheduleChangeSuccessMessage.Behaviors.Add(scheduleChangeSuccessMessageFadeInOutBehavior);

            var gameDeclinedTrigger = new DataTrigger(typeof(SuccessMessage)) { Binding = new Binding("ScheduleChangeEventType"), Value = ScheduleChangeEventType.GameDeclined };
            gameDeclinedTrigger.Setters.Add(new Setter { Property = SuccessMessage.MessageTextProperty, Value = "Declined game(s) have been removed." });
            scheduleChangeSuccessMessage.Triggers.Add(gameDeclinedTrigger);

            var blockUpdatedTrigger = new DataTrigger(typeof(SuccessMessage)) { Binding = new Binding("ScheduleChangeEventType"), Value = ScheduleChangeEventType.BlockUpdated };
            blockUpdatedTrigger.Setters.Add(new Setter { Property = SuccessMessage.MessageTextProperty, Value = "Block has been updated." });
            scheduleChangeSuccessMessage.Triggers.Add(blockUpdatedTrigger);

            var blockAddedTrigger = new DataTrigger(typeof(SuccessMessage)) { Binding = new Binding("ScheduleChangeEventType"), Value = ScheduleChangeEventType.BlockAdded };
            blockAddedTrigger.Setters.Add(new Setter { Property = SuccessMessage.MessageTextProperty, Value = "Block(s) have been added." });
            scheduleChangeSuccessMessage.Triggers.Add(blockAddedTrigger);

            var blockDeletedTrigger = new DataTrigger(typeof(SuccessMessage)) { Binding = new Binding("ScheduleChangeEventType"), Value = ScheduleChangeEventType.BlockDeleted };
            blockDeletedTrigger.Setters.Add(new Setter { Property = SuccessMessage.MessageTextProperty, Value = "Block has been deleted." });
            scheduleChangeSuccessMessage.Triggers.Add(blockDeletedTrigger);

            var reportFiledTrigger = new DataTrigger(typeof(SuccessMessage)) { Binding = new Binding("ScheduleChangeEventType"), Value = ScheduleChangeEventType.ReportFiled };
            reportFiledTrigger.Setters.Add(new Setter { Property = SuccessMessage.MessageTextProperty, Value = "Postgame report has been filed." });
            scheduleChangeSuccessMessage.Triggers.Add(reportFiledTrigger);

            scheduleWrapper.Children.Add(scheduleChangeSuccessMessage);

            spinner.Children.Add(scheduleWrapper);
            Content = spinner;
        }
    }
}
#pragma warning restore 1591
