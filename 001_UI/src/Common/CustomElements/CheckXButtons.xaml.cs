/*
 * A Grid with two bindable command/parameter pairs, one affirmative and one negative. Each
 * property's changed callback copies the new value onto _affirmativeTap or _negativeTap, so a
 * binding set in XAML or code reaches those elements. The callbacks dereference those fields, so
 * they rely on InitializeComponent having run in the constructor before any value is set.
 */
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.CustomElements
{
  public sealed partial class CheckXButtons : Grid
  {
    /// <summary>
    /// The default is null, and the callback runs on every SetValue, whether it comes from the
    /// wrapper property below or from a binding.
    /// </summary>
    public static readonly BindableProperty AffirmativeCommandProperty =
      BindableProperty.Create("AffirmativeCommand", typeof(ICommand), typeof(CheckXButtons), null,
        propertyChanged: AffirmativeCommandChanged);

    public static readonly BindableProperty AffirmativeCommandParameterProperty =
      BindableProperty.Create("AffirmativeCommandParameter", typeof(object), typeof(CheckXButtons), null,
        propertyChanged: AffirmativeCommandParameterChanged);

    public static readonly BindableProperty NegativeCommandProperty =
      BindableProperty.Create("NegativeCommand", typeof(ICommand), typeof(CheckXButtons), null,
        propertyChanged: NegativeCommandChanged);

    public static readonly BindableProperty NegativeCommandParameterProperty =
      BindableProperty.Create("NegativeCommandParameter", typeof(object), typeof(CheckXButtons), null,
        propertyChanged: NegativeCommandParameterChanged);

    /// <summary>
    /// A null newvalue also goes through, which clears the command on _affirmativeTap.
    /// </summary>
    private static void AffirmativeCommandChanged(BindableObject bindable, object oldvalue, object newvalue) {
      ((CheckXButtons)bindable)._affirmativeTap.Command = (ICommand)newvalue;
    }

    public ICommand AffirmativeCommand {
      get { return (ICommand)GetValue(AffirmativeCommandProperty); }
      set {
        // For an interface type, == compares references, so assigning the same command instance
        // again skips both SetValue and the notification.
        if( AffirmativeCommand == value ) {
          return;
        }
        SetValue(AffirmativeCommandProperty, value);
        OnPropertyChanged();
      }
    }

    private static void AffirmativeCommandParameterChanged(BindableObject bindable, object oldvalue, object newvalue) {
      ((CheckXButtons)bindable)._affirmativeTap.CommandParameter = newvalue;
    }

    public object AffirmativeCommandParameter {
      get { return GetValue(AffirmativeCommandParameterProperty); }
      set {
        // Here == on object is reference equality: two separately boxed 5s compare unequal, so the
        // value is still set and the callback runs.
        if( AffirmativeCommandParameter == value ) {
          return;
        }

        SetValue(AffirmativeCommandParameterProperty, value);
        OnPropertyChanged();
      }
    }

    private static void NegativeCommandChanged(BindableObject bindable, object oldvalue, object newvalue) {
      ((CheckXButtons)bindable)._negativeTap.Command = (ICommand)newvalue;
    }

    public ICommand NegativeCommand {
      get { return (ICommand)GetValue(NegativeCommandProperty); }
      set {
        if( NegativeCommand == value ) {
          return;
        }
        SetValue(NegativeCommandProperty, value);
        OnPropertyChanged();
      }
    }

    private static void NegativeCommandParameterChanged(BindableObject bindable, object oldvalue, object newvalue) {
      ((CheckXButtons)bindable)._negativeTap.CommandParameter = newvalue;
    }

    public object NegativeCommandParameter {
      get { return GetValue(NegativeCommandParameterProperty); }
      set {
        if( NegativeCommandParameter == value ) {
          return;
        }
        SetValue(NegativeCommandParameterProperty, value);
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// InitializeComponent creates _affirmativeTap and _negativeTap, which the changed callbacks
    /// write to.
    /// </summary>
    public CheckXButtons() {
      InitializeComponent();
    }
  }
}
