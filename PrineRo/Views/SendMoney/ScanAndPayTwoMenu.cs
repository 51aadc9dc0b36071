using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.Interface;
using PrineRo.ObvaTro;
using PrineRo.Views.Mandate.ScanMandate;
using Plugin.Media;
using Xamarin.Forms;

namespace PrineRo.Views.SendMoney
{
    // Scan & Pay entry: read a UPI QR (pay to VPA) or a Bharat QR with account details from a picture and open its pay page;
    // a mandate QR (upi://collect) opens its mandate page.
    public class ScanAndPayTwoMenu : ContentPage
    {
        readonly Button scanVpaQr = new Button { Text = "Scan & Pay (UPI QR)" };
        readonly Button scanAccountQr = new Button { Text = "Pay to Bank Account (Bharat QR)" };

        public ScanAndPayTwoMenu()
        {
            Title = "Scan & Pay";
            scanVpaQr.Clicked += async (s, e) => await ScanAsync(data => new BarCodeScannerSendMoney(data));
            scanAccountQr.Clicked += async (s, e) => await ScanAsync(data => new BarCodeScannerAccount(data, "Acc"));
            Content = new StackLayout { Padding = new Thickness(20), Spacing = 15, Children = { scanVpaQr, scanAccountQr } };
        }

        async Task ScanAsync(Func<string, Page> payPage)
        {
            try
            {
                FinUPIData.isALBERIXLibOpened = true;
                var file = await CrossMedia.Current.PickPhotoAsync();
                if (file == null) return;
                UserDialogs.Instance.ShowLoading("Loading...");
                var data = await Task.Run(() => DependencyService.Get<IQRFromGallery>().GetQRData(file.Path));
                UserDialogs.Instance.HideLoading();
                if (string.IsNullOrEmpty(data))
                    await DisplayAlert(FinUPIData.BankName, FINUPIMSG.QRERROR, FinUPIData.msgOK);
                else if (data.StartsWith("upi://collect"))
                {
                    // a mandate QR: one carrying a UMN is an existing mandate to execute, else a request to create one
                    var qr = await DependencyService.Get<IPlatFormHelper>().getScannerData(data);
                    if (!qr.ContainsKey("setUmn")) FinUPIData.MandateFlag = "true";   // a new mandate flow: its page loads the accounts, as after CreateMandate
                    await Navigation.PushAsync(qr.ContainsKey("setUmn") ? new ScanActiveMandateDataExecute(data) : (Page)new CreateMandateAmountviaScan(data), false);
                }
                else
                    await Navigation.PushAsync(payPage(data), false);
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
