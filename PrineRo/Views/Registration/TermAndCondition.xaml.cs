/*
 * Terms popup: proceed opens the next registration page; exit asks for confirmation, then has the
 * platform helper close the app.
 */
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Views.RegistrationNew;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermAndCondition : PopupPage
    {
        public TermAndCondition()
        {
            InitializeComponent();
            // Buttons exist only after InitializeComponent loads the XAML.
            proceedButton.Clicked += ProceedButton_Clicked;
            exitButton.Clicked += ExitButton_Clicked;
        }

        private void ExitButton_Clicked(object sender, EventArgs e)
        {
            // The result is true for "Yes"; the handler returns without waiting for the answer.
            DisplayAlert(FinUPIData.BankName, "Do you want to exit?", "Yes", "No").ContinueWith(task =>
            {
                if (task.Result) 
                {
                    DependencyService.Get<IPlatFormHelper>().CloseApp();
                }
            });
        }
        
        private async void ProceedButton_Clicked(object sender, EventArgs e)
        {
            // False pushes the page without animation.
            await Navigation.PushAsync(new DBSingleSim(),false);
        }
    }
}
