/*
 * Shows the details of one UPI complaint. The constructor copies the complaint's identifiers from
 * the passed record, and each time the page appears it asks the data service for that complaint's
 * status. When the reply code is "000" it fills the labels; otherwise it alerts and resets the app
 * to the master page. Any exception takes the same alert-and-reset path.
 */
using System;
using PrineRo.DataService;
using PrineRo.Model.PublicService.Response;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineRo.ObvaTro;

namespace PrineRo.Views.Complaint
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedComplaint : ContentPage
    {
        DataServices service;

        public string transactionId;
        public string MessageId;
        public string CustomerRefNo;
        public string TransactionDate;
        public string DisputeType;
        public string complaintdate;

        public string remarks;

        public DetailedComplaint(UpiComplaintDetails details)
        {
            InitializeComponent();
            // The service is built once here and reused on every appearance of the page.
            service = new DataServices(new RestClient());

            transactionId = details.OrgTxnId;
            MessageId = details.OrgTxnMessageId;
            CustomerRefNo = details.ReferenceNumber;
            TransactionDate = details.OrgTxnDate;
            // The dispute type is fixed, so every request sends "DISPUTE" whatever the passed
            // record holds.
            DisputeType = "DISPUTE";
            // The shown date comes from this stored value, not from the service reply.
            complaintdate = details.ComplaintDate;
        }
        protected override async void OnAppearing()
        {
            try
            {


                base.OnAppearing();

                // The loader is hidden after the call returns or, if the call throws, in the catch
                // block.
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Processing...");
                string response = await service.GetComplaintDetails(transactionId, MessageId, CustomerRefNo, TransactionDate, DisputeType);
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                // A reply that fails to parse or parses to null makes the following access throw,
                // which lands in the catch block.
                ComplaintListStatusResponse json = JsonConvert.DeserializeObject<ComplaintListStatusResponse>(response);

                if (json.ResponseCode.Equals("000"))
                {
                    personname.Text = json.CustomerName;
                    transdate.Text = complaintdate;
                    remark.Text = json.Remarks;
                    crnno.Text = json.CRNNumber;
                    status.Text = json.ComplaintMessage;
                }
                else
                {
                    await this.DisplayAlert(FinUPIData.BankName, json.ResponseMessage, FinUPIData.msgOK);
                    // Setting a new main page drops this page and its navigation stack.
                    App.current.MainPage = new NavigationPage(new PrineRo.Views.MasterViews.MasterMainPage());
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                await this.DisplayAlert(FinUPIData.BankName, "Something went wrong!!", FinUPIData.msgOK);
                App.current.MainPage = new NavigationPage(new PrineRo.Views.MasterViews.MasterMainPage());
            }
        }
    }
}
