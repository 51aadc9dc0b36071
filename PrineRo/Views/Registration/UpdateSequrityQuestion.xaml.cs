/*
 * Lets the user pick a security question and submit a new answer for it. The constructor wires the
 * button and picker handlers, and OnAppearing fills the picker through _security.collectQuest.
 * Changing the picker stores the chosen question's id in Secid. The click handler then reads
 * Secid, so a selection must come before submitting. The click handler checks the session and
 * connectivity and validates both inputs. It then sends the id and answer through DataServices,
 * parses the JSON reply and returns to MasterMainPage.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using PrineRo.Views.MasterViews;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateSequrityQuestion : ContentPage
    {
        /// <summary>
        /// Supplies the question list to the picker and maps a selected question text back to its
        /// id.
        /// </summary>
        SecurityQuesModel _security;
        DataServices service;
        UpiCommonResponse _upiresponse;
        /// <summary>
        /// Id of the picked question; it stays at the int default of 0 until the picker's selection
        /// changes.
        /// </summary>
        int Secid;
        public UpdateSequrityQuestion()
        {
            InitializeComponent();
            service = new DataServices(new RestClient());
            setpassButton.Clicked += SetpassButton_Clicked;
            _security = new SecurityQuesModel();
            SecuirityQuesPicker.FinSelectionIndexChanged += SecuirityQuesPicker_FinSelectionIndexChanged;
        }

        private void SecuirityQuesPicker_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            // Converts the selected question text into its id so the click handler can send the id
            // rather than the text.
            Secid = _security.GetQuedtionId(SecuirityQuesPicker.FinSelectedItem);
        }

        private async void SetpassButton_Clicked(object sender, EventArgs e)
        {

            // Disabled while the request runs so repeated taps don't send duplicate updates, then
            // re-enabled at the end of the handler.
            setpassButton.IsEnabled = false;


            bool SessionExp = TSession.sessionTimeOut(FinUPIData.setOlderDate);

            // A false result from the session check replaces the whole navigation stack with the
            // login page and skips the update.
            if (!SessionExp)
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {

                    if (string.IsNullOrEmpty(SecuirityQuesPicker.FinSelectedItem))
                    {
                        // Sets FinIsValid and FinErrorText on the picker to show the message under
                        // it; nothing is sent until a question is chosen.
                        SecuirityQuesPicker.FinIsValid = true;
                        SecuirityQuesPicker.FinErrorText = "Please Select Question";
                    }
                    else if (string.IsNullOrEmpty(ansEntry.FinEntryText))
                    {
                        ansEntry.FinIsValid = true;
                        ansEntry.FinErrorText = "Please enter answer";
                    }
                    else
                    {
                        string ans = ansEntry.FinEntryText;
                        int quesid = Secid;

                        UserDialogs.Instance.ShowLoading("Please wait...");
                        var responseData = await service.UpdateSequrityQuestion(quesid, ans);
                        UserDialogs.Instance.HideLoading();
                        _upiresponse = JsonConvert.DeserializeObject<UpiCommonResponse>(responseData);
                        // Success is any response code containing "000", so both "000" and "1000"
                        // take this branch.
                        if (_upiresponse.ResponseCode.Contains("000"))
                        {
                            await DisplayAlert(FinUPIData.BankName, "Security question updated successfully!", "OK");
                            App.current.MainPage = new NavigationPage(new MasterMainPage());
                        }
                        else
                        {
                            // The server's Response text is shown as the failure message, and
                            // navigation continues to the main page like on success.
                            await DisplayAlert(FinUPIData.BankName, _upiresponse.Response, "OK");
                            App.current.MainPage = new NavigationPage(new MasterMainPage());
                        }

                    }

                }
                else
                {
                    // Network error
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
                }
            }
            setpassButton.IsEnabled = true;
        }

        protected override bool OnBackButtonPressed()
        {
            // Back press rebuilds the main page instead of popping, and returning true stops the
            // default back navigation.
            App.current.MainPage = new NavigationPage(new MasterMainPage());

            return true;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();


            try
            {


                UserDialogs.Instance.ShowLoading("Please wait...");
                await _security.collectQuest();
                UserDialogs.Instance.HideLoading();
                // A non-empty list becomes the picker's source; an empty one disables the picker
                // and tells the user.
                if (_security.QuestSource.Count > 0)
                {
                    SecuirityQuesPicker.FinItemSource = _security.QuestSource;
                }
                else if (_security.QuestSource.Count == 0)
                {
                    SecuirityQuesPicker.FinIsEnabled = false;
                    await UserDialogs.Instance.ConfirmAsync("No Security questions available", FinUPIData.BankName, "Ok", "Cancel");

                }
                else
                {
                    await DisplayAlert(FinUPIData.BankName, _upiresponse.ResponseMessage, FinUPIData.msgOK, " ");
                }
            }
            catch (Exception)
            {
                // Hides the spinner here because an exception from collectQuest skips the
                // HideLoading call above.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, "Unable to load security questions. Please try again.", FinUPIData.msgOK);
            }
        }
    }
}
