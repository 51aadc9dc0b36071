/*
 * A popup page with two handlers: one sets a shared string flag to "true" and opens the mandate
 * list, the other opens mandate creation, both pushed without animation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
namespace PrineRo.Views.Mandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateOptionsPopList : PopupPage
    {
        public MandateOptionsPopList()
        {
            InitializeComponent();
        }


        private async void frm_galleryscan(object sender, EventArgs e)
        {

            // The flag is stored as the string "true" and is set before the push.
            ObvaTro.FinUPIData.MandateListPage= "true";
            await Navigation.PushAsync(new Mandate.MyMandate.MandateList(), false);
        }
        private async void frm_directscan(object sender, EventArgs e)
        {

            // Leaves the shared flag unchanged.
            await Navigation.PushAsync(new Mandate.Create.CreateMandate(), false);
        }

    }
}
