/*
 * Runs a registration page that checks name, email, date of birth, gender and a virtual id, asks a
 * data service whether the virtual address is available, and submits registration through a
 * platform service. Pressing Enter in the virtual entry or tapping the check button both run the
 * availability check. That check may open a popup of suggested addresses, and the chosen one is
 * copied back into the entry when the popup closes. A static counter toggled by tapping an image
 * acts as the terms checkbox, and sign-up goes ahead only while it equals 1.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterHere : ContentPage
    {
        /// <summary>
        /// Static, so every instance of this page shares it. Tapping the image flips it between 0
        /// and 1, and 1 means the terms are accepted.
        /// </summary>
        static int count = 0;
       
        /// <summary>
        /// Created in the constructor and used only by the availability check.
        /// </summary>
        DataServices service;
        /// <summary>
        /// Static flag set to true when the suggestion popup closes.
        /// </summary>
        public static bool Ispage;

        public RegisterHere()
        {
            try
            {
                InitializeComponent();
                signUp.Clicked += SignUp_Clicked;
                CheckAvailbility.Ispage = false;
                service = new DataServices(new RestClient());
                // Both events go to the same handler, so pressing Enter in the virtual entry and
                // tapping the check button do the same thing.
                virtualEntry.Completed += VirtualEntry_Completed;
                btncheck.Clicked += VirtualEntry_Completed;
                string[] GenderType = {
                 "Male",
                 "Female",
                 "Transgender",
                };

                // Three fixed options. Gender validation only requires that some item is selected.
                genderPicker.FinItemSource = GenderType;
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// The first-name check is a standalone if. From the last name onward, checks form one
        /// else-if chain that stops at the first failure. The availability request is sent whenever
        /// that chain passes, whatever the first-name result.
        /// </summary>
        async void VirtualEntry_Completed(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.fnameEntry.FinEntryText))
            {
                // On these fields, setting FinIsValid to true together with FinErrorText is how an
                // error message is shown.
                this.fnameEntry.FinIsValid = true;
                this.fnameEntry.FinErrorText = "Please Enter First Name";
            }
            else if (!Regex.IsMatch(this.fnameEntry.FinEntryText.ToString(), "^[a-z|A-Z]*$"))
            {
                this.fnameEntry.FinIsValid = false;
                this.fnameEntry.FinIsValid = true;
                this.fnameEntry.FinErrorText = "Please Enter Valid First Name";
            }

            //Last Name Validation
            if (string.IsNullOrEmpty(this.lnameEntry.FinEntryText))
            {
                this.lnameEntry.FinIsValid = true;
                this.lnameEntry.FinErrorText = "Please Enter Last Name";
            }
            else if (!Regex.IsMatch(this.lnameEntry.FinEntryText.ToString(), "^[a-z|A-Z]*$"))
            {
                this.lnameEntry.FinIsValid = false;
                this.lnameEntry.FinIsValid = true;
                this.lnameEntry.FinErrorText = "Please Enter Valid Last Name";
            }

            //Email Validtaion
            else if (string.IsNullOrEmpty(this.emailEntry.FinEntryText))
            {
                this.emailEntry.FinIsValid = true;
                this.emailEntry.FinErrorText = "Please Enter Email ID";
            }
            else if (!Regex.IsMatch(this.emailEntry.FinEntryText.ToString(), "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z0-9_\\-\\.]+)$"))
            {
                // The pattern needs one or more letters, digits, '_', '-' or '.' on each side of
                // exactly one '@'. For example, "a.b@bank" passes, while "a@b@c" and "@bank" fail.
                this.emailEntry.FinIsValid = false;
                this.emailEntry.FinIsValid = true;
                this.emailEntry.FinErrorText = "Please Enter valid Email ID";
            }
            //DOB Validation
            else if (string.IsNullOrEmpty(this.dobEntry.FinDateItem.Date.ToString()))
            {
                this.dobEntry.FinIsValid = true;
                this.dobEntry.FinErrorText = "Please Select Date";
            }
            else if (this.dobEntry.FinDateItem.Date > DateTime.Now.Date)
            {
                // Only dates after today are rejected, so today's date is accepted.
                this.dobEntry.FinIsValid = false;
                this.dobEntry.FinIsValid = true;
                this.dobEntry.FinErrorText = "Please Select Valid Date";
            }
            //Gender validation
            else if (string.IsNullOrEmpty(this.genderPicker.FinSelectedItem))
            {
                this.genderPicker.FinIsValid = true;
                this.genderPicker.FinErrorText = "Please Select gender";
            }
            //Virtual ID Validation
            else if (string.IsNullOrEmpty(this.virtualEntry.Text))
            {
                // This shows a toast instead of a field error, because the virtual entry is a
                // plain entry without the error properties.
                UserDialogs.Instance.Toast("Please Enter Virtual Id");
            }
            else
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Wait......");

                    // Collects the name and birth date sent with the availability check. The date
                    // is formatted as yyyy-MM-dd, so 5 March 1990 becomes "1990-03-05".
                    var register = new UpiCheckVPARequest();
                    register.FirstName = this.fnameEntry.FinEntryText;
                    register.LastName = this.lnameEntry.FinEntryText;
                    register.BirthDate = string.Format("{0:yyyy-MM-dd}", this.dobEntry.FinDateItem.Date);
                    // Text without '@' gets the bank domain appended, so "john" becomes "john"
                    // plus FinUPIData.BankDomainName. Text that already has '@' is used as typed.
                    var virtualAdd = this.virtualEntry.Text.Contains("@") ? this.virtualEntry.Text : this.virtualEntry.Text + FinUPIData.BankDomainName;

                    UserDialogs.Instance.ShowLoading("Validating VirtualId....");
                    var Result = await service.CheckValidateAddressAvailability(virtualAdd, register.FirstName, register.LastName, register.BirthDate);
                    UserDialogs.Instance.HideLoading();
                    // A ResponseCode of "100" means the service returned suggested addresses. Any
                    // other code shows the service's message instead.
                    var _result = JsonConvert.DeserializeObject<UpiMainResponse>(Result);
                    if (_result.ResponseCode.Equals("100"))
                    {
                        List<Suggestion> suggestions = new List<Suggestion>();

                        // Each suggested address string is wrapped in a Suggestion so the popup
                        // can list it.
                        foreach (var item in _result.Suggestions)
                        {
                            suggestions.Add(new Suggestion() { suggitem = item });
                        }
                        VirtualSugg __page = new VirtualSugg(suggestions);
                        // When the popup closes, the static selectedVirtualId on VirtualSugg
                        // overwrites the virtual entry. It runs the base page's OnAppearing, not
                        // this class's override.
                        __page.Disappearing += (object sen, EventArgs e1) =>
                        {
                            base.OnAppearing();
                            virtualAdd = VirtualSugg.selectedVirtualId;
                            this.virtualEntry.Text = virtualAdd;
                            Ispage = true;
                        };
                        await Navigation.PushPopupAsync(__page);
                    }
                    else
                    {
                        await DisplayAlert(FinUPIData.BankName, _result.ResponseMessage, FinUPIData.msgOK);
                    }
                }
                catch (Exception ex)
                {
                    // Hides the loading dialog here because the exception can occur after
                    // ShowLoading and before HideLoading runs.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                }
            }
        }
        /// <summary>
        /// With count at 0, a tap makes it 1 and shows check.png. With count at 1, a tap resets it
        /// to 0 and shows uncheck.png.
        /// </summary>
        public void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            count = count + 1;
            if (count == 1)
                img.Source = "check.png";
            else
            {
                count = 0;
                img.Source = "uncheck.png";
            }
        }
        /// <summary>
        /// Validation here is one else-if chain that stops at the first failing field. Email is
        /// only checked for being non-empty, with no pattern. Submission happens only while the
        /// terms counter equals 1.
        /// </summary>
        async void SignUp_Clicked(object sender, EventArgs e)
        {

            if (count == 1)
            {
                if (string.IsNullOrEmpty(this.fnameEntry.FinEntryText))
                {
                    this.fnameEntry.FinIsValid = true;
                    this.fnameEntry.FinErrorText = "Please Enter First Name";
                }
                else if (!Regex.IsMatch(this.fnameEntry.FinEntryText.ToString(), "^[a-z|A-Z]*$"))
                {
                    this.fnameEntry.FinIsValid = false;
                    this.fnameEntry.FinIsValid = true;
                    this.fnameEntry.FinErrorText = "Please Enter Valid First Name";
                }

                //Last Name Validation
                else if (string.IsNullOrEmpty(this.lnameEntry.FinEntryText))
                {
                    this.lnameEntry.FinIsValid = true;
                    this.lnameEntry.FinErrorText = "Please Enter Last Name";
                }
                else if (!Regex.IsMatch(this.lnameEntry.FinEntryText.ToString(), "^[a-z|A-Z]*$"))
                {
                    this.lnameEntry.FinIsValid = false;
                    this.lnameEntry.FinIsValid = true;
                    this.lnameEntry.FinErrorText = "Please Enter Valid Last Name";
                }

                //Email Validtaion
                else if (string.IsNullOrEmpty(this.emailEntry.FinEntryText))
                {
                    this.emailEntry.FinIsValid = true;
                    this.emailEntry.FinErrorText = "Please Enter Email ID";
                }
                //DOB Validation
                else if (string.IsNullOrEmpty(this.dobEntry.FinDateItem.Date.ToString()))
                {
                    this.dobEntry.FinIsValid = true;
                    this.dobEntry.FinErrorText = "Please Select Date";
                }
                else if (Convert.ToDateTime(this.dobEntry.FinDateItem.Date) > DateTime.Now.Date)
                {
                    this.dobEntry.FinIsValid = false;
                    this.dobEntry.FinIsValid = true;
                    this.dobEntry.FinErrorText = "Please Select Valid Date";
                }
                //Gender validation
                else if (string.IsNullOrEmpty(this.genderPicker.FinSelectedItem))
                {
                    this.genderPicker.FinIsValid = true;
                    this.genderPicker.FinErrorText = "Please Select gender";
                }
                //Virtual ID Validation
                else if (string.IsNullOrEmpty(this.virtualEntry.Text))
                {
                    UserDialogs.Instance.Toast("Please Enter Virtual Id");
                }
                else
                {
                    try
                    {
                        // Same domain completion as the availability check: text without '@' gets
                        // FinUPIData.BankDomainName appended.
                        var virtualAdd = this.virtualEntry.Text.Contains("@") ? this.virtualEntry.Text : this.virtualEntry.Text + FinUPIData.BankDomainName;

                        // Disables the check button while registration runs. It is enabled again
                        // only on failure or exception.
                        this.btncheck.IsEnabled = false;
                        if (!string.IsNullOrEmpty(this.fnameEntry.FinEntryText))
                        {
                            // Stores the first name in secure storage under "loginNameSettings"
                            // before the registration call.
                            CrossSecureStorage.Current.SetValue("loginNameSettings", this.fnameEntry.FinEntryText);
                        }
                        // Fills a registration request from the validated fields, with the date of
                        // birth formatted as yyyy-MM-dd.
                        var register = new UpiRegisterUserRequest();
                        register.FirstName = this.fnameEntry.FinEntryText;
                        register.LastName = this.lnameEntry.FinEntryText;
                        register.Email = this.emailEntry.FinEntryText;
                        register.DateOfBirth = string.Format("{0:yyyy-MM-dd}", this.dobEntry.FinDateItem.Date);
                        register.Gender = this.genderPicker.FinSelectedItem;
                        register.VirtualId = virtualAdd;
                        // The platform IClService implementation, resolved through
                        // DependencyService, reports success as true. On true nothing else happens
                        // here, and the check button stays disabled.
                        var issucess = await DependencyService.Get<IClService>().upiRegisterApp();
                        if (!issucess)
                        {
                            this.btncheck.IsEnabled = true;
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.btncheck.IsEnabled = true;
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TRYAGAIN, FinUPIData.msgOK);
                    }
                }


            }
            else
            {
                // Shown when the terms image has not been toggled to the checked state.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.TERMANDCONDITION, FinUPIData.msgOK);
            }
        }
        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


    }
}
