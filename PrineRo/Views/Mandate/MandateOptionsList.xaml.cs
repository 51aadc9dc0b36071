/*
 * Presents four mandate options as a Xamarin.Forms page. Each handler sets the shared static
 * FinUPIData.MandateListPage to "true", then pushes its page without animation.
 */
using PrineRo.ObvaTro;
using PrineRo.Views.Mandate.Create;
using PrineRo.Views.Mandate.MyMandate;
using PrineRo.Views.Mandate.RequestMandate;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateOptionsList : ContentPage
    {
        public MandateOptionsList()
        {
            // Loads the compiled XAML, which must happen before any named element on the page is
            // used.
            InitializeComponent();
        }

        private async void createmandate(object sender, EventArgs e)
        {
            // The flag is set before the push, so the new page already sees it while it is being
            // built.
            FinUPIData.MandateListPage = "true";
            await Navigation.PushAsync(new CreateMandate(), false);

        }
        private async void mymandate(object sender, EventArgs e)
        {
            FinUPIData.MandateListPage = "true";
            await Navigation.PushAsync(new MandateList(), false);

        }

        private async void requestMandate(object sender, EventArgs e)
        {
            FinUPIData.MandateListPage = "true";
            await Navigation.PushAsync(new RequestMandateDetails(), false);

        }
        private async void requestedMandate(object sender, EventArgs e)
        {
            FinUPIData.MandateListPage = "true";
            await Navigation.PushAsync(new RequestMandateList(), false);

        }
    }
}
