/*
 * Runs a page for requesting money. On each layout pass it shows either the single credit account
 * as text or a list of accounts, fills the payment-mode picker, and loads stored account requests
 * into the payee list through accquisrery. proceed checks the entry fields and the amount, then
 * proceedAction shows a loading overlay and passes an ActionDetails to MakeSendRequestMoneyAction,
 * with the payment type taken from isUPIAC, which bank_accounts sets. StartProcessing handles a
 * menu item on a payee row: it checks the network, asks for confirmation on pending rows, then
 * calls MakeStatusAccCheckingAction. The isProcessed flag is shared by clickProceed and
 * StartProcessing, and leaving the page hides the overlay and resets every field.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Helpers;
using PrineRo.Interfaces;
using Acr.UserDialogs;
using static PrineRo.Interfaces.ICommon;
using static PrineRo.Models.ActionDetails;
using PrineRo.Services;
using PrineRo.Models;
using Plugin.Connectivity;
using Plugin.Permissions;
using static PrineRo.Helpers.StackLayoutHelpers;

namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestMoney : ContentPage
    {
        #region Initialisation
        /// <summary>
        /// Both lists get the same text-only template at first; accquisrery later replaces the
        /// template of vpaPayees_ once stored requests exist.
        /// </summary>
        public RequestMoney()
        {
            InitializeComponent();
            creditAccList.ItemTemplate = TextItemTemplate();
            vpaPayees_.ItemTemplate = TextItemTemplate();
        }
        #endregion

        #region Templates
        /// <summary>
        /// The "." binding path binds the label to the item itself, so each item's string form
        /// becomes the row text.
        /// </summary>
        static DataTemplate TextItemTemplate() => new DataTemplate(() =>
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, ".");
            return new ViewCell
            {
                View = new StackLayout
                {
                    Spacing = 1,
                    Margin = new Thickness(10, 0, 10, 0),
                    Children = { label }
                }
            };
        });
        #endregion

        #region Private Variables
        /// <summary>
        /// Static, so every instance of the page shares it; clickProceed stores the last selected
        /// payee's amount here.
        /// </summary>
        static double vgPayee = 0.0;
        bool isProcessed = false;
        /// <summary>
        /// True when the other-account box was unchecked at the last bank_accounts call;
        /// proceedAction turns it into DIRECT, and false into COLLECT.
        /// </summary>
        Boolean isUPIAC = false;

        #endregion

        #region handlers
        /// <summary>
        /// Runs on every layout pass, such as a resize, so the visibility toggles and the picker
        /// refill repeat each time. The cast needs the page's parent to be a FinTabbedPage, or it
        /// throws.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            var CrntPrfl = ((FinTabbedPage)Parent).CreditAccounts;
            // With exactly one account the loop runs once and shows it as "lbl (splitAccNo)" while
            // hiding the list and checkbox. With zero accounts or more than one, the list is shown
            // and bound to the collection.
            if (CrntPrfl.Count == 1)
            {
                foreach (var Item in CrntPrfl)
                {
                    creditAccList.IsVisible = false;
                    creditAcc.Text = Item.lbl + " (" + Item.splitAccNo () + ")";
                    creditAcc.IsVisible = true;
                    creditAccList.ItemsSource = null;
                    OtherACCheckBox.IsVisible = false;
                    lebeltext.IsVisible = false;
                }
            }
            else
            {
                creditAccList.IsVisible = true;
                creditAcc.IsVisible = false;
                creditAccList.ItemsSource = CrntPrfl;
                OtherACCheckBox.IsVisible = true;
                lebeltext.IsVisible = true;
            }
            paymentModePicker();
        }
        protected override void OnDisappearing()
        {
            CancelProcessing();
            clear();
            base.OnDisappearing();
        }
        #endregion

        #region Set Values
        /// <summary>
        /// async void, so callers cannot await it; its errors are logged and shown in an alert
        /// here. With no selected list item, SelectedItem.ToString throws and the catch block
        /// reports it.
        /// </summary>
        async void bank_accounts()
        {
            try
            {
                var accs = await App.accountsTable.GetAccountsAsync(Constants.CUSTOMERACCOUNT);
                if (accs.Count > 0 && OtherACCheckBox.IsChecked == false)
                {
                    var acc = await App.accountsTable.GetAccount(creditAccList.SelectedItem.ToString());
                    if (acc != null)
                        creditAcc.Text = acc.lbl + " (" + acc.splitAccNo() + ")";
                }

                // Set whether or not any account was found above.
                if (OtherACCheckBox.IsChecked == false)
                    isUPIAC = true;
                else
                    isUPIAC = false;

            }
            catch (Exception e)
            {
                FileLogger.Log(GetType().FullName, "bank_accounts", e.StackTrace);
                UserDialogs.Instance.Alert(e.Message);
            }
        }

        /// <summary>
        /// The picker always holds one option, ALL, preselected at index 0.
        /// </summary>
        void paymentModePicker()
        {
            try
            {
                accReq.Title = CommonResources.MODE_OF_PAYMENT;
                accReq.Items.Clear();
                accReq.Items.Add(CommonResources.ALL);
                accReq.ItemIndex = 0;
                accReq.SelectedIndexChanged += (sender, args) =>
                {
                    clearError();
                    // ItemIndex -1 means nothing is chosen, so verification and the title change
                    // are skipped.
                    if (accReq.ItemIndex != -1)
                    {
                        accReq.VerifyPicker(CommonResources.PAYEE_MODE);
                        accReq.Title = accReq.Items[accReq.ItemIndex];
                    }
                };
                // The payee list is loaded only while it has no source, so later layout passes do
                // not reload it.
                if (vpaPayees_.ItemsSource == null)
                    accquisrery();
            }
            catch (Exception ex)
            {
                FileLogger.Log(GetType().FullName, "paymentModePicker", ex.StackTrace);
                UserDialogs.Instance.Toast(ex.Message);
            }

        }
        /// <summary>
        /// Called from OnDisappearing, so a page that is shown again starts with empty inputs and a
        /// freshly loaded payee list.
        /// </summary>
        void clear()
        {
            virtualAdd.Clear();
            creditAccList.ClearValue(ListView.SelectedItemProperty);
            OtherACCheckBox.IsChecked = false;
            vpaPayeeEntry.Text = "";
            vpaPayees_.ClearValue(ListView.SelectedItemProperty);
            payerNameEntry.Clear();
            reqAmnt.Clear();
            reqNote.Clear();
            accquisrery();
        }
        #endregion

        #region Functions
        /// <summary>
        /// A null or empty result leaves the payee list as it was. Otherwise a SoletiodStackItem
        /// built from the requests supplies both the template and the items for vpaPayees_.
        /// </summary>
        async void accquisrery(bool reload = false)
        {
            var msgcontent = await App.arqstatusTable.GetAccRequest();

            if (msgcontent != null && msgcontent.Count > 0)
            {
                var stk = new SoletiodStackItem(msgcontent);
                stk.SetBinding(SoletiodStackItem.SourcesProperty, ".");
                stk.SetBinding(SoletiodStackItem.SourceTemplateProperty, "ACCPayeeReq");
                vpaPayees_.ItemTemplate = stk.SourceTemplate;
                vpaPayees_.ItemsSource = stk.Sources;
            }
        }
        void proceed()
        {
            // The address comes from virtualAdd when it is visible, otherwise from vpaPayeeEntry.
            var virtualAddre = virtualAdd.IsVisible == true ? virtualAdd.Text : vpaPayeeEntry.Text;
            // Goes on when the other-account box is unchecked, or when it is checked and the payee
            // entry has text. If the field checks below fail, nothing happens here.
            if ((OtherACCheckBox.IsChecked == false || (OtherACCheckBox.IsChecked == true && !string.IsNullOrEmpty(vpaPayeeEntry.Text))))
            {
                if (payerNameEntry.Text != null && payerNameEntry.IsValid && reqAmnt.IsValid == true && reqNote.IsValid && accReq.IsValid)
                {
                    double amnt = Convert.ToDouble(reqAmnt.Text);

                    Double amnt_ = Convert.ToDouble(amnt);
                    if (amnt_ <= 0)
                    {
                        ErrorMessg.Text = CommonResources.AMNT_CANT_BE_ZERO;
                        ErrorLine.IsVisible = true;
                        reqAmnt.Focus();
                        return;
                    }
                    proceedAction();
                }
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Alerts only when the chosen address is empty. It hides any overlay first so
                    // the dialog is not covered, then focuses the address entry.
                    if (string.IsNullOrEmpty(virtualAddre))
                    {
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert(CommonResources.VPA_LBL, CommonResources.ENTER_VPA, CommonResources.OK);
                        virtualAdd.Entry.Focus();
                        return;
                    }
                });
            }
        }

        void proceedAction()
        {
            var virtualAddre = virtualAdd.IsVisible == true ? virtualAdd.Text : vpaPayeeEntry.Text;
            // Runs on the main thread and waits 10 ms before showing the overlay and sending the
            // request.
            Device.BeginInvokeOnMainThread(async () =>
            {
                {
                    await Task.Delay(10);
                    UserDialogs.Instance.ShowLoading(CommonResources.REQST_PROCESSING, MaskType.Gradient);

                    // benAccount is the label text shown in creditAcc. The address gets "@" and a
                    // fixed handle appended, so "abc" becomes "abc@examplebank". The amount is
                    // passed as the raw entry text.
                    MakeSendRequestMoneyAction(
                                new ActionDetails
                                {
                                    benAccount = creditAcc.Text,
                                    payeeVPA = virtualAddre + "@" + "examplebank",
                                    payeeName = payerNameEntry.Text,
                                    amount = reqAmnt.Text,
                                    remarks = reqNote.Text,
                                    paymentType = isUPIAC == true ? Constants.DIRECT : Constants.COLLECT

                                });

                }
            });
        }
        /// <summary>
        /// Clears only the "p" error label and line; the amount error in ErrorMessg and ErrorLine
        /// is left as it is.
        /// </summary>
        void clearError()
        {
            ErrorLinep.IsVisible = false;
            ErrorMessgp.IsVisible = false;
            ErrorMessgp.Text = string.Empty;
        }
        #endregion

        #region Event
        void clickProceed(object sender, EventArgs ex)
        {
            try
            {
                // The finally block resets the flag, so the guard covers only this synchronous
                // call.
                if (!isProcessed)
                {
                    isProcessed = true;
                    if (accReq.ItemIndex != -1)
                    {
                        if (vpaPayees_.SelectedItem != null)
                        {
                            // The payee amount is checked against PayeeApprovedMaxAmount read as a
                            // long. If the maximum were 5000, an amount of 4999.5 reloads the
                            // list, while 6000 shows the error with 5000 filled in. With no payee
                            // selected, nothing happens.
                            vgPayee = ((PayeeStatus)vpaPayees_.SelectedItem).amount;
                            if (Convert.ToInt64(Constants.PayeeApprovedMaxAmount) >= vgPayee)
                            {
                                accquisrery(true);
                            }
                            else
                            {
                                ErrorMessg.Text = string.Format(CommonResources.PAYEE_APPROVED_MAX_AMT, Convert.ToInt64(Constants.PayeeApprovedMaxAmount));
                                ErrorLine.IsVisible = true;
                            }
                        }
                    }
                    else
                    {
                        // With no picker selection, only the payee list is reloaded.
                        accquisrery();
                    }
                }
            }
            catch (Exception e)
            {
                FileLogger.Log(GetType().FullName, "clickProceed", e.StackTrace);
                UserDialogs.Instance.Toast(e.Message);
            }
            finally
            {
                isProcessed = false;
            }
        }
        async void StartProcessing(object sender, EventArgs e)
        {

            // Runs only when the connectivity plugin is supported and reports a connection;
            // otherwise a network alert is shown.
            bool validNetwork =
                    CrossConnectivity.IsSupported && CrossConnectivity.Current.IsConnected;
            if (validNetwork)
            {
                status status = status.UNDEFINED;
                // Expects sender to be a MenuItem whose BindingContext is a PayeeStatus.
                var requestpay = (PayeeStatus)(sender as MenuItem).BindingContext;

                try
                {
                    // Only rows pending approval ask for confirmation. "Yes" maps to APPROVED,
                    // which starts the status action with the delete success and pending messages;
                    // every other case ends with UNDEFINED and does nothing.
                    if (requestpay.status == CommonResources.PENDING_FOR_APPROVAL)
                    {
                        status = await UserDialogs.Instance.ConfirmAsync(CommonResources.DELETE_MEG, CommonResources.WARNING, CommonResources.YES, CommonResources.NO) ? status.APPROVED : status.UNDEFINED;
                    }
                    else
                    {
                        isProcessed = false;
                        status = status.UNDEFINED;
                    }

                    if (status == status.APPROVED)
                    {
                        await Task.Delay(10);
                        UserDialogs.Instance.ShowLoading(CommonResources.STATUS_PROCESS, MaskType.Gradient);

                        MakeStatusAccCheckingAction(requestpay, CommonResources.DELETE_SUCCESS, CommonResources.DELETE_PENDING);
                    }
                }

                catch (Exception ex)
                {
                    isProcessed = false;
                    status = status.UNDEFINED;
                    FileLogger.Log(GetType().FullName, "StartProcessing", ex.StackTrace);
                    if (ex.Message != null)
                    {
                        // Errors are shown as overlay text for two seconds and then hidden,
                        // instead of in an alert.
                        UserDialogs.Instance.ShowLoading(ex.Message, MaskType.Gradient);
                        await Task.Delay(2000);
                        UserDialogs.Instance.HideLoading();
                    }
                }
                finally
                {
                    isProcessed = false;
                    status = status.UNDEFINED;
                }
            }
            else
            {
                UserDialogs.Instance.Alert(CommonResources.NETWORK_ERROR, "Alert", "OK");
            }
        }
        void CancelProcessing()
        {
            UserDialogs.Instance.HideLoading();
        }
        #endregion

        #region Notification
        /// <summary>
        /// A null request is ignored; otherwise the request is selected in the list and the list is
        /// reloaded.
        /// </summary>
        void acclistner(PayeeStatus PayeeRequest)
        {
            if (PayeeRequest != null)
            {
                vpaPayees_.SelectedItem = PayeeRequest;
                accquisrery(true);
            }
        }
        #endregion
    }
}
