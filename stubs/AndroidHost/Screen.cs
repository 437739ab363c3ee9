// Part of the host stand-in for the device's display (nothing is drawn here): reads the shown page
// as text, under a menu first the menu entries, then the page's title, toolbar items and visible
// elements in layout order, then pending alerts and action sheets, and numbers each element a person
// could touch. It reads the Xamarin.Forms elements, so it runs on the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public sealed class Screen
    {
        private static readonly ConditionalWeakTable<object, ListView> _appeared = new ConditionalWeakTable<object, ListView>();
        private static readonly ConditionalWeakTable<VisualElement, object> _faded = new ConditionalWeakTable<VisualElement, object>();
        private readonly List<Action> _appearing = new List<Action>();
        private readonly StringBuilder _text = new StringBuilder();
        private readonly List<Touchable> _touchables = new List<Touchable>();
        private List<string> _rowTexts;
        private Page _menuDetail;
        private bool _isMenu;
        private string _lastLabel;

        private Screen()
        {
        }

        public string Text
        {
            get { return _text.ToString(); }
        }

        public IReadOnlyList<Touchable> Touchables
        {
            get { return _touchables; }
        }

        /// <summary>
        /// What elements hidden by their opacity showed while the app worked (a message fading in
        /// and out), for the host to print; a person sees them for a moment.
        /// </summary>
        public static readonly List<string> Flashed = new List<string>();

        /// <summary>Whether a list row was shown for the first time, so the list raised ItemAppearing.</summary>
        public bool HasNewRows
        {
            get { return _appearing.Count > 0; }
        }

        public static Screen Read(Application application)
        {
            var screen = new Screen();
            if (application?.MainPage == null)
            {
                screen._text.AppendLine("(nothing shown)");
            }
            else
            {
                screen.ReadPage(application.NavigationProxy.ModalStack.LastOrDefault() ?? application.MainPage);
            }

            screen.ReadDialogs();
            // Rows appear once the screen is read: what the app does for them can't change the list
            // being read.
            screen._appearing.ForEach(appear => appear());
            return screen;
        }

        /// <summary>The row the list shows for the item, as the screen prints it.</summary>
        public static string RowText(ListView list, object item)
        {
            var screen = new Screen();
            screen.AddRow("", null, item, () => screen.Walk(CreateCell(list, list.ItemTemplate, item).View, ""));
            return screen.Text.Split(Environment.NewLine)[0];
        }

        /// <summary>The option equal to the target, else the first that starts with it (any case).</summary>
        public static string Choose(IEnumerable<string> options, string target)
        {
            var list = options.Where(option => option != null).ToList();
            return string.IsNullOrEmpty(target) ? null
                : list.FirstOrDefault(option => string.Equals(option, target, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(option => option.StartsWith(target, StringComparison.OrdinalIgnoreCase));
        }

        private void ReadPage(Page page)
        {
            while (true)
            {
                if (page is FlyoutPage flyout)
                {
                    ReadMenu(flyout);
                    page = flyout.Detail;
                }
                else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                {
                    page = container.CurrentPage;
                }
                else
                {
                    break;
                }
            }

            _text.AppendLine("== " + page.Title + " ==");
            foreach (var item in page.ToolbarItems)
            {
                var name = string.IsNullOrEmpty(item.Text) ? ImageName(item.IconImageSource) : item.Text;
                AddTouchable(name, "toolbar: " + name, "", On("tap", _ => ((IMenuItemController)item).Activate()), item.IsEnabled);
            }

            Walk(page, "");
        }

        private void ReadMenu(FlyoutPage flyout)
        {
            _text.AppendLine("-- menu --");
            _isMenu = true;
            _menuDetail = flyout.Detail;
            Walk(((IPageContainer<Page>)flyout.Flyout).CurrentPage, "");
            _isMenu = false;
            _menuDetail = null;
        }

        private void ReadDialogs()
        {
            foreach (var alert in HeadlessDialogs.PendingAlerts)
            {
                _text.AppendLine("-- alert: " + alert.Title + " --");
                AddText(alert.Message, "");
                _text.AppendLine("buttons: " + Buttons(new[] { alert.Accept, alert.Cancel }));
            }

            foreach (var sheet in HeadlessDialogs.PendingActionSheets)
            {
                _text.AppendLine("-- action sheet: " + sheet.Title + " --");
                _text.AppendLine("buttons: " + Buttons(sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel })));
            }
        }

        private void Walk(Element element, string indent)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            if (element is VisualElement faded && faded.Opacity <= 0)
            {
                WatchFading(faded);
                return;
            }

            var view = element as View;
            var tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            // Only the first TapGestureRecognizer is used, and its NumberOfTapsRequired is
            // ignored. One "tap" here therefore fires even a recognizer that on a device needs a
            // double tap.
            Action<string> tapped = tap == null ? null : _ => tap.SendTapped(view);
            if (tapped != null && !(element is Label))
            {
                AddRow(indent, tapped, null, () => WalkInside(element, indent + "    ", null));
            }
            else
            {
                WalkInside(element, indent, tapped);
            }
        }

        private void WalkInside(Element element, string indent, Action<string> tapped)
        {
            switch (element)
            {
                case ContentPage page:
                    Walk(page.Content, indent);
                    break;
                case Label label:
                    var text = label.Text;
                    if (tapped != null)
                    {
                        AddTouchable(text, text, indent, On("tap", tapped));
                    }
                    else
                    {
                        AddText(text, indent);
                    }

                    _lastLabel = string.IsNullOrWhiteSpace(text) ? _lastLabel : text.Trim();
                    break;
                case Button button:
                    AddTouchable(button.Text, "button: " + button.Text, indent, On("tap", _ => button.SendClicked()), button.IsEnabled);
                    break;
                case SearchBar searchBar:
                    var actions = On("type", value => searchBar.Text = value);
                    actions.Add("tap", _ => searchBar.OnSearchButtonPressed());
                    AddField("search", searchBar.Placeholder, searchBar.Text, searchBar, indent, actions);
                    break;
                case InputView input when input is Entry || input is Editor:
                    var placeholder = Placeholder(input);
                    AddField(input is Entry ? "entry" : "editor", string.IsNullOrEmpty(placeholder) ? _lastLabel : placeholder,
                        input is Entry entry && entry.IsPassword ? new string('*', input.Text?.Length ?? 0) : input.Text, input, indent, On("type", value => input.Text = value));
                    break;
                case Switch toggle:
                    AddField("switch", _lastLabel, toggle.IsToggled ? "on" : "off", toggle, indent, On("toggle", _ => toggle.IsToggled = !toggle.IsToggled));
                    break;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    AddField("picker", _lastLabel, $"{selected} ({string.Join(" / ", picker.Items)})", picker, indent,
                        On("pick", value => picker.SelectedIndex = picker.Items.IndexOf(Choose(picker.Items, value) ?? throw new ArgumentException("no choice " + value))));
                    break;
                case DatePicker date:
                    AddField("date", _lastLabel, date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), date, indent,
                        On("pick", value => date.Date = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                    break;
                case TimePicker time:
                    AddField("time", _lastLabel, time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture), time, indent,
                        On("pick", value => time.Time = TimeSpan.ParseExact(value, @"hh\:mm", CultureInfo.InvariantCulture)));
                    break;
                case Image image when image.Source != null:
                    AddText("image: " + ImageName(image.Source), indent);
                    break;
                case WebView web:
                    AddText("web: " + WebText(web.Source), indent);
                    // Links are found only in HTML sources, and only through this pattern. A page
                    // loaded from a URL shows no touchable links here, whereas on a device's
                    // WebView any link on the loaded page can be tapped.
                    foreach (Match link in Regex.Matches((web.Source as HtmlWebViewSource)?.Html ?? "", "<a\\b[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        var name = WebText(new HtmlWebViewSource { Html = link.Groups[2].Value });
                        var url = WebUtility.HtmlDecode(link.Groups[1].Value);
                        AddTouchable(name, "link: " + name, indent, On("tap", _ => FollowLink(web, url)));
                    }

                    break;
                case ActivityIndicator spinner when spinner.IsRunning:
                    AddText("(spinner)", indent);
                    break;
                case ListView list:
                    WalkList(list, indent);
                    break;
                case ScrollView scroll:
                    Walk(scroll.Content, indent);
                    break;
                case ContentView content:
                    Walk(content.Content, indent);
                    break;
                case Layout layout:
                    var children = layout is Grid ? layout.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn) : layout.Children.AsEnumerable();
                    foreach (var child in children.ToList())
                    {
                        Walk(child, indent);
                    }

                    break;
            }
        }

        /// <summary>
        /// Each row's cell is made from the list's template with the item as its binding context, as
        /// the list's renderer makes it; rows of a grouped list stand under their group's header.
        /// </summary>
        private void WalkList(ListView list, string indent)
        {
            var controller = (IListViewController)list;
            var groupIndex = 0;
            foreach (var group in list.ItemsSource ?? new object[0])
            {
                if (!list.IsGroupingEnabled)
                {
                    var index = groupIndex++;
                    var cell = CreateCell(list, list.ItemTemplate, group);
                    Appear(list, group, cell);
                    AddRow(indent, _ => controller.NotifyRowTapped(index, cell), group, () => Walk(cell.View, indent + "    "));
                    continue;
                }

                var header = CreateCell(list, list.GroupHeaderTemplate, group);
                AddRow(indent + "# ", null, null, () => Walk(header.View, indent + "    "));

                var inGroupIndex = 0;
                var thisGroup = groupIndex++;
                foreach (var item in (IEnumerable)group)
                {
                    var index = inGroupIndex++;
                    var cell = CreateCell(list, list.ItemTemplate, item);
                    Appear(list, item, cell);
                    AddRow(indent + "  ", _ => controller.NotifyRowTapped(thisGroup, index, cell), item, () => Walk(cell.View, indent + "      "));
                }
            }

            Walk(controller.FooterElement, indent);
        }

        /// <summary>
        /// The screen shows every row, so a row shown for the first time appears, as the list's
        /// renderer reports a row scrolled into view.
        /// </summary>
        private void Appear(ListView list, object item, Cell cell)
        {
            if (item != null && !_appeared.TryGetValue(item, out _))
            {
                _appeared.Add(item, list);
                _appearing.Add(() => list.SendCellAppearing(cell));
            }
        }

        private static void WatchFading(VisualElement element)
        {
            if (_faded.TryGetValue(element, out _))
            {
                return;
            }

            var shown = false;
            _faded.Add(element, null);
            element.PropertyChanged += (sender, e) => {
                if (e.PropertyName == nameof(VisualElement.Opacity) && shown != element.Opacity > 0)
                {
                    shown = !shown;
                    if (shown)
                    {
                        var screen = new Screen();
                        screen.WalkInside(element, "", null);
                        Flashed.Add(screen.Text.Trim());
                    }
                }
            };
        }

        /// <summary>
        /// One line with the texts inside (a list row, or a view with a tap gesture); the elements
        /// inside that can be touched on their own follow it.
        /// </summary>
        private void AddRow(string indent, Action<string> tap, object item, Action readInside)
        {
            var outerTexts = _rowTexts;
            var start = _text.Length;
            var slot = _touchables.Count;
            if (tap != null)
            {
                _touchables.Add(null);
            }

            _rowTexts = new List<string>();
            readInside();
            var texts = _rowTexts.Count == 0 ? "(blank)" : string.Join(" | ", _rowTexts);
            outerTexts?.AddRange(_rowTexts);
            _rowTexts = outerTexts;
            if (tap != null)
            {
                _touchables[slot] = new Touchable(slot + 1, texts, _isMenu, On("tap", tap));
            }

            if (_menuDetail != null && RefersTo(item, _menuDetail))
            {
                texts += "  <- shown";
            }

            _text.Insert(start, (tap != null ? $"{indent}[{slot + 1}] " : indent) + texts + Environment.NewLine);
        }

        private void AddText(string text, string indent)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            text = Regex.Replace(text.Trim(), @"\s*\n\s*", " ");
            if (_rowTexts != null)
            {
                _rowTexts.Add(text);
            }
            else
            {
                _text.AppendLine(indent + text);
            }
        }

        private void AddTouchable(string name, string line, string indent, Dictionary<string, Action<string>> actions, bool isEnabled = true)
        {
            if (!isEnabled)
            {
                _text.AppendLine(indent + line + " (disabled)");
                return;
            }

            _touchables.Add(new Touchable(_touchables.Count + 1, name, _isMenu, actions));
            _text.AppendLine($"{indent}[{_touchables.Count}] {line}");
        }

        private void AddField(string kind, string name, string value, VisualElement element, string indent, Dictionary<string, Action<string>> actions)
        {
            AddTouchable(name, $"{kind} \"{name}\": {value}", indent, actions, element.IsEnabled);
        }

        private static Dictionary<string, Action<string>> On(string verb, Action<string> action)
        {
            return new Dictionary<string, Action<string>> { [verb] = action };
        }

        /// <summary>A tapped link asks the page first (Navigating); unless it cancels, the web view loads it.</summary>
        private static void FollowLink(WebView web, string url)
        {
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url);
            ((IWebViewController)web).SendNavigating(args);
            if (!args.Cancel)
            {
                // Only the Navigating event is raised here. Setting Source loads nothing, so
                // Navigated, which a device's WebView raises once a page has loaded, never
                // follows.
                web.Source = url;
            }
        }

        private static ViewCell CreateCell(ListView list, DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, list);
            }

            // Only ViewCell templates can be read here. A template that makes a TextCell or
            // ImageCell, which a Xamarin.Forms ListView renders, fails this cast with an
            // InvalidCastException.
            var cell = (ViewCell)template.CreateContent();
            cell.BindingContext = item;
            return cell;
        }

        /// <summary>The placeholder a subclass declares (a placeholder editor's own) or else InputView's.</summary>
        private static string Placeholder(InputView input)
        {
            for (var type = input.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty("Placeholder", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property.GetValue(input) as string;
                }
            }

            return null;
        }

        private static bool RefersTo(object item, Page page)
        {
            return item != null && item.GetType().GetProperties()
                .Any(property => property.GetIndexParameters().Length == 0 && ReferenceEquals(property.GetValue(item), page));
        }

        private static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case null:
                    return "";
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                default:
                    return source.GetType().Name;
            }
        }

        private static string WebText(WebViewSource source)
        {
            switch (source)
            {
                case HtmlWebViewSource html:
                    var text = Regex.Replace(html.Html ?? "", @"<(script|style)\b.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " ")), @"\s+", " ").Trim();
                case UrlWebViewSource url:
                    return url.Url;
                default:
                    return "";
            }
        }

        private static string Buttons(IEnumerable<string> buttons)
        {
            return string.Join("  ", buttons.Where(button => button != null).Select(button => "[" + button + "]"));
        }
    }
}
