/*
 * Fills a UPI mandate form from a scanned QR payload and passes the entered values on to a details
 * popup. When the page appears, it loads payee data, has the platform helper parse the scan into a
 * key/value dictionary and, for "Regular" codes, checks the payee address using the first
 * registered account. It then prefills the name, remark, amount and account list, guided by the
 * shared FinUPIData flags. The account entry's focus handlers and list tap set the chosen account
 * number, and the Next button validates the form before pushing CreateMandateDetails.
 */
using PrineRo.Components;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.ScanMandate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateMandateAmountviaScan : ContentPage
    {
        PayeeVM payeevm = new PayeeVM();
        DBAccountDetails _bdModel = new DBAccountDetails();
        ValAddViewModel _valViewModel = new ValAddViewModel();
        UpiMainResponse _ObjectResponse = new UpiMainResponse();
        string scandata;
        /// <summary>
        /// virtid is set in OnAppearing and AccountNo by a list tap; both are read by
        /// NextBtn_Clicked, so AccountNo stays null until an account is tapped.
        /// </summary>
        string UPIName, Checked, UPIId, AccountNo, virtid;
        Dictionary<string, string> sacndataDict = new Dictionary<string, string>();
        /// <summary>
        /// Starts as "1" and becomes "2" on the first focus; no shown code resets it, so every
        /// later unfocus shows the account list.
        /// </summary>
        public string dataa = "1";

        public CreateMandateAmountviaScan(string sacndata)
        {
            InitializeComponent();
            // Limits the To date to 90 days from now.
            scandata = sacndata;               todate.MaximumDate = Convert.ToDateTime(DateTime.Now.AddDays(90));
            nextBtn.Clicked += NextBtn_Clicked;
            vpaPayeeEntry.Focused += VpaPayeeEntry_Focused;
            vpaPayeeEntry.Unfocused += VpaPayeeEntry_Unfocused;
        }

        private async void NextBtn_Clicked(object sender, EventArgs e)
        {
            string Fromdate = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", fromdate.Date);
            string Todate = string.Format("{0:dd MMM yyyy hh:mm:ss tt}", todate.Date);
            // Nothing happens until the account entry has text; after that, checks run in order
            // and only the first failing one is reported.
            if (!string.IsNullOrEmpty(vpaPayeeEntry.Text))
            {               if (string.IsNullOrEmpty(virtualAmount.FinEntryText))
                {
                    virtualAmount.FinIsValid = false;
                    virtualAmount.FinIsValid = true;
                    virtualAmount.FinErrorText = "Please enter an amount";
                }
                else if (string.IsNullOrEmpty(Fromdate))
                {
                    UserDialogs.Instance.Toast("Select From Date");
                }
                else if (string.IsNullOrEmpty(Todate))
                {
                    UserDialogs.Instance.Toast("Select To Date");
                }
                else if (fromdate.Date > todate.Date)
                {
                    UserDialogs.Instance.Toast("From Date can not be greater than To Date");
                }
                else
                {
                    try
                    {
                        // Parses the formatted strings back using the current culture to get the
                        // DateTime values passed on.
                        DateTime dt1 = Convert.ToDateTime(Fromdate);
                        DateTime dt2 = Convert.ToDateTime(Todate);
                        string UPIname = upiName.Text;
                        string Amountvalue = virtualAmount.FinEntryText;
                        // Frequency is read from the component's placeholder, not its entry text.
                        string yourfreq = frequency.FinPlaceholder;
                        string fromdt = fromdate.Date.ToString().Split(' ')[0];
                        string Todt = todate.Date.ToString().Split(' ')[0];
                        string remarks = remark.FinEntryText;
                        // Gives "Y" or "N"; OnAppearing ticks this box for Regular codes.
                        if (OtherACCheckBox.Checked)
                        {
                            Checked = "Y";
                        }
                        else
                        {
                            Checked = "N";
                        }

                        // The amount may carry the "₹ " prefix added in OnAppearing; any exception
                        // from building or pushing the popup is caught without a message.
                        await PopupNavigation.PushAsync(new Create.CreateMandateDetails(UPIname, virtid, Amountvalue, yourfreq, dt1, dt2, remarks, AccountNo, Checked));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void VpaPayeeEntry_Focused(object sender, FocusEventArgs e)
        {
            // Hides the soft keyboard through the platform IKeyboardHide service, then marks the
            // entry as focused.
            DependencyService.Get<IKeyboardHide>().HideKeyboard();
            dataa = "2";
        }

        private async void VpaPayeeEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Shows the account list only once the entry has been focused.
            if (dataa.Equals("2"))
            {
                vpaPayees_.IsVisible = true;
            }
            else
            {
                vpaPayees_.IsVisible = false;
            }
        }

        private async void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;
            // Keeps the text before the first "(" as the account number: "1234 (Savings)" gives
            // "1234 " with its trailing space, and text without "(" is kept whole.
            string[] validateAmount = vpaPayeeEntry.Text.Split('(');
            AccountNo = validateAmount[0];
            vpaPayeeEntry.Text = e.Item.ToString();
            ErrorLine.IsVisible = false;
            vpaPayees_.IsVisible = false;
        }

        protected override async void OnAppearing()
        {
            try
            {
                // Payee data is loaded before parsing and loaded again below when MandateFlag is
                // set.
                await payeevm.GetAllDetails();
                // A missing key in the returned dictionary throws KeyNotFoundException, which the
                // outer catch turns into the common error alert.
                sacndataDict = await DependencyService.Get<IPlatFormHelper>().getScannerData(scandata);
                // Other QR types leave the form unfilled.
                if (sacndataDict["QrType"] == "Regular")
                {
                    virtid = string.IsNullOrEmpty(sacndataDict["setPa"]) ? "" : sacndataDict["setPa"];                   if (!string.IsNullOrEmpty(virtid))
                    {
                        UserDialogs.Instance.ShowLoading("Loading...");
                        // Throws if no registered account exists; the outer catch then hides the
                        // loader.
                        UpiRegisteredAccounts RegisteredAccounts = _bdModel.bddatamainsource[0];
                        
                        try
                        {
                            _ObjectResponse = await _valViewModel.reqValAdd(RegisteredAccounts, virtid);
                        }
                        catch (Exception)
                        {
                            // A failed request is given code "100" so the check below takes the
                            // error branch.
                            _ObjectResponse.ResponseCode = "100";
                            _ObjectResponse.ResponseMessage = FINUPIMSG.COMMON_ERROR;
                        }

                        UserDialogs.Instance.HideLoading();
                        // "000" means success, and Response then holds the payee name.
                        if (_ObjectResponse.ResponseCode.Equals("000"))
                        {
                            UserDialogs.Instance.HideLoading();
                            upiName.Text = _ObjectResponse.Response;
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            upiName.Text = "";
                            await DisplayAlert(FinUPIData.BankName, _ObjectResponse.Response, FinUPIData.msgOK);
                        }
                    }

                    // The remark defaults to "UPI Mandate" when the scan has no note.
                    remark.FinEntryText = string.IsNullOrEmpty(sacndataDict["setTn"]) ? "UPI Mandate" : sacndataDict["setTn"];                   OtherACCheckBox.Checked = true;

                    // The account list is bound only when MandateFlag is "true"; this branch
                    // clears MandateFlag and MandatePopFlag so later visits skip it and don't pop.
                    if (FinUPIData.MandateFlag.Equals("true"))
                    {
                        FinUPIData.MandatePopFlag = "false";
                        UserDialogs.Instance.ShowLoading("Fetching your Accounts..");
                        await payeevm.GetAllDetails();
                        FinUPIData.MandateFlag = "false";
                        UserDialogs.Instance.HideLoading();
                        vpaPayees_.ItemsSource = payeevm.MaskedAccounts;
                        UserDialogs.Instance.HideLoading();
                    }

                    // When MandateFlag was not set and MandatePopFlag is still "true", the page
                    // returns to the navigation root.
                    if (FinUPIData.MandatePopFlag.Equals("true"))
                    {
                        await Navigation.PopToRootAsync();
                    }

                    // An empty value or the literal text "null" leaves the amount blank;
                    // otherwise, for example, "150.00" becomes "₹ 150.00".
                    if (string.IsNullOrEmpty(sacndataDict["setAm"]))
                    {
                        virtualAmount.FinEntryText = "";
                    }
                    else if (sacndataDict["setAm"].Equals("null"))
                    {
                        virtualAmount.FinEntryText = "";
                    }
                    else
                    {
                        virtualAmount.FinEntryText = "₹ " + sacndataDict["setAm"];
                    }
                }
            }
            catch (Exception)
            {
                // Closes any loader left open by a failed step before showing the alert.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.COMMON_ERROR, FinUPIData.msgOK);
            }
        }
    }
}
