using System;
using System.ComponentModel;

using Library.Common;

using Xamarin.Forms;

namespace UI.Common.CustomElements {
  /// <summary>
  /// One entry in the side menu: the title shown in the list and the detail page it opens. Changes
  /// raise PropertyChanged so a bound list refreshes.
  /// </summary>
  public sealed class SidebarNavigationItem : INotifyPropertyChanged {
    private string _title;
    public string Title {
      get { return _title; }
      set {
        // Ordinal comparison, so only an exact character match counts as unchanged and skips the
        // notification.
        if( string.Equals(_title, value, StringComparison.Ordinal) ) {
          return;
        }

        _title = value;
        OnPropertyChanged("Title");
      }
    }

    private Page _page;
    public Page Page {
      get { return _page; }
      set {
        // Reference comparison: only assigning the same Page instance is a no-op.
        if( value == _page ) {
          return;
        }

        _page = value;
        OnPropertyChanged("Page");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(string propertyName) {
      // ?. reads the event once, so a handler removed on another thread between the null check
      // and the call cannot cause a null invocation.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
