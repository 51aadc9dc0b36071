/*
 * Collects a money transfer on a Xamarin.Forms page, validates it and submits it as a payment
 * request. The payee can be named five ways: virtual ID, account number with IFSC, mobile number
 * with MMID, Aadhaar with IIN, or Aadhaar alone. The balEnq picker handler sets index and shows
 * one input panel, and NextButton_Clicked switches on index to validate that panel and build a
 * payee address from it. After the user confirms, a platform service obtained through
 * DependencyService returns credentials, and the request is assembled from the AccDebitlist
 * account and shared FinUPIData values, then posted through DataServices. OnAppearing creates the
 * services and view models only on the first appearance, so every handler that uses them depends
 * on it having run. Favorites loaded there prefill IFSC, MMID and IIN fields, and a fresh
 * favorites fetch on each send decides whether saving the payee is offered.
 */
using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMoneys : ContentPage {
        /// <summary>
        /// Created in OnAppearing on the first appearance and null before then. NextButton_Clicked
        /// uses it for both the favorites fetch and the payment post.
        /// </summary>
        private DataServices service;
        /// <summary>
        /// Supplies the masked account list for AccDebitlist and maps a picked masked account back
        /// to its full details. Set in OnAppearing.
        /// </summary>
        private DBAccountDetails _dbViewModel;
        /// <summary>
        /// Checks a payee virtual ID against the debit account details. A "000" reply carries the
        /// payee name shown in nameEntry.
        /// </summary>
        private ValAddViewModel _valViewModel;
        /// <summary>
        /// Details of the debit account currently picked in AccDebitlist. The picker handler sets
        /// it, virtual ID validation reads it, and it is looked up again just before a payment. It
        /// stays null until an account is picked.
        /// </summary>
        private Model.PublicService.Response.UpiRegisteredAccounts _accdetails;
        private string payeeName;

        /// <summary>
        /// Payee values taken from saved favorites, one per kind, and filled each time
        /// NextButton_Clicked fetches the list. After a successful payment they decide whether the
        /// add-beneficiary prompt appears. They are not cleared between clicks, so a value from an
        /// earlier fetch stays until a later favorite of the same kind overwrites it.
        /// </summary>
        private string checkVirtualId, checkAccountNo, checkIfsc, checkmobileNo, checkMmid, checkAadhaar, checkIIN;
        /// <summary>
        /// True from the constructor until the first OnAppearing completes. This limits the setup
        /// in OnAppearing to one run, even when the page appears again after a pushed page is
        /// popped.
        /// </summary>
        private bool RanOnlyOnce = false;

        /// <summary>
        /// Labels for the balEnq picker, added in a fixed order in OnAppearing.
        /// BalEnq_FinSelectionIndexChanged, BalEnq_FinSelectionIndexChanged1 and getTransactionType
        /// compare against the same literal strings, so renaming a label means changing every one
        /// of those places.
        /// </summary>
        private List<string> sendmoneytype = new List<string>();
        /// <summary>
        /// Selected payee mode, 1 to 5 in picker order. NextButton_Clicked switches on it and
        /// AdFavbeneficiary receives it. It starts at 1, so the virtual ID panel is shown on first
        /// appearance.
        /// </summary>
        public int index = 1;
        /// <summary>
        /// Payment details handed to the credential library alongside the Salt. Each successful
        /// validation overwrites the fields of the chosen mode. Fields written by a different mode
        /// on an earlier send are left as they were.
        /// </summary>
        PyaInfoData payinfo;
        /// <summary>
        /// Holds favbenListSource, the saved favorites that the lookup handlers scan to prefill
        /// IFSC, MMID and IIN.
        /// </summary>
        private BenfViewModel _benfdModel;
        /// <summary>
        /// Saves the payee as a favorite after a successful payment, when the user agrees.
        /// </summary>
        private FavbenefAddrViewModel _ObjectAddFav;
        /// <summary>
        /// Favorites returned by the per-click fetch. The list is cleared and then replaced by the
        /// server reply on every click.
        /// </summary>
        private List<Model.PublicService.Response.UpiFavoriteBeneficiaryDetails> FavFilterList = new List<Model.PublicService.Response.UpiFavoriteBeneficiaryDetails>();
        private Model.PublicService.Response.UpiFavoriteBeneficiary _upiresponse1;
        /// <summary>
        /// Credential type list passed as credType in the Salt for every payment. It holds a single
        /// entry.
        /// </summary>
        public string[] cred = { "pay" };

        /// <summary>
        /// Only wires event handlers. Services and view models are created later in OnAppearing, so
        /// a handler that fired before the first appearance would find them null.
        /// </summary>
        public SendMoneys() {
            InitializeComponent();
            benMMIDEntry.FinIsPass = true;
            // The send button runs the whole validate, confirm and pay sequence in
            // NextButton_Clicked.
            sendBtn.Clicked += NextButton_Clicked;
            // Each debit account pick reloads _accdetails, which virtual ID validation passes to
            // reqValAdd.
            AccDebitlist.FinSelectionIndexChanged += VirAcc_picker_FinSelectionIndexChanged;
            // balEnq has two handlers. This one swaps panels and sets index, and the one added
            // after it toggles sendBtn. They run in the order they were added.
            balEnq.FinSelectionIndexChanged += BalEnq_FinSelectionIndexChanged;

            // acc details
            virtualidEntry.CompletedChanged += virtualAdd_Completed;
            // Focusing the name field runs the same virtual ID validation as completing the ID
            // entry, so the payee name is fetched whichever way the user leaves the ID field.
            nameEntry.Focused += NameEntry_Focused;
            balEnq.FinSelectionIndexChanged += BalEnq_FinSelectionIndexChanged1;
            // The account entry and its confirmation entry share one lookup, and both compare
            // against benAccountEntry's text, not their own.
            benAccountEntry.CompletedChanged += AccAdd_Completed;
            Re_benAccountEntry.CompletedChanged += AccAdd_Completed;
            // Focusing the IFSC field repeats the lookup, so the IFSC is prefilled even if the
            // account entry was never completed.
            benIFSCEntry.FinFocused += benIFSCEntry_Focused;

            //    //mobile details
            benMobileNoEntry.CompletedChanged += MobileAdd_Completed;
            // Both mobile entries run the MMID lookup, and both compare against benMobileNoEntry.
            RebenMobileNoEntry.CompletedChanged += MobileAdd_Completed;
            // Focusing the MMID field repeats the mobile lookup.
            benMMIDEntry.FinFocused += benMMIDEntry_Focused;

            //  //iin coll
            benIINAdharNoEntry.CompletedChanged += AadhaarAdd_Completed;
            // Both Aadhaar entries in the Aadhaar/IIN panel run the IIN lookup, and both compare
            // against benIINAdharNoEntry.
            RebenIINAdharNoEntry.CompletedChanged += AadhaarAdd_Completed;
            // Focusing the IIN field repeats the Aadhaar lookup.
            IINEntery.FinFocused += IINEntry_Focused;
            // Marks the OnAppearing setup as still pending.
            RanOnlyOnce = true;
        }

        #region ON TXT CHNG EVENTS
        /// <summary>
        /// Disables sending while virtual ID mode is selected. In that mode the button comes back
        /// only when a name lookup in the virtual ID handlers returns "000". Picking any other mode
        /// enables it again.
        /// </summary>
        private void BalEnq_FinSelectionIndexChanged1(object sender, EventArgs e) {
            if (balEnq.FinSelectedItem == "Virtual ID") {
                sendBtn.IsEnabled = false;
            } else {
                sendBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Validates the virtual ID and stops at the first failure. An account must be picked, and
        /// the ID must be non-empty, contain '@', match the pattern and differ from the user's own
        /// stored ID. Only then is it sent to reqValAdd with the current _accdetails.
        /// </summary>
        private async void NameEntry_Focused(object sender, FocusEventArgs e) {
            // The loading dialog opens before any check. The HideLoading after the if chain closes
            // it on every path, including the early failures.
            UserDialogs.Instance.ShowLoading("Validation in progress....");
            if (string.IsNullOrEmpty(AccDebitlist.FinSelectedItem)) {
                AccDebitlist.FinIsValid = false;
                // A failed check sets FinIsValid to false, then true, then sets the error text.
                // Every field on this page follows the same three steps.
                AccDebitlist.FinIsValid = true;
                AccDebitlist.FinErrorText = "Please Select Account Number ";
            } else if (string.IsNullOrEmpty(virtualidEntry.FinEntryText)) {
                UserDialogs.Instance.HideLoading();
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "Please enter virtualId";
            } else if (!virtualidEntry.FinEntryText.Contains("@")) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "Please enter valid virtualId";
            } else if (!Regex.IsMatch(virtualidEntry.FinEntryText, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z]+)$")) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "Please enter valid virtualId";
            } else if (virtualidEntry.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting", null)) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "You cannot use your own Virtual ID";
            } else {
                string payeeVpa = virtualidEntry.FinEntryText;
                // Uses _accdetails set by the picker handler. The check above only ensures some
                // item is selected.
                Model.RequestModel.UpiMainResponse val = await _valViewModel.reqValAdd(_accdetails, payeeVpa);
                UserDialogs.Instance.HideLoading();
                // On "000" the Response text is taken as the payee name. It fills nameEntry, both
                // fields are locked against further edits, and sending is enabled. Any other code
                // clears the name and shows the Response text as an alert.
                if (val.ResponseCode.Equals("000")) {
                    nameEntry.Text = val.Response;
                    nameEntry.IsEnabled = false;
                    virtualidEntry.FinIsEnabled = false;
                    sendBtn.IsEnabled = true;
                } else {
                    nameEntry.Text = "";
                    await DisplayAlert(FinUPIData.BankName, val.Response, FinUPIData.msgOK);
                }
            }

            // Runs on every path, so the dialog is closed even when a check fails before the
            // lookup.
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Looks up the full details for the picked masked account. It relies on _dbViewModel,
        /// which OnAppearing creates.
        /// </summary>
        private void VirAcc_picker_FinSelectionIndexChanged(object sender, EventArgs e) {
            _accdetails = _dbViewModel.getAccountCredAllowed(AccDebitlist.FinSelectedItem);
        }

        /// <summary>
        /// Performs the same checks and lookup as NameEntry_Focused, triggered when the ID entry is
        /// completed. A change to the rules must be made in both handlers to keep them in step.
        /// </summary>
        private async void virtualAdd_Completed(object sender, EventArgs e) {
            UserDialogs.Instance.ShowLoading("Validation in progress....");
            if (string.IsNullOrEmpty(AccDebitlist.FinSelectedItem)) {
                AccDebitlist.FinIsValid = false;
                AccDebitlist.FinIsValid = true;
                AccDebitlist.FinErrorText = "Please Select Account Number ";
            } else if (string.IsNullOrEmpty(virtualidEntry.FinEntryText)) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "Please enter virtualId";
            } else if (!virtualidEntry.FinEntryText.Contains("@")) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "Please enter valid virtualId";
            } else if (!Regex.IsMatch(virtualidEntry.FinEntryText, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z]+)$")) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "Please enter valid virtualId";
            } else if (virtualidEntry.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting", null)) {
                virtualidEntry.FinIsValid = false;
                virtualidEntry.FinIsValid = true;
                virtualidEntry.FinErrorText = "You cannot use your own Virtual ID";
            } else {
                string payeeVpa = virtualidEntry.FinEntryText;
                Model.RequestModel.UpiMainResponse val = await _valViewModel.reqValAdd(_accdetails, payeeVpa);
                UserDialogs.Instance.HideLoading();
                if (val.ResponseCode.Equals("000")) {
                    nameEntry.Text = val.Response;
                    nameEntry.IsEnabled = false;
                    virtualidEntry.FinIsEnabled = false;
                    sendBtn.IsEnabled = true;
                } else {
                    nameEntry.Text = "";
                    await DisplayAlert(FinUPIData.BankName, val.Response, FinUPIData.msgOK);
                }
            }

            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Scans the saved favorites for one whose account number equals the typed account. On the
        /// first match it copies that favorite's IFSC into benIFSCEntry, asks the user to recheck
        /// both values, and stops scanning. Only the stored number is lowercased, the typed text is
        /// compared as it is.
        /// </summary>
        private async void AccAdd_Completed(object sender, EventArgs e) {
            UserDialogs.Instance.ShowLoading("Loading..");
            foreach (var list in _benfdModel.favbenListSource) {
                if (list.AccountNumber.ToLower() == benAccountEntry.FinEntryText) {
                    benIFSCEntry.FinEntryText = list.Ifsc;
                    // Loading is hidden before the alert so it does not sit over the dialog. The
                    // HideLoading after the loop covers the no-match case.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Please recheck the Account Number and IFSC Code", "OK");
                    break;
                }
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Same lookup as AccAdd_Completed, run when the IFSC field gains focus. On a match, any
        /// IFSC the user already typed is replaced by the favorite's value.
        /// </summary>
        private async void benIFSCEntry_Focused(object sender, FocusEventArgs e) {
            UserDialogs.Instance.ShowLoading("Loading..");
            foreach (var list in _benfdModel.favbenListSource) {
                if (list.AccountNumber.ToLower() == benAccountEntry.FinEntryText) {
                    benIFSCEntry.FinEntryText = list.Ifsc;
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Please recheck the Account Number and IFSC Code", "OK");
                    break;
                }
            }
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Matches the typed mobile number against each favorite's BeneficiaryMobileNumber. On the
        /// first match it copies that favorite's MMID into benMMIDEntry before the recheck prompt.
        /// </summary>
        private async void MobileAdd_Completed(object sender, EventArgs e) {
            UserDialogs.Instance.ShowLoading("Loading..");
            foreach (var list in _benfdModel.favbenListSource) {
                if (list.BeneficiaryMobileNumber.ToLower() == benMobileNoEntry.FinEntryText) {
                    benMMIDEntry.FinEntryText = list.Mmid;

                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Please recheck the Mobile Number and MMID", "OK");
                    break;
                }
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Same lookup as MobileAdd_Completed, run when the MMID field gains focus. A typed MMID is
        /// overwritten on a match.
        /// </summary>
        private async void benMMIDEntry_Focused(object sender, FocusEventArgs e) {
            UserDialogs.Instance.ShowLoading("Loading..");
            foreach (var list in _benfdModel.favbenListSource) {
                if (list.BeneficiaryMobileNumber.ToLower() == benMobileNoEntry.FinEntryText) {
                    benMMIDEntry.FinEntryText = list.Mmid;
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Please recheck the Mobile Number and MMID", "OK");
                    break;
                }
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Matches the typed Aadhaar against the favorites, skipping any whose Iin is the literal
        /// "NA". On the first remaining match it copies that IIN into IINEntery.
        /// </summary>
        private async void AadhaarAdd_Completed(object sender, EventArgs e) {
            UserDialogs.Instance.ShowLoading("Loading..");
            foreach (var list in _benfdModel.favbenListSource) {
                if (list.AadharNumber.ToLower() == benIINAdharNoEntry.FinEntryText && list.Iin != "NA") {
                    IINEntery.FinEntryText = list.Iin;

                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Please recheck the Aadhar Number and IIN", "OK");
                    break;
                }
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Same lookup as AadhaarAdd_Completed, run when the IIN field gains focus.
        /// </summary>
        private async void IINEntry_Focused(object sender, FocusEventArgs e) {
            UserDialogs.Instance.ShowLoading("Loading..");
            foreach (var list in _benfdModel.favbenListSource) {
                if (list.AadharNumber.ToLower() == benIINAdharNoEntry.FinEntryText && list.Iin != "NA") {
                    IINEntery.FinEntryText = list.Iin;
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert(FinUPIData.BankName, "Please recheck the Aadhaar Number and IIN", "OK");
                    break;
                }
            }
            UserDialogs.Instance.HideLoading();
        }
        #endregion
        //Send Money Button Click
        private async void NextButton_Clicked(object sender, EventArgs e) {

            // Entry point of the send flow. If the session check fails, the whole navigation stack
            // is replaced by a new login page and nothing else runs. The flow then checks the
            // network, refreshes favorites, validates the selected panel, confirms with the user,
            // gets credentials and posts the payment.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate)) {
                App.Current.MainPage = new NavigationPage(new NewLogin());
                return;
            }
            // With no network only an alert is shown, and the favorites fetch and validation are
            // skipped.
            if (!MainUtility.IsNetworkOK()) {
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            } else {
                // payeeAddr, amount and note are set only in a mode's success branch. They are
                // read after the switch only when isValid is still true.
                string payeeAddr = null, amount = null, note = null, payeeName;
                    bool isValid = true;

                //Fav beneficiary
                FavFilterList.Clear();
                // Favorites are fetched again on every click, keyed by the user's mobile number.
                // The post-payment check therefore compares against the server's list as of this
                // click.
                Model.PublicService.Response.UpiFavoriteBeneficiaryDetails _objfav = new Model.PublicService.Response.UpiFavoriteBeneficiaryDetails {
                    MobileNumber = FinUPIData.mobileNo
                };
                _upiresponse1 = JsonConvert.DeserializeObject<Model.PublicService.Response.UpiFavoriteBeneficiary>(await service.FavBenefeciaryAdd(_objfav));
                // Any code other than "100" is treated as a usable list. Each favorite's
                // TransactionType chooses which check field it fills, using the same 0 to 4
                // numbering as getTransactionType. When several favorites share a kind, the last
                // one in the list wins.
                if (!_upiresponse1.ResponseCode.Equals("100")) {
                    FavFilterList = _upiresponse1.Response;
                    foreach (var fav in FavFilterList) {
                        switch (fav.TransactionType) {
                            case 0:
                                checkVirtualId = fav.FavoriteVirtualAddress;
                                break;

                            case 1:
                                checkAccountNo = fav.AccountNumber;
                                checkIfsc = fav.Ifsc;
                                break;

                            case 2:
                                checkmobileNo = fav.BeneficiaryMobileNumber;
                                checkMmid = fav.Mmid;
                                break;

                            case 3:
                                checkIIN = fav.Iin;
                                break;

                            case 4:
                                checkAadhaar = fav.AadharNumber;
                                break;
                        }
                    }
                }

                    // Validates the panel for the current index. Each case checks its fields top
                    // to bottom and reports only the first failure. Its final else builds the
                    // payee address, fills payinfo and records the mode in
                    // FinUPIData.SENDMONEY_TYPE.
                    switch (index) {
                    case 1:
                        if (string.IsNullOrEmpty(virtualidEntry.FinEntryText)) {
                            virtualidEntry.FinIsValid = false;
                            virtualidEntry.FinIsValid = true;
                            virtualidEntry.FinErrorText = "Please enter virtualId";
                            isValid = false;
                        } else if (virtualidEntry.FinEntryText == CrossSecureStorage.Current.GetValue("VirtaulSetting", null)) {
                            virtualidEntry.FinIsValid = false;
                            virtualidEntry.FinIsValid = true;
                            virtualidEntry.FinErrorText = "You cannot use your own Virtual ID";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(amountEntry.FinEntryText)) {
                            amountEntry.FinIsValid = false;
                            amountEntry.FinIsValid = true;
                            amountEntry.FinErrorText = "Please enter Amount";
                            isValid = false;
                        } else if (!Regex.IsMatch(amountEntry.FinEntryText, "^(?=.*\\d)(\\d{0,6}|(\\d))(\\.\\d{0,2})?$")) {
                            amountEntry.FinIsValid = false;
                            amountEntry.FinIsValid = true;
                            amountEntry.FinErrorText = "Please Enter valid amount";
                            isValid = false;
                        } else if (Convert.ToDouble(amountEntry.FinEntryText) > Convert.ToDouble("100000")) {
                            amountEntry.FinIsValid = false;
                            amountEntry.FinIsValid = true;
                            amountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            isValid = false;
                        } else if (Convert.ToDouble(amountEntry.FinEntryText) < Convert.ToDouble("1")) {
                            amountEntry.FinIsValid = false;
                            amountEntry.FinIsValid = true;
                            amountEntry.FinErrorText = "Enter amount greater than Rs.1";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(noteEntry.FinEntryText)) {
                            noteEntry.FinIsValid = true;
                            noteEntry.FinErrorText = "Please enter Remarks";
                            isValid = false;
                        } else if (!Regex.IsMatch(noteEntry.FinEntryText, "^[a-zA-Z0-9\\s]+$")) {
                            noteEntry.FinIsValid = true;
                            noteEntry.FinErrorText = "Please enter valid Remarks";
                            isValid = false;
                        } else {
                            // In virtual ID mode the typed ID is sent as the payee address
                            // unchanged.
                            payeeAddr = virtualidEntry.FinEntryText;
                            amount = amountEntry.FinEntryText;
                            payeeName = nameEntry.Text;
                            note = noteEntry.FinEntryText;

                            isValid = true;
                            // payinfo.payeeName receives the payee address, not the display name
                            // from nameEntry.
                            payinfo.payeeName = payeeAddr;
                            // PrepareAmount formats the raw entry text. The same call is repeated
                            // for the Salt, the payee detail and the request, so all of them carry
                            // the same string.
                            payinfo.amount = MainUtility.PrepareAmount(amount);
                            payinfo.txnNote = note;
                            FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_VIRTUAL;
                        }
                        break;

                    case 2:
                        if (string.IsNullOrEmpty(benAccountEntry.FinEntryText)) {
                            benAccountEntry.FinIsValid = false;
                            benAccountEntry.FinIsValid = true;
                            benAccountEntry.FinErrorText = "Please Enter Beneficiary Account";
                            isValid = false;
                        } else if (!Regex.IsMatch(benAccountEntry.FinEntryText, "^[0-9]{10,20}$")) {
                            benAccountEntry.FinIsValid = false;
                            benAccountEntry.FinIsValid = true;
                            benAccountEntry.FinErrorText = "Please Enter Beneficiary Account";
                            isValid = false;
                        } else if (Regex.IsMatch(benAccountEntry.FinEntryText, "^[0]{10,20}$")) {
                            benAccountEntry.FinIsValid = false;
                            benAccountEntry.FinIsValid = true;
                            benAccountEntry.FinErrorText = "Please Enter Beneficiary Account";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(benAccountEntry.FinEntryText)) {
                            benAccountEntry.FinIsValid = false;
                            benAccountEntry.FinIsValid = true;
                            benAccountEntry.FinErrorText = "Please Enter Beneficiary Account";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(Re_benAccountEntry.FinEntryText)) {
                            Re_benAccountEntry.FinIsValid = false;
                            Re_benAccountEntry.FinIsValid = true;
                            Re_benAccountEntry.FinErrorText = "Please Enter Re-Beneficiary Account";
                            isValid = false;
                        } else if (!Re_benAccountEntry.FinEntryText.Equals(benAccountEntry.FinEntryText)) {
                            Re_benAccountEntry.FinIsValid = false;
                            Re_benAccountEntry.FinIsValid = true;
                            Re_benAccountEntry.FinErrorText = "Account and Confirm Account should be Same";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(benIFSCEntry.FinEntryText)) {
                            benIFSCEntry.FinIsValid = false;
                            benIFSCEntry.FinIsValid = true;
                            benIFSCEntry.FinErrorText = "Please Enter Beneficiary IFSC";
                            isValid = false;
                        } else if (!Regex.IsMatch(benIFSCEntry.FinEntryText, "^[A-Z|a-z]{4}([\\d]|[A-Z|a-z]){7}$")) {
                            benIFSCEntry.FinIsValid = false;
                            benIFSCEntry.FinIsValid = true;
                            benIFSCEntry.FinErrorText = "Please Enter Beneficiary IFSC";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(accIfscamountEntry.FinEntryText)) {
                            accIfscamountEntry.FinIsValid = false;
                            accIfscamountEntry.FinIsValid = true;
                            accIfscamountEntry.FinErrorText = "Please enter Amount";
                            isValid = false;
                        } else if (!Regex.IsMatch(accIfscamountEntry.FinEntryText, "^(?=.*\\d)(\\d{0,6}|(\\d))(\\.\\d{0,2})?$")) {
                            accIfscamountEntry.FinIsValid = false;
                            accIfscamountEntry.FinIsValid = true;
                            accIfscamountEntry.FinErrorText = "Please Enter valid amount";
                            isValid = false;
                        } else if (Convert.ToDouble(accIfscamountEntry.FinEntryText) > Convert.ToDouble("100000")) {
                            accIfscamountEntry.FinIsValid = false;
                            accIfscamountEntry.FinIsValid = true;
                            accIfscamountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            isValid = false;
                        } else if (Convert.ToDouble(accIfscamountEntry.FinEntryText) < Convert.ToDouble("1")) {
                            accIfscamountEntry.FinIsValid = false;
                            accIfscamountEntry.FinIsValid = true;
                            accIfscamountEntry.FinErrorText = "Enter amount greater than Rs.1";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(accIfscNoteEntry.FinEntryText)) {
                            accIfscNoteEntry.FinIsValid = false;
                            accIfscNoteEntry.FinIsValid = true;
                            accIfscNoteEntry.FinErrorText = "Please enter Remarks";
                            isValid = false;
                        } else if (!Regex.IsMatch(accIfscNoteEntry.FinEntryText, "^[a-zA-Z0-9\\s]+$")) {
                            accIfscNoteEntry.FinIsValid = false;
                            accIfscNoteEntry.FinIsValid = true;
                            accIfscNoteEntry.FinErrorText = "Please enter valid Remarks";
                            isValid = false;
                        } else {
                            // Builds the address from the account, '@', the IFSC and a fixed
                            // suffix. Account 1234567890 with IFSC ABCD0123456 gives
                            // '1234567890@ABCD0123456' followed by the suffix.
                            payeeAddr = benAccountEntry.FinEntryText + "@" + benIFSCEntry.FinEntryText + ".ifsc.alberix";
                            amount = accIfscamountEntry.FinEntryText;
                            payeeName = nameEntry.Text;
                            note = accIfscNoteEntry.FinEntryText;

                            isValid = true;
                            payinfo.payeeName = payeeAddr;
                            payinfo.amount = MainUtility.PrepareAmount(amount);
                            payinfo.txnNote = note;
                            payinfo.ifsc = benIFSCEntry.FinEntryText;
                            FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_IFSC;
                        }
                        break;

                    case 3:
                        if (string.IsNullOrEmpty(benMobileNoEntry.FinEntryText)) {
                            benMobileNoEntry.FinIsValid = false;
                            benMobileNoEntry.FinIsValid = true;
                            benMobileNoEntry.FinErrorText = "Please Enter Beneficiary MobileNo";
                            isValid = false;
                        } else if (Regex.IsMatch(benMobileNoEntry.FinEntryText, "^[0]{10}$") || !Regex.IsMatch(benMobileNoEntry.FinEntryText, "^[0-9]{10}$")) {
                            benMobileNoEntry.FinIsValid = false;
                            benMobileNoEntry.FinIsValid = true;
                            benMobileNoEntry.FinErrorText = "Please Enter Valid Beneficiary MobileNo";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(RebenMobileNoEntry.FinEntryText)) {
                            RebenMobileNoEntry.FinIsValid = false;
                            RebenMobileNoEntry.FinIsValid = true;
                            RebenMobileNoEntry.FinErrorText = "Please Enter Re-Beneficiary MobileNo";
                            isValid = false;
                        } else if (!benMobileNoEntry.FinEntryText.Equals(RebenMobileNoEntry.FinEntryText)) {
                            benMobileNoEntry.FinIsValid = false;
                            benMobileNoEntry.FinIsValid = true;
                            benMobileNoEntry.FinErrorText = "MobileNo and Re-Mobile No Should be Same";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(benMMIDEntry.FinEntryText)) {
                            benMMIDEntry.FinIsValid = false;
                            benMMIDEntry.FinIsValid = true;
                            benMMIDEntry.FinErrorText = "Please Enter MMID MobileNo";
                            isValid = false;
                        } else if (Regex.IsMatch(benMMIDEntry.FinEntryText, "^[0]{7}$") || !Regex.IsMatch(benMMIDEntry.FinEntryText, "^[0-9]{7}$")) {
                            benMMIDEntry.FinIsValid = false;
                            benMMIDEntry.FinIsValid = true;
                            benMMIDEntry.FinErrorText = "Please Enter Valid MMID MobileNo";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(bymobileamountEntry.FinEntryText)) {
                            bymobileamountEntry.FinIsValid = false;
                            bymobileamountEntry.FinIsValid = true;
                            bymobileamountEntry.FinErrorText = "Please Enter Amount";
                            isValid = false;
                        } else if (!Regex.IsMatch(bymobileamountEntry.FinEntryText, "^(?=.*\\d)(\\d{0,6}|(\\d))(\\.\\d{0,2})?$")) {
                            isValid = false;
                            bymobileamountEntry.FinIsValid = false;
                            bymobileamountEntry.FinIsValid = true;
                            bymobileamountEntry.FinErrorText = "Please Enter valid amount";
                        } else if (Convert.ToDouble(bymobileamountEntry.FinEntryText) > Convert.ToDouble("100000")) {
                            bymobileamountEntry.FinIsValid = false;
                            bymobileamountEntry.FinIsValid = true;
                            bymobileamountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            isValid = false;
                        } else if (Convert.ToDouble(bymobileamountEntry.FinEntryText) < Convert.ToDouble("1")) {
                            bymobileamountEntry.FinIsValid = false;
                            bymobileamountEntry.FinIsValid = true;
                            bymobileamountEntry.FinErrorText = "Enter amount greater than Rs.1";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(bymobileNoteEntry.FinEntryText)) {
                            bymobileNoteEntry.FinIsValid = false;
                            bymobileNoteEntry.FinIsValid = true;
                            bymobileNoteEntry.FinErrorText = "Please enter Remarks";
                            isValid = false;
                        } else if (!Regex.IsMatch(bymobileNoteEntry.FinEntryText, "^[a-zA-Z0-9\\s]+$")) {
                            bymobileNoteEntry.FinIsValid = false;
                            bymobileNoteEntry.FinIsValid = true;
                            bymobileNoteEntry.FinErrorText = "Please enter valid Remarks";
                            isValid = false;
                        } else {
                            // Prefixes the literal '91' to the mobile number. Mobile 9876543210
                            // with MMID 1234567 gives '919876543210@1234567' plus the fixed
                            // suffix, and payinfo.mobileNo gets the same prefixed number.
                            payeeAddr = "91" + benMobileNoEntry.FinEntryText + "@" + benMMIDEntry.FinEntryText + ".mmid.alberix";
                            amount = bymobileamountEntry.FinEntryText;
                            payeeName = nameEntry.Text;
                            note = bymobileNoteEntry.FinEntryText;

                            isValid = true;
                            payinfo.payeeName = payeeAddr;
                            payinfo.amount = MainUtility.PrepareAmount(amount);
                            payinfo.txnNote = note;
                            payinfo.mobileNo = "91" + benMobileNoEntry.FinEntryText;
                            payinfo.mmid = benMMIDEntry.FinEntryText;
                            FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_MOBILE;
                        }
                        break;

                    case 4:
                        if (string.IsNullOrEmpty(benIINAdharNoEntry.FinEntryText)) {
                            benIINAdharNoEntry.FinIsValid = false;
                            benIINAdharNoEntry.FinIsValid = true;
                            benIINAdharNoEntry.FinErrorText = "Please Enter Beneficiary AdharNo";
                            isValid = false;
                        } else if (Regex.IsMatch(benIINAdharNoEntry.FinEntryText, "^[0]{12}$")) {
                            benIINAdharNoEntry.FinIsValid = false;
                            benIINAdharNoEntry.FinIsValid = true;
                            benIINAdharNoEntry.FinErrorText = "Please Enter valid Beneficiary AdharNo";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(RebenIINAdharNoEntry.FinEntryText)) {
                            RebenIINAdharNoEntry.FinIsValid = false;
                            RebenIINAdharNoEntry.FinIsValid = true;
                            RebenIINAdharNoEntry.FinErrorText = "Please Enter Re-Beneficiary AdharNo";
                            isValid = false;
                        } else if (Regex.IsMatch(RebenIINAdharNoEntry.FinEntryText, "^[0]{12}$")) {
                            RebenIINAdharNoEntry.FinIsValid = false;
                            RebenIINAdharNoEntry.FinIsValid = true;
                            RebenIINAdharNoEntry.FinErrorText = "Please Enter valid Beneficiary AdharNo";
                            isValid = false;
                        } else if (!benIINAdharNoEntry.FinEntryText.Equals(RebenIINAdharNoEntry.FinEntryText)) {
                            RebenIINAdharNoEntry.FinIsValid = false;
                            RebenIINAdharNoEntry.FinIsValid = true;
                            RebenIINAdharNoEntry.FinErrorText = "AdharNo & Confirm AdharNo should be same";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(byAdharIINAmountEntry.FinEntryText)) {
                            byAdharIINAmountEntry.FinIsValid = false;
                            byAdharIINAmountEntry.FinIsValid = true;
                            byAdharIINAmountEntry.FinErrorText = "Please Enter Amount";
                            isValid = false;
                        } else if (!Regex.IsMatch(byAdharIINAmountEntry.FinEntryText, "^(?=.*\\d)(\\d{0,6}|(\\d))(\\.\\d{0,2})?$")) {
                            byAdharIINAmountEntry.FinIsValid = false;
                            byAdharIINAmountEntry.FinIsValid = true;
                            byAdharIINAmountEntry.FinErrorText = "Please Enter valid amount";
                            isValid = false;
                        } else if (Convert.ToDouble(byAdharIINAmountEntry.FinEntryText) > Convert.ToDouble("100000")) {
                            byAdharIINAmountEntry.FinIsValid = false;
                            byAdharIINAmountEntry.FinIsValid = true;
                            byAdharIINAmountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            isValid = false;
                        } else if (Convert.ToDouble(byAdharIINAmountEntry.FinEntryText) < Convert.ToDouble("1")) {
                            byAdharIINAmountEntry.FinIsValid = false;
                            byAdharIINAmountEntry.FinIsValid = true;
                            byAdharIINAmountEntry.FinErrorText = "Enter amount greater than Rs.1";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(byAdharIINNoteEntry.FinEntryText)) {
                            byAdharIINNoteEntry.FinIsValid = false;
                            byAdharIINNoteEntry.FinIsValid = true;
                            byAdharIINNoteEntry.FinErrorText = "Please enter Remarks";
                            isValid = false;
                        } else if (!Regex.IsMatch(byAdharIINNoteEntry.FinEntryText, "^[a-zA-Z0-9\\s]+$")) {
                            byAdharIINNoteEntry.FinIsValid = false;
                            byAdharIINNoteEntry.FinIsValid = true;
                            byAdharIINNoteEntry.FinErrorText = "Please enter valid Remarks";
                            isValid = false;
                        } else {
                            // The address is the Aadhaar number, '@', the IINEntery text and a
                            // fixed suffix. The IIN is often filled by the favorites lookup and is
                            // not checked in this case.
                            payeeAddr = payeeAddr = benIINAdharNoEntry.FinEntryText + "@" + IINEntery.FinEntryText + ".iin.alberix";
                            amount = byAdharIINAmountEntry.FinEntryText;
                            payeeName = nameEntry.Text;
                            note = byAdharIINNoteEntry.FinEntryText;

                            isValid = true;
                            payinfo.payeeName = payeeAddr;
                            payinfo.amount = MainUtility.PrepareAmount(amount);
                            payinfo.txnNote = note;
                            payinfo.adharno = benIINAdharNoEntry.FinEntryText;
                            payinfo.iin = IINEntery.FinEntryText;
                            FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_ADHAR_IIN;
                        }
                        break;

                    case 5:
                        // The Aadhaar-only mode uses its own pair of entries, separate from the
                        // Aadhaar/IIN panel, and needs no IIN.
                        if (string.IsNullOrEmpty(benAdharNoEntry.FinEntryText)) {
                            benAdharNoEntry.FinIsValid = false;
                            benAdharNoEntry.FinIsValid = true;
                            benAdharNoEntry.FinErrorText = "Please Enter Beneficiary AdharNo";
                            isValid = false;
                        } else if (Regex.IsMatch(benAdharNoEntry.FinEntryText, "^[0]{12}$")) {
                            benAdharNoEntry.FinIsValid = false;
                            benAdharNoEntry.FinIsValid = true;
                            benAdharNoEntry.FinErrorText = "Please Enter valid AdharNo";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(RebenAdharNoEntry.FinEntryText)) {
                            RebenAdharNoEntry.FinIsValid = false;
                            RebenAdharNoEntry.FinIsValid = true;
                            RebenAdharNoEntry.FinErrorText = "Please Enter Re-Beneficiary AdharNo";
                            isValid = false;
                        } else if (Regex.IsMatch(RebenAdharNoEntry.FinEntryText, "^[0]{12}$")) {
                            RebenAdharNoEntry.FinIsValid = false;
                            RebenAdharNoEntry.FinIsValid = true;
                            RebenAdharNoEntry.FinErrorText = "Please Enter valid AdharNo";
                            isValid = false;
                        } else if (!RebenAdharNoEntry.FinEntryText.Equals(benAdharNoEntry.FinEntryText)) {
                            RebenAdharNoEntry.FinIsValid = false;
                            RebenAdharNoEntry.FinIsValid = true;
                            RebenAdharNoEntry.FinErrorText = "AdharNo & Confirm AdharNo should be same";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(byAdharAmountEntry.FinEntryText)) {
                            byAdharAmountEntry.FinIsValid = false;
                            byAdharAmountEntry.FinIsValid = true;
                            byAdharAmountEntry.FinErrorText = "Please Enter Amount";
                            isValid = false;
                        } else if (!Regex.IsMatch(byAdharAmountEntry.FinEntryText, "^(?=.*\\d)(\\d{0,6}|(\\d))(\\.\\d{0,2})?$")) {
                            byAdharAmountEntry.FinIsValid = false;
                            byAdharAmountEntry.FinIsValid = true;
                            byAdharAmountEntry.FinErrorText = "Please Enter valid amount";
                            isValid = false;
                        } else if (Convert.ToDouble(byAdharAmountEntry.FinEntryText) > Convert.ToDouble("100000")) {
                            byAdharAmountEntry.FinIsValid = false;
                            byAdharAmountEntry.FinIsValid = true;
                            byAdharAmountEntry.FinErrorText = "Enter amount upto 1 Lac";
                            isValid = false;
                        } else if (Convert.ToDouble(byAdharAmountEntry.FinEntryText) < Convert.ToDouble("1")) {
                            byAdharAmountEntry.FinIsValid = false;
                            byAdharAmountEntry.FinIsValid = true;
                            byAdharAmountEntry.FinErrorText = "Enter amount greater than Rs.1";
                            isValid = false;
                        } else if (string.IsNullOrEmpty(byAdharNoteWordEntry.FinEntryText)) {
                            byAdharNoteWordEntry.FinIsValid = false;
                            byAdharNoteWordEntry.FinIsValid = true;
                            byAdharNoteWordEntry.FinErrorText = "Please enter Remarks";
                            isValid = false;
                        } else if (!Regex.IsMatch(byAdharNoteWordEntry.FinEntryText, "^[a-zA-Z0-9\\s]+$")) {
                            byAdharNoteWordEntry.FinIsValid = false;
                            byAdharNoteWordEntry.FinIsValid = true;
                            byAdharNoteWordEntry.FinErrorText = "Please enter valid Remarks";
                            isValid = false;
                        } else {
                            // The address is the Aadhaar number followed by a fixed '@' domain.
                            payeeAddr = benAdharNoEntry.FinEntryText + "@aadhaar.alberix";
                            amount = byAdharAmountEntry.FinEntryText;
                            payeeName = nameEntry.Text;
                            note = byAdharNoteWordEntry.FinEntryText;

                            isValid = true;
                            payinfo.payeeName = payeeAddr;
                            payinfo.amount = MainUtility.PrepareAmount(amount);
                            payinfo.txnNote = note;
                            payinfo.adharno = benAdharNoEntry.FinEntryText;
                            FinUPIData.SENDMONEY_TYPE = FinUPIData.SENDMONEY_WITH_ADHAR;
                        }
                        break;

                    // An index outside 1 to 5 leaves isValid false, so nothing is sent.
                    default:
                        isValid = false;
                        break;
                }

                if (isValid) {
                    // Stops without any prompt when no debit account is picked.
                    if (string.IsNullOrEmpty(AccDebitlist.FinSelectedItem)) {
                        benAdharNoEntry.FinIsValid = false;
                        benAdharNoEntry.FinIsValid = true;
                        benAdharNoEntry.FinErrorText = "Please Select Account Number ";
                        isValid = false;
                    } else {
                        // The confirmation text is built from every panel's fields and the
                        // selected mode label, whichever mode is active. The amount is taken from
                        // this mode's validated value.
                        var transType = balEnq.FinSelectedItem;
                        var vrtulAddress = virtualidEntry.FinEntryText;
                        var payeeName1 = nameEntry.Text;
                        var iin = benIINAdharNoEntry.FinEntryText;
                        var adhar = benAdharNoEntry.FinEntryText;
                        var mob = benMobileNoEntry.FinEntryText;
                        var mmid = benMMIDEntry.FinEntryText;
                        var ifsc = benIFSCEntry.FinEntryText;
                        var iinno = IINEntery.FinEntryText;
                        var accNum = benAccountEntry.FinEntryText;
                        var amount1 = MainUtility.PrepareAmount(amount);
                        var displayMsg = MainUtility.displayMsg(transType, vrtulAddress, payeeName1, iin, adhar, mob, ifsc, iinno, mmid, accNum, amount1);
                        // Nothing is sent unless the user answers Yes.
                        var confirm = await DisplayAlert("Do you want to proceed ? ", displayMsg, "Yes", "No");
                        if (confirm) {
                            UserDialogs.Instance.ShowLoading("Request in progress....");
                            // Disabled for the request. The success path and each failure path
                            // below enable it again.
                            sendBtn.IsEnabled = false;

                            UpiMainRequest _ObjectPayRequest = new UpiMainRequest();
                            UpiPayerAccountDetails _upipayeraccount = new UpiPayerAccountDetails();
                            UpiPayerDetails _upipayer = new UpiPayerDetails();
                            UpiDeviceDetails _upidevicedetail = new UpiDeviceDetails();
                            List<UpiPayeeDetails> _upipayeedetail = new List<UpiPayeeDetails>();
                            UpiPaymentTxn _upiPayment = new UpiPaymentTxn();

                            // Account details are looked up again for the picked account.
                            // CredsAllowed is copied into shared FinUPIData before the library is
                            // opened.
                            _accdetails = _dbViewModel.getAccountCredAllowed(AccDebitlist.FinSelectedItem);
                            FinUPIData.LibcredAlowed = _accdetails.CredsAllowed;

                            FinUPIData.LibCallType = FinUPIData.SENDMONEY;
                            // Generates a new transaction ID for each attempt. The same ID goes
                            // into the Salt's txnId array and the request's TransactionId.
                            FinUPIData.transactionId = MainUtility.GenerateUUID();
                            var txn = new string[] { FinUPIData.transactionId };
                            payinfo.accNum = AccDebitlist.FinSelectedItem;
                            payinfo.BankName = _accdetails.BankName;
                            // Salt groups the values handed to the credential library together
                            // with payinfo. The payer address is the debit account's virtual ID
                            // and the payee address comes from the mode switch.
                            Salt salt = new Salt {
                                appId = FinUPIData.applicationid,
                                payeeAddr = payeeAddr,
                                payerAddr = _accdetails.VirtualId,
                                deviceId = FinUPIData.deviceId,
                                mobileNumber = FinUPIData.mobileNo,
                                txnAmount = MainUtility.PrepareAmount(amount),
                                txnId = txn,
                                credType = cred
                            };

                            // If IsReadyToOpenLib returns false, the loading dialog is closed, the
                            // button is enabled again and a general error toast is shown.
                            if (MainUtility.IsReadyToOpenLib()) {
                                var platformSpecificService = DependencyService.Get<IClService>();
                                // Calls the platform implementation registered for IClService. An
                                // empty result list ends with a retry toast and no request.
                                List<UpiCredDetails> credList = await platformSpecificService.openUPILibray(salt, payinfo, FinUPIData.deviceId, FinUPIData.mobileNo);

                                if (credList.Count > 0) {
                                    try {
                                        // Device fields are copied one by one from the shared
                                        // FinUPIData values.
                                        _upidevicedetail.APP = FinUPIData.applicationid;
                                        _upidevicedetail.CAPABILITY = FinUPIData.CAPABILITY;
                                        _upidevicedetail.MOBILE = FinUPIData.mobileNo;
                                        _upidevicedetail.IP = FinUPIData.ip;
                                        _upidevicedetail.LOCATION = FinUPIData.location;
                                        _upidevicedetail.OS = FinUPIData.appOs;
                                        _upidevicedetail.TYPE = FinUPIData.deviceType;
                                        _upidevicedetail.GEOCODE = FinUPIData.geoCode;
                                        _upidevicedetail.ID = FinUPIData.deviceId;

                                        // The payer is identified by the debit account's virtual
                                        // ID. The payer sequence number, code and name come from
                                        // FinUPIData.
                                        _upipayer.Address = _accdetails.VirtualId;
                                        _upipayer.SequenceNumber = FinUPIData.payerSeqNum;
                                        _upipayer.Type = FinUPIData.PERSON;
                                        _upipayer.Code = FinUPIData.payerCode;
                                        _upipayer.Name = FinUPIData.payermame;

                                        // Account number, type and IFSC come from the refreshed
                                        // _accdetails.
                                        _upipayeraccount.AccountNumber = _accdetails.AccountNumber;
                                        _upipayeraccount.AccountType = _accdetails.AccountType;
                                        _upipayeraccount.AddressType = UpiAddressType.ACCOUNT;
                                        _upipayeraccount.Ifsc = _accdetails.Ifsc;

                                        // Sends a single payee, reusing the payer's sequence
                                        // number and code from FinUPIData, with the same prepared
                                        // amount.
                                        _upipayeedetail.Add(new UpiPayeeDetails { Address = payeeAddr, Type = FinUPIData.PERSON, SequenceNumber = FinUPIData.payerSeqNum, Code = FinUPIData.payerCode, Amount = MainUtility.PrepareAmount(amount) });

                                        // initiationMode and purpose are the same fixed literals
                                        // for every payment.
                                        _upiPayment.initiationMode = "00";
                                        _upiPayment.purpose = "00";

                                        _ObjectPayRequest.Amount = MainUtility.PrepareAmount(amount);
                                        _ObjectPayRequest.TransactionId = FinUPIData.transactionId;
                                        _ObjectPayRequest.Note = note;
                                        // Every request from this page uses the "PAY" transaction
                                        // type and carries the credential list returned by the
                                        // library.
                                        _ObjectPayRequest.TransactionType = "PAY";
                                        _ObjectPayRequest.CredDetails = credList;
                                        _ObjectPayRequest.PayerDetails = _upipayer;
                                        _ObjectPayRequest.PayerDeviceDetails = _upidevicedetail;
                                        _ObjectPayRequest.PayerAccountDetails = _upipayeraccount;
                                        _ObjectPayRequest.PayeeDetails = _upipayeedetail;
                                        _ObjectPayRequest.PaymentTxn = _upiPayment;
                                    } catch (Exception ex) {
                                        ex.StackTrace.ToString();
                                    }

                                    try {
                                        // After a one-second pause the loading dialog is shown
                                        // again before the post.
                                        await System.Threading.Tasks.Task.Delay(1000);
                                        UserDialogs.Instance.ShowLoading("Request in progress....");

                                        // Posts the assembled request and returns the raw reply,
                                        // which is deserialized below.
                                        string _response = await service.GetUpiPayment(_ObjectPayRequest);
                                        UserDialogs.Instance.HideLoading();
                                        sendBtn.IsEnabled = true;

                                        UpiMainResponse _objUpiPay = JsonConvert.DeserializeObject<UpiMainResponse>(_response);
                                        // On "000" the success handling below runs. Any other code
                                        // shows the Response text and pops the page.
                                        if (_objUpiPay.ResponseCode.Equals("000")) {
                                            // If the payee already matches a saved favorite of any
                                            // kind, the result is shown and the page closes
                                            // without offering to save. These checks read every
                                            // panel's field regardless of the selected mode, so a
                                            // match left in another panel also skips the prompt.
                                            if (checkVirtualId == virtualidEntry.FinEntryText && checkVirtualId != null && virtualidEntry.FinEntryText != null) {
                                                await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                            if (checkAccountNo == benAccountEntry.FinEntryText && checkAccountNo != null && benAccountEntry.FinEntryText != null) {
                                                await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                            if (checkmobileNo == benMobileNoEntry.FinEntryText && checkmobileNo != null && benMobileNoEntry.FinEntryText != null) {
                                                await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                            if (checkAadhaar == benAdharNoEntry.FinEntryText && checkAadhaar != null && benAdharNoEntry.FinEntryText != null) {
                                                await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                            if (checkIIN == IINEntery.FinEntryText && checkIIN != null && IINEntery.FinEntryText != null) {
                                                await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response, FinUPIData.msgOK, FinUPIData.msgCancel);
                                                await Navigation.PopAsync();
                                                return;
                                            }

                                            // Shows the result together with a save question. OK
                                            // saves the payee through AdFavbeneficiary with index
                                            // and the number from getTransactionType, then shows
                                            // the reply and pops the page. Cancel pops the page
                                            // straight away.
                                            if (await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response + Environment.NewLine + "Do You Want Add Beneficiary?", FinUPIData.msgOK, FinUPIData.msgCancel)) {
                                                UserDialogs.Instance.ShowLoading("Request in progress....");
                                                int collectMode = getTransactionType(balEnq.FinSelectedItem);
                                                string value = await _ObjectAddFav.AdFavbeneficiary(index, nameEntry.Text, benAccountEntry.FinEntryText, benAdharNoEntry.FinEntryText, benIFSCEntry.FinEntryText, IINEntery.FinEntryText, benMMIDEntry.FinEntryText, benMobileNoEntry.FinEntryText, virtualidEntry.FinEntryText, amount, benIINAdharNoEntry.FinEntryText, collectMode);

                                                UserDialogs.Instance.HideLoading();
                                                await DisplayAlert(FinUPIData.BankName, value, FinUPIData.msgOK);
                                                await Navigation.PopAsync();
                                                return;
                                            } else {
                                                await Navigation.PopAsync();
                                                return;
                                            }
                                        } else {
                                            await DisplayAlert(FinUPIData.BankName, _objUpiPay.Response, FinUPIData.msgOK);
                                            await Navigation.PopAsync();
                                        }
                                    } catch (Exception ex) {
                                        // An exception while posting or reading the reply closes
                                        // the loading dialog and enables the button again. The
                                        // page stays open so the user can retry.
                                        ex.StackTrace.ToString();
                                        UserDialogs.Instance.HideLoading();
                                        sendBtn.IsEnabled = true;
                                    }
                                } else {
                                    UserDialogs.Instance.HideLoading();
                                    sendBtn.IsEnabled = true;
                                    UserDialogs.Instance.Toast(FINUPIMSG.TRYAGAIN);
                                }
                            } else {
                                UserDialogs.Instance.HideLoading();
                                sendBtn.IsEnabled = true;
                                UserDialogs.Instance.Toast(FINUPIMSG.COMMON_ERROR);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the picker label to index and shows only that mode's panel. A label that matches
        /// none of the five leaves index and panel visibility unchanged.
        /// </summary>
        private void BalEnq_FinSelectionIndexChanged(object sender, EventArgs e) {
            string fun = balEnq.FinSelectedItem;
            switch (fun) {
                case "Virtual ID":
                    index = 1;
                    VirtualID.IsVisible = true;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;

                case "By Account No/IFSC code":
                    index = 2;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = true;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;

                case "By Mobile No/MMID":
                    index = 3;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = true;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;

                case "By Aadhaar No/IIN":
                    index = 4;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = true;
                    ByAdhar.IsVisible = false;
                    break;

                case "By Aadhaar No":
                    index = 5;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = true;
                    break;
            }
        }

        /// <summary>
        /// Does the same panel switch as the picker handler but is keyed by number. OnAppearing
        /// calls it with the current index so the panel matches index.
        /// </summary>
        private void ShowHideStack(int mode) {
            switch (mode) {
                case 1:
                    index = 1;
                    VirtualID.IsVisible = true;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;

                case 2:
                    index = 2;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = true;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;

                case 3:
                    index = 3;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = true;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = false;
                    break;

                case 4:
                    index = 4;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = true;
                    ByAdhar.IsVisible = false;
                    break;

                case 5:
                    index = 5;
                    VirtualID.IsVisible = false;
                    AccIFSC.IsVisible = false;
                    ByMobile.IsVisible = false;
                    ByAdharIIN.IsVisible = false;
                    ByAdhar.IsVisible = true;
                    break;
            }
        }

        /// <summary>
        /// Converts a mode label to the 0 to 4 favorite-type number used by the favorites list and
        /// AdFavbeneficiary. An unknown or null label returns 0, the virtual ID value. For example,
        /// 'By Mobile No/MMID' gives 2, one less than its index.
        /// </summary>
        public int getTransactionType(string type) {
            int transactionType = 0;
            switch (type) {
                case "Virtual ID":
                    transactionType = 0;
                    break;

                case "By Account No/IFSC code":
                    transactionType = 1;
                    break;

                case "By Mobile No/MMID":
                    transactionType = 2;
                    break;

                case "By Aadhaar No/IIN":
                    transactionType = 3;
                    break;

                case "By Aadhaar No":
                    transactionType = 4;
                    break;
            }
            return transactionType;
        }

        /// <summary>
        /// On the first appearance only, it creates services and view models, fills the mode
        /// picker, loads favorites and debit accounts, and clears the virtual ID and name fields.
        /// Later appearances skip all of this, so typed values survive a return to this page.
        /// </summary>
        protected override async void OnAppearing() {
            base.OnAppearing();
            if (RanOnlyOnce) {
                payinfo = new PyaInfoData();
                _benfdModel = new BenfViewModel();
                _ObjectAddFav = new FavbenefAddrViewModel();
                service = new DataServices(new RestClient());
                _dbViewModel = new DBAccountDetails();
                _valViewModel = new ValAddViewModel();

                // The add order must match index 1 to 5 and the labels used in the switch
                // handlers.
                sendmoneytype.Clear();
                sendmoneytype.Add("Virtual ID");
                sendmoneytype.Add("By Account No/IFSC code");
                sendmoneytype.Add("By Mobile No/MMID");
                sendmoneytype.Add("By Aadhaar No/IIN");
                sendmoneytype.Add("By Aadhaar No");
                this.balEnq.FinItemSource = (sendmoneytype);
                Model.PublicService.Response.UpiFavoriteBeneficiaryDetails _objfav = new Model.PublicService.Response.UpiFavoriteBeneficiaryDetails {
                    MobileNumber = FinUPIData.mobileNo
                };
                UserDialogs.Instance.ShowLoading("Fecthing Account details..");
                // Loads favorites into _benfdModel for the lookup handlers. The page is set up the
                // same way whether or not the load succeeds.
                if (await _benfdModel.collectfavBenefDeatils(_objfav, Model.PublicService.Request.FavoriteType.Collect)) {
                    // Debit account choices come from _dbViewModel's masked list.
                    AccDebitlist.FinItemSource = _dbViewModel._maskedAccNumbersource;
                    // Shows the panel matching index, which is 1 on this first run.
                    ShowHideStack(index);
                    sendBtn.IsEnabled = true;
                    virtualidEntry.FinIsEnabled = true;
                    virtualidEntry.FinEntryText = "";
                    nameEntry.Text = "";
                    // Clearing the flag here stops the setup from running again.
                    RanOnlyOnce = false;
                    UserDialogs.Instance.HideLoading();
                } else {
                    AccDebitlist.FinItemSource = _dbViewModel._maskedAccNumbersource;
                    ShowHideStack(index);
                    sendBtn.IsEnabled = true;
                    virtualidEntry.FinIsEnabled = true;
                    virtualidEntry.FinEntryText = "";
                    nameEntry.Text = "";
                    RanOnlyOnce = false;
                    UserDialogs.Instance.HideLoading();
                }
            }
        }

        /// <summary>
        /// Pops this page itself and returns true, which tells Xamarin.Forms the back press is
        /// handled so the default navigation does not also run. The pop is not awaited.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            Navigation.PopAsync();
            return true;
        }
    }
}
