/*
 * Collects a virtual payment address, an amount and a remark, checks them, and turns them into a
 * signed UPI payment string shown as a QR code that can then be saved or shared as an image or a
 * PDF. The constructor builds the Download and Share buttons and three labels in code, but they
 * stay off screen until BtnNext_Clicked passes every check and adds them to QrViewStack. The url
 * field is the state that links the handlers: it stays empty until Next succeeds, and the save and
 * share paths read it. VirtualAddVal stores a name that Next later copies into VirtualName, so
 * that lookup has to finish before Next for the name to appear. Each save and share path branches
 * on platform, using IFileUtility and PDFGeneration on Android and IPDFGeneration elsewhere.
 */
using System;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Interface;
using PrineRo.Helpers;
using PrineRo.ObvaTro;
using Acr.UserDialogs;
using PrineRo.ViewModel;
using System.Threading.Tasks;
using PrineRo.Model.RequestModel;
using System.Text.RegularExpressions;
using PrineRo.DataService;
using System.Text;
using PrineRo.Model.PublicService.Response;
using System.Linq;
using Plugin.Settings;
using System.Reflection;

namespace PrineRo.Views.MasterPages
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRCodeGeneration : ContentPage
    {
        /// <summary>
        /// Supplies the address list for the picker (_payerAddrsource), the first registered
        /// account used by VirtualAddVal, and the account lookup by address used when building the
        /// payment string.
        /// </summary>
        DBAccountDetails _bdModel;
        DataServices service;
        /// <summary>
        /// Used only by VirtualAddVal to ask for the name behind the selected address.
        /// </summary>
        private ValAddViewModel _valViewModel = new ValAddViewModel();
        /// <summary>
        /// Created anew each time Next passes validation; not present before that.
        /// </summary>
        ZXingBarcodeImageView barcode;
        Button btnSave, btnSend;
        /// <summary>
        /// Signed UPI payment string; empty until Next succeeds, and the save and share handlers
        /// test it for empty before using it.
        /// </summary>
        string url = string.Empty;
        Label VirtualLabel, AmountLabel, VirtualName;
        /// <summary>
        /// Address captured when Next is pressed; it becomes the pa= parameter of the payment
        /// string.
        /// </summary>
        string _virtulId;
        /// <summary>
        /// Name returned by VirtualAddVal; stays empty when the lookup fails or has not run, and
        /// Next copies it into VirtualName.
        /// </summary>
        string PayerVirtualIdname = "";
        public QRCodeGeneration()
        {
            // If any setup step throws, the remaining steps are skipped silently and the page
            // opens without them.
            try
            {
                InitializeComponent();
                // These buttons and the labels below are only built here; BtnNext_Clicked adds
                // them to QrViewStack once the QR code is made.
                btnSave = new Button
                {
                    TextColor = Color.White,
                    HeightRequest = 50,
                    WidthRequest = 90,
                    BackgroundColor = Color.FromHex("#00aeef"),
                    Text = "Download"
                };
                btnSend = new Button
                {
                    TextColor = Color.White,
                    HeightRequest = 50,
                    WidthRequest = 90,
                    BackgroundColor = Color.FromHex("#00aeef"),
                    Text = "Share"
                };
                VirtualLabel = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                VirtualName = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                AmountLabel = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };


                // btnNext comes from the XAML, so this wiring depends on InitializeComponent
                // having run first.
                btnNext.Clicked += BtnNext_Clicked;
                btnSave.Clicked += BtnSave_Clicked;

                btnSend.Clicked += BtnSend_Clicked;
                service = new DataServices(new RestClient());
                _bdModel = new DBAccountDetails();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Asks the view model for the name linked to the picked address, always sending the first
        /// registered account with it, so bddatamainsource must hold at least one entry. The
        /// loading dialog covers only the request.
        /// </summary>
        public async void VirtualAddVal(System.Object sender, System.EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("Loading...");
            var nm = virtualID.FinSelectedItem;
            var accountModel = _bdModel.bddatamainsource[0] as UpiRegisteredAccounts;
            var responceData1 = await _valViewModel.reqValAdd(accountModel, nm);
            UserDialogs.Instance.HideLoading();

            // "000" is treated as success and the response text is kept as the name; any other
            // code clears it so an older name is not shown for a new address.
            if (responceData1.ResponseCode.Equals("000"))
            {
                PayerVirtualIdname = responceData1.Response;
            }
            else
            {
                PayerVirtualIdname = "";
            }
        }
        /// <summary>
        /// Offers Image or PDF; Cancel or dismissing the sheet matches neither branch, so nothing
        /// happens.
        /// </summary>
        private async void BtnSend_Clicked(object sender, EventArgs e)
        {
            var resp = await DisplayActionSheet("Share As", "Cancel", "", "Image", "PDF");

            if (resp == "PDF")
            {
                // Android PDF sharing: save the QR as an image file, build a caption block, make a
                // PDF from both, then hand the PDF path to the native share sheet.
                if (Device.RuntimePlatform == Device.Android)
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading();
                        await Task.Delay(1000);
                        ObvaTro.FinUPIData.isALBERIXLibOpened = true;
                        var file = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        // An empty path means no image was written, so there is nothing to put in
                        // the PDF.
                        if (string.IsNullOrEmpty(file))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading Please Wait...");
                       
                        string QRData="";
                        // Builds three tab-indented lines; for address "abc@bank" and name "A B"
                        // the text is "\tOr Pay to VPA\n\tabc@bank\n\tA B\n".
                        StringBuilder sb = new StringBuilder();
                        sb.Append("\tOr Pay to VPA\n");
                        sb.Append("\t"+VirtualLabel.Text + "\n");
                        sb.Append("\t"+VirtualName.Text + "\n");
                        QRData = sb.ToString();
                        // The same caption text is passed for both text arguments.
                        var pdf = DependencyService.Get<PDFGeneration>().GeneratePDF(file,QRData,QRData);
                        UserDialogs.Instance.HideLoading();
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, pdf);//this is used for open share options in native (specific filepath)
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }

                }
                else
                {
                    // Other platforms: save the image through IPDFGeneration, then build the PDF
                    // from embedded image resources plus the address and name texts.
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        var file = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(file))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("\t\t\t" + "\n\n\n\n\n");
                            sb.Append("\t\t\t" + VirtualLabel.Text + "\n");
                            sb.Append("\t\t\t" + VirtualName.Text + "\n");
                            sb.Append("\b\b\r\rPowered by Sample Credit Society.");
                            var dta = sb.ToString();
                           
                            // This toast appears before GeneratePDF below is called.
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                            // Both resource names are the same, so the two streams read the same
                            // embedded image; each GetManifestResourceStream call opens its own
                            // stream.
                            string name = "PrineRo.Assests.dns_pay.png";
                            string name1 = "PrineRo.Assests.dns_pay.png";
                            var assembly = typeof(App).GetTypeInfo().Assembly;
                            System.IO.Stream pdfLogo = assembly.GetManifestResourceStream(name1);
                            System.IO.Stream resource = assembly.GetManifestResourceStream(name);

                            DependencyService.Get<IPDFGeneration>().GeneratePDF(resource, pdfLogo, VirtualLabel.Text, VirtualName.Text);

                        }
                    }
                    catch (System.Exception e1)
                    {
                        e1.ToString();
                    }

                }

            }
            else if (resp == "Image")
            {
                // Android image sharing: the saved file path goes straight to the native share
                // sheet.
                if (Device.RuntimePlatform == Device.Android)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        // Holds for one second with the loading dialog showing before the save
                        // starts.
                        await Task.Delay(1000);
                        var file = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, file);//this is used for open share options in native (specific filepath)
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    // Other platforms: save the image, pass its path to ShareQRAsImageNew without
                    // awaiting it, then report that the image was saved to the gallery.
                    try
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        var imgPath = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        DependencyService.Get<IPDFGeneration>().ShareQRAsImageNew(imgPath);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");

                    }
                    catch (System.Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors BtnSend_Clicked, but the Android PDF path lets the user open the file instead of
        /// sharing it, and the image paths only save.
        /// </summary>
        private async void BtnSave_Clicked(object sender, EventArgs e)
        {
            var resp = await DisplayActionSheet("Save As", "Cancel", "", "Image", "PDF");
            if (resp == "PDF")
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading();
                        ObvaTro.FinUPIData.isALBERIXLibOpened = true;
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        // The Android save routine returns the written file path; an empty result
                        // skips the PDF step below.
                        var file = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(file))
                        {
                            string QRData="";
                            StringBuilder sb = new StringBuilder();
                            sb.Append("\tOr Pay to VPA\n");
                            sb.Append("\t"+VirtualLabel.Text + "\n");
                            sb.Append("\t"+VirtualName.Text + "\n");
                            QRData = sb.ToString();
                            // Unlike the share path, only one caption argument is passed here.
                            var pdf = DependencyService.Get<PDFGeneration>().GeneratePDF(file,QRData);
                            // DisplayAlert returns true for "Open", and only then is the PDF
                            // opened; the toast below shows either way.
                            if (await DisplayAlert(FinUPIData.BankName, "Please open the PDF and save or share it manually. ", "Open", "No"))
                            {
                                DependencyService.Get<PDFGeneration>().OpenPdf(pdf);
                            }
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                        }
                    }
                    catch (System.Exception e1)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        // This branch does not test url first; it relies on an empty path coming
                        // back from the save to skip the PDF step.
                        var file = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(file))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("\t\t\t" + "\n\n\n\n\n");
                            sb.Append("\t\t\t" + VirtualLabel.Text + "\n");
                            sb.Append("\t\t\t" + VirtualName.Text + "\n");
                            sb.Append("\b\b\r\rPowered by Sample Credit Society.");
                            var dta = sb.ToString();
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                            string name = "PrineRo.Assests.dns_pay.png";
                            string name1 = "PrineRo.Assests.dns_pay.png";
                            var assembly = typeof(App).GetTypeInfo().Assembly;
                            System.IO.Stream pdfLogo = assembly.GetManifestResourceStream(name1);
                            System.IO.Stream resource = assembly.GetManifestResourceStream(name);

                            DependencyService.Get<IPDFGeneration>().GeneratePDF(resource, pdfLogo, VirtualLabel.Text, VirtualName.Text);

                        }
                    }
                    catch (System.Exception e1)
                    {
                        e1.ToString();
                    }

                }
            }
            else if (resp == "Image")
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        // The returned path is discarded; saving the image is the whole job here.
                        await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (System.Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        // Other platforms use SaveQRAsImageNew with the payment string itself for
                        // saving to the gallery.
                        await DependencyService.Get<IPDFGeneration>().SaveQRAsImageNew(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (System.Exception ex)
                    {
                        ex.ToString();
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }

        }

        /// <summary>
        /// Shows a one-line help text for the page.
        /// </summary>
        public async void Menu_Clicked(object sender, EventArgs e)
        {

            await DisplayAlert("Message", "1. It allows you to send QR code by selecting virtual id and adding amount to collect money", "Ok");
        }
        /// <summary>
        /// Checks in order: session, connectivity, then each field. The first failing field check
        /// sets that control's error text and stops; only when all pass is the payment string built
        /// and the QR view shown.
        /// </summary>
        private async void BtnNext_Clicked(object sender, EventArgs e)
        {
            // When sessionTimeOut returns false, the whole navigation stack is replaced by a fresh
            // login page.
            if (!TSession.sessionTimeOut(FinUPIData.setOlderDate))
            {
                Application.Current.MainPage = new NavigationPage(new NewLogin());
            }
            else if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                _virtulId = virtualID.FinSelectedItem;

                if (string.IsNullOrEmpty(_virtulId))
                {
                    virtualID.FinIsValid = false;
                    this.virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "Please enter virtual id";

                }
                else if (!_virtulId.Contains("@"))
                {
                    // Any address without "@" is rejected before the amount is looked at.
                    virtualID.FinIsValid = false;
                    this.virtualID.FinIsValid = true;
                    virtualID.FinErrorText = "Please enter valid virtual id";
                }
                else if (string.IsNullOrEmpty(amountId.FinEntryText))
                {
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please enter an amount";

                }
                else if (amountId.FinEntryText.StartsWith("₹.") || amountId.FinEntryText.StartsWith("₹ .") || amountId.FinEntryText.EndsWith("₹ "))
                {
                    // Rejects text that has the rupee prefix but no digit before the decimal
                    // point, or that ends on the prefix with nothing after it.
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please Enter a valid amount";
                }
                else if (MainUtility.FormatAmount(amountId.FinEntryText).StartsWith("0"))
                {
                    // A formatted amount starting with "0" catches zero and amounts below one,
                    // such as 0.50.
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                }
                else if (MainUtility.FormatAmount(amountId.FinEntryText).StartsWith("0.0"))
                {
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please Enter Amount Greater Than ₹ 0";
                }
                else if (!Regex.IsMatch(amountId.FinEntryText, @"^(₹ )(\d{0,6}|(\d))(\.\d{0,2})?$"))
                {
                    // Requires the "₹ " prefix, up to six digits and an optional point with up to
                    // two decimals; "₹ 12.5" passes, "₹ 1234567" and "₹ 1,200" fail.
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please enter valid amount";
                }
                else if (!Regex.IsMatch(amountId.FinEntryText, @"^(₹ )([1-9]|[1-9][0-9]|[1-9][0-9][0-9]|[1][0-9][0-9][0-9]|2000)(\.\d{0,2})?$"))
                {
                    // Allows only a whole part from 1 to 2000 with no leading zero, plus optional
                    // decimals; "₹ 1999.99" passes, "₹ 2500" and "₹ 0100" fail.
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please enter an amount less than Rs. 2000";
                }
                else if (Regex.IsMatch(amountId.FinEntryText, @"^(₹ )(2000.)") && !Regex.IsMatch(amountId.FinEntryText, @"^(₹ )(2000.00)"))
                {
                    // The whole part 2000 may not carry any non-zero fraction: "₹ 2000.50" is
                    // rejected, while "₹ 2000" and "₹ 2000.00" go through.
                    amountId.FinIsValid = false;
                    this.amountId.FinIsValid = true;
                    amountId.FinErrorText = "Please enter an amount less than Rs. 2000";
                }
                else if (string.IsNullOrEmpty(remarkId.FinEntryText))
                {
                    // The remark is required because it becomes the tn= note in the payment
                    // string.
                    remarkId.FinIsValid = false;
                    this.remarkId.FinIsValid = true;
                    remarkId.FinErrorText = "Please Enter Remark ID";

                }
                else
                {
                    // The account found for the picked address supplies the payee name for pn=.
                    var accountModel = _bdModel.getAccountdetails(virtualID.FinSelectedItem);
                    var amt = MainUtility.FormatAmount(amountId.FinEntryText);
                    var name = accountModel.CustomerName;
                    var uuid = MainUtility.GenerateUUID();
                    // Fields are joined as entered; for example pa=abc@bank, tn=rent and the
                    // formatted amount in am=, with mc fixed at 0000 and cu at INR.
                    url = "upi://pay?pa=" + _virtulId + "&pn=" + name + "&mc=0000&tn=" + remarkId.FinEntryText + "&am=" + amt + "&cu=INR&refUrl=" + FinUPIData.BankBasicURL + "";
                    // The signed result replaces url, so the QR code and every later save or share
                    // use the signed string.
                    url = DependencyService.Get<IFileUtility>().GetSignaturewithKey(url);
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Request in Progress....");
                        // Swaps the input form for the QR view; while btnNext stays hidden, the
                        // children below are not added a second time.
                        QrInputStack.IsVisible = false;
                        btnNext.IsVisible = false;
                        QrViewStack.IsVisible = true;

                        barcode = new ZXingBarcodeImageView
                        {

                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            AutomationId = "zxingBarcodeImageView",
                        };
                        barcode.BarcodeFormat = ZXing.BarcodeFormat.QR_CODE;
                        // The code is drawn at 300 by 300 with a margin of 5.
                        barcode.BarcodeOptions.Width = 300;
                        barcode.BarcodeOptions.Height = 300;
                        barcode.BarcodeOptions.Margin = 5;
                        barcode.BarcodeValue = url;
                        VirtualLabel.Text = virtualID.FinSelectedItem;
                        // Shows whatever name VirtualAddVal last stored, or nothing if it never
                        // succeeded.
                        VirtualName.Text = PayerVirtualIdname;
                        AmountLabel.Text ="₹ "+ amt;
                        // The add order is the display order: amount, QR code, address, name,
                        // Download, Share.
                        QrViewStack.Children.Add(AmountLabel);
                        QrViewStack.Children.Add(barcode);
                        QrViewStack.Children.Add(VirtualLabel);
                        QrViewStack.Children.Add(VirtualName);
                        QrViewStack.Children.Add(btnSave);
                        QrViewStack.Children.Add(btnSend);
                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
            else
            {
                // With no connection, nothing is validated and only a network error alert is
                // shown.
                await DisplayAlert(FinUPIData.BankName, FINUPIMSG.NETWORK_ERROR, FinUPIData.TryAgain);
            }
        }



        /// <summary>
        /// Reloads the picker items each time the page appears, removing repeated addresses with
        /// Distinct.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading("Loading data in progress....");
            virtualID.FinItemSource = new System.Collections.ObjectModel.ObservableCollection<string>(_bdModel._payerAddrsource.Distinct());
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Leaves back-button handling to the base page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
