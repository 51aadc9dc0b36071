/*
 * Registers the user from a form of name, email, login PIN and security question. A submit tap
 * first runs the fields through a chain of checks and shows the first failure on its control.
 * After the user confirms, it builds an UpiRegisterUserRequest, sends it through DataServices and
 * deserializes an UpiMainResponse. It then branches on the response code to store the Virtual ID
 * and navigate. State is shared through the static FinUPIData (the PINs on Android, PIN length,
 * domain, messages) and secure-storage keys. OnAppearing must fill the question picker before a
 * selection can set Secid, which the request sends.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.Components;
using Plugin.Connectivity;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Linq;
using PrineRo.ViewModel;
using PrineRo.DataService;
using PrineRo.Interface;
using Plugin.SecureStorage;
using PrineRo.Views.Registration;
using PrineRo.Model.PublicService.Request;
using Acr.UserDialogs;
using Newtonsoft.Json;
using PrineRo.ObvaTro;
using PrineRo.Model.RequestModel;

namespace PrineRo.Views.Registration
{
    public partial class SetPassword : ContentPage
    {
        /// <summary>
        /// Created in the constructor over a new RestClient and used in this page for the
        /// RegisterUser call on submit.
        /// </summary>
        DataServices service;
        /// <summary>
        /// Id of the chosen security question; it stays 0 until the picker raises its selection
        /// event.
        /// </summary>
        int Secid;

        SecurityQuesModel _ObjectSecViewModel;
        /// <summary>
        /// Static, so one counter is shared by every SetPassword instance; OnAppearing raises it
        /// each time any of them appears.
        /// </summary>
        static int count = 1;
        public SetPassword()
        {
            try
            {
                InitializeComponent();

                // Handlers are attached after InitializeComponent because the named controls exist
                // only once it has run.
                setpassButton.Clicked += setpassButton_Clicked;
                _ObjectSecViewModel = new SecurityQuesModel();
                service = new DataServices(new RestClient());
                pickSecurity.FinSelectionIndexChanged += PickSecurity_FinSelectionIndexChanged;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps the picked question text back to its id through the view model, so Secid follows
        /// the latest selection and submit sends whatever was stored here last.
        /// </summary>
        void PickSecurity_FinSelectionIndexChanged(object sender, EventArgs e)
        {
            Secid = _ObjectSecViewModel.GetQuedtionId(pickSecurity.FinSelectedItem);
        }

        async void  setpassButton_Clicked(object sender, EventArgs e)
        {
            

            // The checks form one else-if chain, so each tap flags at most one field and the
            // request is sent only when every check passes. Each branch shows its message by
            // setting FinIsValid to true and filling FinErrorText.
            if (string.IsNullOrEmpty(fnameEntry.FinEntryText))
            {
                fnameEntry.FinIsValid = true;
                fnameEntry.FinErrorText = "Please enter first name";
            }
            else if (!Regex.IsMatch(fnameEntry.FinEntryText, "^[a-z|A-Z]*$"))
            {
                // Reached when the name has a character outside the pattern's class, e.g. "Ann2"
                // or "O'Neil". An empty name was already stopped one branch earlier.
                fnameEntry.FinIsValid = false;
                fnameEntry.FinIsValid = true;
                fnameEntry.FinErrorText = "Please enter valid first name";
            }
            else if (string.IsNullOrEmpty(lnameEntry.FinEntryText))
            {
                lnameEntry.FinIsValid = true;
                lnameEntry.FinErrorText = "Please enter last name";
            }
            else if (!Regex.IsMatch(lnameEntry.FinEntryText, "^[a-z|A-Z]*$"))
            {
                lnameEntry.FinIsValid = false;
                lnameEntry.FinIsValid = true;
                lnameEntry.FinErrorText = "Please enter valid last name";
            }

            else if (string.IsNullOrEmpty(emailEntry.FinEntryText))
            {
                emailEntry.FinIsValid = true;
                emailEntry.FinErrorText = "Please enter email ID";
            }
            else if (!Regex.IsMatch(emailEntry.FinEntryText, "\\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\\Z"))
            {
                emailEntry.FinIsValid = false;
                emailEntry.FinIsValid = true;
                emailEntry.FinErrorText = "Please enter valid email Id";
            }
            else if (Device.RuntimePlatform == "Android" && string.IsNullOrEmpty(FinUPIData.PINTWO))
            {
                // On Android the PINs come from FinUPIData.PINTWO and PINTHREE, not from the entry
                // controls, while iOS reads newpinEntry and confirmpinEntry. On any other platform
                // every PIN branch is skipped.
                newpinEntry.FinIsValid = true;
                newpinEntry.FinErrorText = "Please enter Login PIN";
            }
            else if (Device.RuntimePlatform== "iOS" && string.IsNullOrEmpty(newpinEntry.FinEntryText))
            {
                newpinEntry.FinIsValid = true;
                newpinEntry.FinErrorText = "Please enter Login PIN";
            }
            else if (Device.RuntimePlatform == "Android" && FinUPIData.PINTWO.Length != FinUPIData.PINLength)
            {
                // The length must equal FinUPIData.PINLength exactly: with a length of 4, both
                // "123" and "12345" stop here.
                newpinEntry.FinIsValid = false;
                newpinEntry.FinIsValid = true;
                newpinEntry.FinErrorText ="Please Enter a valid " + FinUPIData.PINLength + " digit Login PIN";
            }
            else  if (Device.RuntimePlatform == "iOS" &&  newpinEntry.FinEntryText.Length != FinUPIData.PINLength)
            {
                newpinEntry.FinIsValid = false;
                newpinEntry.FinIsValid = true;
                newpinEntry.FinErrorText = "Please Enter a valid " + FinUPIData.PINLength + " digit Login PIN";
            }
            else if (Device.RuntimePlatform == "Android" && string.IsNullOrEmpty(FinUPIData.PINTHREE))
            {
                confirmpinEntry.FinIsValid = true;
                confirmpinEntry.FinErrorText = "Please enter Confirm PIN";
            }
            else if (Device.RuntimePlatform == "iOS" && string.IsNullOrEmpty(confirmpinEntry.FinEntryText))
            {
                confirmpinEntry.FinIsValid = true;
                confirmpinEntry.FinErrorText = "Please enter Confirm PIN";
            }
            else if (Device.RuntimePlatform == "Android" && FinUPIData.PINTHREE.Length != FinUPIData.PINLength)
            {
                confirmpinEntry.FinIsValid = false;
                confirmpinEntry.FinIsValid = true;
                confirmpinEntry.FinErrorText = "Please Enter a valid " + FinUPIData.PINLength +  " digit Confirm PIN";
            }
            else if (Device.RuntimePlatform == "iOS" && confirmpinEntry.FinEntryText.Length != FinUPIData.PINLength)
            {
                confirmpinEntry.FinIsValid = false;
                confirmpinEntry.FinIsValid = true;
                confirmpinEntry.FinErrorText = "Please Enter a valid " + FinUPIData.PINLength + " digit Confirm PIN";
            }
            else if (Device.RuntimePlatform == "Android" && FinUPIData.PINTWO != FinUPIData.PINTHREE )
            {
                // Equality is tested only after both lengths pass, so "1234" against "1243"
                // reaches this message.
                confirmpinEntry.FinIsValid = false;
                confirmpinEntry.FinIsValid = true;
                confirmpinEntry.FinErrorText = "New PIN and Confirm PIN should be same";
            }
            else if (Device.RuntimePlatform == "iOS" && newpinEntry.FinEntryText != confirmpinEntry.FinEntryText)
            {
                confirmpinEntry.FinIsValid = false;
                confirmpinEntry.FinIsValid = true;
                confirmpinEntry.FinErrorText = "New PIN and Confirm PIN should be same";
            }

            else if (string.IsNullOrEmpty(pickSecurity.FinSelectedItem))
            {
                // The question must be picked before the answer is checked.
                pickSecurity.FinIsValid = false;
                pickSecurity.FinIsValid = true;
                pickSecurity.FinErrorText = "Please select security question";
            }
            else if (string.IsNullOrEmpty(ansEntry.FinEntryText))
            {
                ansEntry.FinIsValid = false;
                ansEntry.FinIsValid = true;
                ansEntry.FinErrorText = "Please enter your answer";
            }
            else if (ansEntry.FinEntryText.StartsWith("."))
            {
                // An answer that begins with a dot, such as ".abc", is rejected; dots later in the
                // answer pass.
                ansEntry.FinIsValid = false;
                ansEntry.FinIsValid = true;
                ansEntry.FinErrorText = "Please enter a valid answer";
            }       

           
            else if (string.IsNullOrEmpty(pickSecurity.FinSelectedItem))
            {
                pickSecurity.FinIsValid = true;
                pickSecurity.FinErrorText = "Please select security question";
            }
            else if (string.IsNullOrEmpty(ansEntry.FinEntryText))
            {
                ansEntry.FinIsValid = true;
                ansEntry.FinErrorText = "Please enter your answer";
            }
           
            else if(await DisplayAlert(FinUPIData.BankName, "Do you want to proceed ? " , FinUPIData.msgOK, FinUPIData.msgCancel))
            {
                try
                {
                    // request is a freshly built object whose DateOfBirth and Gender, whatever
                    // their defaults are, go through setNA into reginfo; the form has no inputs
                    // for them.
                    UpiRegisterUserRequest request = new UpiRegisterUserRequest();
                    var reginfo = new UpiRegisterUserRequest();
                    reginfo.FirstName = setNA(fnameEntry.FinEntryText);
                    reginfo.MiddleName = "";
                    reginfo.LastName = setNA(lnameEntry.FinEntryText);
                    reginfo.DateOfBirth = setNA(request.DateOfBirth);
                    reginfo.Email = setNA(emailEntry.FinEntryText);
                    reginfo.Gender = setNA(request.Gender);
                    // The Virtual ID is the stored mobile number without its first two characters
                    // plus the bank domain, e.g. "919876543210" gives "9876543210" followed by the
                    // domain. A stored value shorter than two characters makes Substring throw,
                    // which the outer catch turns into the common error.
                    reginfo.VirtualId =  setNA(CrossSecureStorage.Current.GetValue("MobileNoSetting", null).Substring(2) +  FinUPIData.BankDomainName);
                    reginfo.SecurityAnswer = setNA(ansEntry.FinEntryText);
                    reginfo.SecurityQuestionId = Secid;
                    if (Device.RuntimePlatform == "Android")
                    {
                        reginfo.PspPin = setNA(FinUPIData.PINTWO);
                    }
                    else
                    {
                        reginfo.PspPin = setNA(newpinEntry.FinEntryText);
                    }
                    reginfo.MobileNumber=  setNA(FinUPIData.mobileNo);
                    reginfo.Imei = setNA(FinUPIData.imei);
                    reginfo.AadhaarNumber="";
                    reginfo.AppOs = FinUPIData.appOs;
                    reginfo.AppVersion = FinUPIData.appVer;
                    reginfo.DeviceId = FinUPIData.deviceId;
                    reginfo.GcmToken = CrossSecureStorage.Current.GetValue("GCMtoken", null);
                    // The loader covers the network call and deserialization; the outer catch
                    // hides it again if either throws.
                    UserDialogs.Instance.ShowLoading("Request in Progress", null);
                    UpiMainResponse jsonResponse = JsonConvert.DeserializeObject<UpiMainResponse>(await service.RegisterUser(reginfo));
                    UserDialogs.Instance.HideLoading();
                    // "000" is success; "002" and "001" lead to AlreadyRegistered when OK is
                    // chosen; any other code shows the message and goes to DBSingleSim.
                    if (jsonResponse.ResponseCode.Equals("000"))
                    {
                       
                        // Rebuilt from storage the same way as reginfo.VirtualId and saved under
                        // the key spelled "VirtaulSetting", the same key the "002" branch writes.
                        var virtualemailId =CrossSecureStorage.Current.GetValue("MobileNoSetting",null).Substring(2) + FinUPIData.BankDomainName;

                        if (!string.IsNullOrEmpty(virtualemailId))
                        {
                            CrossSecureStorage.Current.SetValue("VirtaulSetting", virtualemailId);
                        }
                        FinUPIData.VirtualId = virtualemailId;
                        try
                        {
                            // The cancel text is a single space. status is true only when OK is
                            // chosen, and the registration flags below are written either way.
                            bool status = await DisplayAlert(FinUPIData.BankName,jsonResponse.Response +" Your new Virtual ID is " + CrossSecureStorage.Current.GetValue("MobileNoSetting", null).Substring(2) + FinUPIData.BankDomainName, FinUPIData.msgOK, " ");
                            CrossSecureStorage.Current.SetValue("IsRegisteredCustomer", "true");
                            Helpers.Settings.IsRegisteredCustomer = true;
                            // countTime is reset to "0" as part of marking the customer
                            // registered.
                            CrossSecureStorage.Current.SetValue("countTime", "0");
                            if (Device.RuntimePlatform == "Android")
                            {
                                DependencyService.Get<IPlatFormHelper>().UpdateIntentFilter();
                            }
                            // Login opens only after OK; on the other button the page stays where
                            // it is.
                            if (status)
                            {
                                await Navigation.PushAsync(new NewLogin(), false);
                            }
                            return;
                        }
                        catch (Exception err)
                        {
                            return;
                        }

                    }
                    else if (jsonResponse.ResponseCode.Equals("002"))
                    {
                        
                        // Stores the Virtual ID that was sent, or removes the key when it is
                        // empty, so FinUPIData and storage agree.
                        if (!string.IsNullOrEmpty(reginfo.VirtualId))
                        {
                            CrossSecureStorage.Current.SetValue("VirtaulSetting", reginfo.VirtualId);
                        }
                        else
                        {
                            CrossSecureStorage.Current.DeleteKey("VirtaulSetting");
                            
                        }
                        FinUPIData.VirtualId = reginfo.VirtualId;
                        if (await DisplayAlert(FinUPIData.BankName, jsonResponse.Response , FinUPIData.msgOK, FinUPIData.msgCancel))
                        {
                            await Navigation.PushAsync(new AlreadyRegistered(), false);
                        }
                    }
                    else if (jsonResponse.ResponseCode.Equals("001"))
                    {
                        try
                        {
                            // Unlike "002", this code stores no Virtual ID before offering the
                            // AlreadyRegistered page.
                            if (await DisplayAlert(FinUPIData.BankName, jsonResponse.Response, FinUPIData.msgOK, FinUPIData.msgCancel))
                            {
                                await Navigation.PushAsync(new AlreadyRegistered(), false);
                            }
                            return;
                        }
                        catch (Exception err)
                        {
                            return;
                        }

                    }
                    else 
                    {
                        // For any unrecognised code the message is shown and DBSingleSim is pushed
                        // whatever the user taps.
                        await DisplayAlert(FinUPIData.BankName, jsonResponse.Response, FinUPIData.msgOK);
                        await Navigation.PushAsync(new RegistrationNew.DBSingleSim(), false);
                    }

                }
                catch (Exception Ex)
                {
                    // Any failure in building, sending or reading the request ends here: the
                    // loader is hidden and the generic error is shown.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.COMMON_ERROR, FinUPIData.msgOK);
                }
            }
        }
        public string setNA(string value)
        {
            // Returns "" for null, empty or whitespace-only input and the value unchanged
            // otherwise, e.g. "  " becomes "" and " Ann" stays " Ann".
            if (String.IsNullOrEmpty(value) || String.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            else
            {
                return value;
            }
        }
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // appOs is set to the Forandroid_appOs value on every platform before the request
                // can read it.
                FinUPIData.appOs = FinUPIData.Forandroid_appOs;
                count++;
                UserDialogs.Instance.ShowLoading("Loading in progress....", null);
                // Questions must be loaded before the picker is filled, since selection lookups go
                // through the same view model.
                await _ObjectSecViewModel.collectQuest();
                // Distinct drops repeated question texts, so each appears once in the picker even
                // if QuestSource holds it twice.
                pickSecurity.FinItemSource = new ObservableCollection<string>(_ObjectSecViewModel.QuestSource.Distinct().ToList());

                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
               ex.ToString();
                UserDialogs.Instance.HideLoading();
            }

        }


    }
}
