/*
 * Keeps the destination picker in step with the page model: once a binding context is set, each
 * change notice for the destination choices empties the picker and refills it with each choice's
 * name.
 */
using UI.Common.CustomElements;
using Xamarin.Forms;

namespace UI.Transfers
{
	public partial class TransfersPage : BaseContentPage
	{
		public TransfersPage()
		{
		    InitializeComponent();

            BindingContextChanged += (sender, args) => {
                if (BindingContext != null) {

                    // The cast throws if the binding context is not an ITransfersPageModel.
                    var pageModel = (ITransfersPageModel)BindingContext;
                    pageModel.PropertyChanged += (o, eventArgs) => {
                        if (eventArgs.PropertyName == "TransferDestinationChoices") {
                            // Clearing first keeps names from piling up when the choices are
                            // raised again.
                            _destinationPicker.Items.Clear();
                            foreach (var dest in pageModel.TransferDestinationChoices) {
                                _destinationPicker.Items.Add(dest.Name);
                            }
                        }
                    };
                }
            };
        }
	}
}
