/*
 * Builds a profile form page that checks name, email, gender and date-of-birth inputs before
 * continuing a registration flow. The click handler only runs its checks when count equals 1;
 * otherwise it shows a terms-and-conditions message. Fields are checked one at a time in a fixed
 * order, and the first failing field gets error text. When all pass, a parsed response decides
 * between a confirmation prompt and leaving the page. Confirming stores the joined full name in
 * secure storage and copies the form values into a registration request.
 */
using System;
using Xamarin.Forms;
using PrineRo.DataService;
using Plugin.SecureStorage;
using PrineRo.Components;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using Acr.UserDialogs;
using Newtonsoft.Json;

namespace PrineRo.Views
{
	public partial class Profile : ContentPage
	{
        /// <summary>
        /// Gates submission: the handler validates only when this equals 1, and any other value,
        /// including the default 0, shows the terms message instead.
        /// </summary>
        int count;
        DataServices service;
        public Profile ()
		{
			InitializeComponent ();
            // The picker offers exactly these two gender options.
            var gendertype1 = new[] { "Male" , "Female" };
            genderPicker.FinItemSource = gendertype1;
            updateProfileButton.Clicked += UpdateProfileButton_Clicked;
            service = new DataServices(new RestClient());
        }

        /// <summary>
        /// Each check is an else-if, so one click marks only the first failing field, in the order
        /// first, middle and last name, email, gender, DOB.
        /// </summary>
        private async void UpdateProfileButton_Clicked(object sender, EventArgs e)
        {
            if (count == 1)
            {
                if (string.IsNullOrEmpty(fnameEntry.FinEntryText))
                {
                    // Each failing branch sets FinIsValid to true together with the matching error
                    // text.
                    fnameEntry.FinIsValid = true;
                    fnameEntry.FinErrorText = "Please Enter First Name";
                }
                else if (Regex.IsMatch(fnameEntry.FinEntryText, @"^[0-9]*$"))
                {
                    // The pattern ^[0-9]*$ matches digits-only text, so "123" is rejected while
                    // "Ann2" passes; empty text is already caught by the branch above.
                    fnameEntry.FinIsValid = false;
                    fnameEntry.FinIsValid = true;
                    fnameEntry.FinErrorText = "Please Enter Valid First Name";
                }
                else if (string.IsNullOrEmpty(mnameEntry.FinEntryText))
                {
                    mnameEntry.FinIsValid = false;
                    mnameEntry.FinIsValid = true;
                    mnameEntry.FinErrorText = "Please Enter middle Name";
                }
                else if (Regex.IsMatch(mnameEntry.FinEntryText, @"^[0-9]*$"))
                {
                    mnameEntry.FinIsValid = true;
                    mnameEntry.FinErrorText = "Please Enter Valid middle Name";
                }
                else if (string.IsNullOrEmpty(lnameEntry.FinEntryText))
                {
                    lnameEntry.FinIsValid = false;
                    lnameEntry.FinIsValid = true;
                    lnameEntry.FinErrorText = "Please Enter Last Name";
                }
                else if (Regex.IsMatch(lnameEntry.FinEntryText, @"^[0-9]*$"))
                {
                    lnameEntry.FinIsValid = true;
                    lnameEntry.FinErrorText = "Please Enter Valid Last Name";
                }
                else if (string.IsNullOrEmpty(emailEntry.FinEntryText))
                {
                    emailEntry.FinIsValid = true;
                    emailEntry.FinErrorText = "Please Enter Email ID";
                }
                else if (string.IsNullOrEmpty(genderPicker.FinSelectedItem))
                {
                    genderPicker.FinIsValid = true;
                    genderPicker.FinErrorText = "Please select Gender";
                }
                else if (string.IsNullOrEmpty(dobEntry.FinDateItem.ToString()))
                {
                    dobEntry.FinIsValid = true;
                    dobEntry.FinErrorText = "Please select DOB";
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Validating MobileNo....");
                        UserDialogs.Instance.HideLoading();
                        UPIValueResponse result = JsonConvert.DeserializeObject<UPIValueResponse>(null);
                        // A msgId of "0" leads to the confirmation prompt; any other value shows
                        // the response message and pops the page.
                        if (result.msgId.Equals ("0"))
                        {
                            bool answer = await DisplayAlert(FinUPIData.BankName, "Your Mobile No is " + (string)result.mobileNo, FinUPIData.msgOK, FinUPIData.msgCancel);
                            if (answer)
                            {
                                // Parts are joined with single spaces, so "Ann", "Marie" and "Lee"
                                // give "Ann Marie Lee", stored under the key loginNameSettings.
                                string nameAsString = fnameEntry.FinEntryText + " " + mnameEntry.FinEntryText + " " + lnameEntry.FinEntryText;
                                if (!string.IsNullOrEmpty(nameAsString))
                                {
                                    CrossSecureStorage.Current.SetValue("loginNameSettings", nameAsString);
                                }
                                // The request takes first name, last name, email, DOB text and
                                // gender; the middle name goes only into the stored full name.
                                RegPSPReq regPSP = new RegPSPReq();
                                regPSP.fName = fnameEntry.FinEntryText;
                                regPSP.lName = lnameEntry.FinEntryText;
                                regPSP.email = emailEntry.FinEntryText;
                                regPSP.dob = dobEntry.FinDateItem.ToString();
                                regPSP.gender = genderPicker.FinSelectedItem;
                            }
                            else
                            {
                                // Declining the prompt shows the try-again message and keeps the
                                // user on the page.
                                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                            }

                        }
                        else
                        {
                            await DisplayAlert(FinUPIData.BankName, result.msg, FinUPIData.msgOK);
                            await Navigation.PopAsync();
                        }
                    }
                    catch(Exception error)
                    {
                        // Hiding the loading dialog here keeps it from staying on screen when any
                        // step in the try block throws.
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                    }
                }
            }
            else
            {
                 // Reached whenever count is not 1, so none of the fields are checked.
                 await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TERMANDCONDITION, FinUPIData.msgOK);

            }
        }
    }
}
