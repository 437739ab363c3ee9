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

    [NonSerialized]
    private PropertyChangedEventHandler _propertyChanged;

    public event PropertyChangedEventHandler PropertyChanged {
      add {
        PropertyChangedEventHandler eventHandler = _propertyChanged;
        PropertyChangedEventHandler eventHandler2;

        // Lock-free add: retry until no other thread replaced the delegate between the read and
        // the swap, so no concurrent subscription is lost.
        do {
          eventHandler2 = eventHandler;
          PropertyChangedEventHandler eventHandler3 = (PropertyChangedEventHandler)Delegate.Combine(eventHandler2, value);
          eventHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, eventHandler3, eventHandler2);
        } while( eventHandler != eventHandler2 );
      }
      remove {
        PropertyChangedEventHandler eventHandler = _propertyChanged;
        PropertyChangedEventHandler eventHandler2;

        // Same retry loop as add, so a concurrent add or remove is never overwritten.
        do {
          eventHandler2 = eventHandler;
          PropertyChangedEventHandler eventHandler3 = (PropertyChangedEventHandler)Delegate.Remove(eventHandler2, value);
          eventHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, eventHandler3, eventHandler2);
        } while( eventHandler != eventHandler2 );
      }
    }

    public void OnPropertyChanged(string propertyName) {
      // Copy to a local first, so a handler removed on another thread between the null check and
      // the call cannot cause a null invocation.
      var handler = _propertyChanged;

      if( handler != null ) {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }
}
