using UI.Common.CustomElements;
 using Xamarin.Forms;
 using Xamarin.Forms.Xaml;

 namespace UI.Schedule {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class SchedulePage : BaseContentPage {
  }
}
