using Acr.UserDialogs;
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using System;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace PrineRo.Views.Mandate.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateMandateSuccessDetails : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and read on every OnAppearing; "Active" and "Pending" each
        /// select a layout, and any other value hides all action areas.
        /// </summary>
        private string buttonFlag;

        private readonly DataServices service = new DataServices(new RestClient());
        /// <summary>
        /// Its GetAllDetails call is awaited at the start of every OnAppearing, before any
        /// visibility is set.
        /// </summary>
        private readonly PayeeVM payeevm = new PayeeVM();
        private readonly MandateListViewModel mlvm = new MandateListViewModel();
        private PyaInfoData paydata;
        private readonly UpiMainResponse _upiresponse;
        /// <summary>
        /// The mandate record this page shows; the URI and every save or share branch read the
        /// payee address and payee name from it.
        /// </summary>
        private readonly UpiMandateList name;
        private readonly UpiRegisteredAccounts _accdetails;
        private readonly DBAccountDetails _dbViewModel;
        private readonly ZXingBarcodeImageView barcode;
        /// <summary>
        /// Slash-formatted copies of StartDate and EndDate; FromDate is parsed again in OnAppearing
        /// with the pattern dd/MM/yyyy, so its layout must match that pattern exactly.
        /// </summary>
        private readonly string FromDate;
        private readonly string ToDate;
        private readonly string days;
        /// <summary>
        /// Built once in the constructor; the same string is the QR content and the input to every
        /// save and share call below.
        /// </summary>
        private readonly string url;

        /// <summary>
        /// mandateData must be non-null, and StartDate and EndDate must each hold at least four
        /// characters or the Insert calls throw. These steps run outside the try block, so such a
        /// failure stops the page from being built.
        /// </summary>
        public CreateMandateSuccessDetails(UpiMandateList mandateData, string flag)
        {
            InitializeComponent();
            paydata = new PyaInfoData();
            _dbViewModel = new DBAccountDetails();

            buttonFlag = flag;
            name = mandateData;
            _accdetails = new UpiRegisteredAccounts();

            // The amount is shown as stored, with only the rupee sign added in front.
            MainName.Text = "₹" + mandateData.Amount;
            // Eight digits in the form DDMMYYYY become DD/MMYYYY after the first insert. The
            // second insert counts the slash already added, so index 5 gives DD/MM/YYYY.
            FromDate = mandateData.StartDate.Insert(2, "/");
            FromDate = FromDate.Insert(5, "/");

            ToDate = mandateData.EndDate.Insert(2, "/");
            ToDate = ToDate.Insert(5, "/");

            startDateValue.Text = FromDate;
            endDateValue.Text = ToDate;

            umnValue.Text = mandateData.UMN;
            remarksValue.Text = mandateData.Remarks;
            custIDValue.Text = mandateData.CustomerRefNumber;

            benefnameValue.Text = mandateData.PayeeName;
            benefVirtualValue.Text = mandateData.PayeeAddress;

            remitterVirtualValue.Text = mandateData.PayerAddress;
            transIDValue.Text = mandateData.TransactionId;
            // The remitter name comes from the stored user settings, not from the mandate record.
            remitterName.Text = Settings.UserName;

            // Uses the raw StartDate and EndDate, not the slash-formatted copies. Recurrence,
            // amount rule, mode, purpose and the mc and orgid values are fixed text, and sign
            // carries the record's Creds.
            url = "upi://collect" + "?pa=" + name.PayeeAddress + "&pn=" + name.PayeeName + "&mc=000" + "&tid=" + name.TransactionId +
                     "&am=" + name.Amount + "&umn=" + name.UMN + "&validitystart=" + name.StartDate +
                     "&validityend=" + name.EndDate + "&recur=ONETIME" + "&amrule=EXACT" + "&mode=00" +
                     "&purpose=00" + "&tn=" + name.Remarks + "&orgid=189999" + "&sign=" + name.Creds;


            try
            {
                // The loading dialog stays up while the barcode view is created and added, and is
                // hidden only after QrViewStack receives it.
                UserDialogs.Instance.ShowLoading("Request in Progress....");

                barcode = new ZXingBarcodeImageView()
                {
                    AutomationId = "zxingBarcodeImageView",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand

                };
                barcode.BarcodeFormat = BarcodeFormat.QR_CODE;

                // Android encodes the code at 400 by 400 and other platforms at 200 by 200; the
                // view itself fills the stack in both cases.
                if (Device.RuntimePlatform == "Android")
                {
                    barcode.BarcodeOptions.Width = 400;
                    barcode.BarcodeOptions.Height = 400;
                }
                else
                {
                    barcode.BarcodeOptions.Width = 200;
                    barcode.BarcodeOptions.Height = 200;
                }

                barcode.HorizontalOptions = LayoutOptions.FillAndExpand;
                barcode.BarcodeOptions.Margin = 1;
                // Setting BarcodeValue is what makes the view render the URI; format and options
                // are set first so the first render uses them.
                barcode.BarcodeValue = url;

                // The QR view is always added here, but whether it is seen depends on the flag
                // checks in OnAppearing.
                QrViewStack.Children.Add(barcode);
                UserDialogs.Instance.HideLoading();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs each time the page is shown. Any exception, such as a null flag or a FromDate that
        /// does not parse, is caught, leaving the controls as they were.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                await payeevm.GetAllDetails();

                // Active mandates show the main buttons and the QR code, and hide the other button
                // group.
                if (buttonFlag.Equals("Active"))
                {
                    buttonStack.IsVisible = true;
                    // The update button appears only when the mandate has no MerchantRefId.
                    if (string.IsNullOrEmpty(name.MerchantRefId))
                    {
                        updateBtn.IsVisible = true;
                    }
                    else
                    {
                        updateBtn.IsVisible = false;
                    }
                    QrViewStack.IsVisible = true;
                    otherbuttonStack.IsVisible = false;
                }
                else if (buttonFlag.Equals("Pending"))
                {
                    // Pending mandates show only otherbuttonStack and hide the QR code.
                    buttonStack.IsVisible = false;
                    updateBtn.IsVisible = false;
                    QrViewStack.IsVisible = false;
                    otherbuttonStack.IsVisible = true;
                }
                else
                {
                    // Any other flag hides every action area and the QR code.
                    buttonStack.IsVisible = false;
                    QrViewStack.IsVisible = false;
                    updateBtn.IsVisible = false;
                    otherbuttonStack.IsVisible = false;
                }


                // DateTime.Today is the device's local date. With FromDate as DD/MM/YYYY, the
                // accept button stays hidden while today is earlier than the start date, and is
                // shown on that date and after it.
                string pattern = "dd/MM/yyyy";
                DateTime serverTime = DateTime.Today;
                DateTime resultDate =
                    DateTime.ParseExact(FromDate, pattern, System.Globalization.CultureInfo.InvariantCulture);

                if (serverTime < resultDate)
                {
                    acceptBtn.IsVisible = false;
                }
                else if (serverTime == resultDate)
                {
                    acceptBtn.IsVisible = true;
                }
                else
                {
                    acceptBtn.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Hides the QR code when leaving; OnAppearing shows it again only for an Active mandate.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            QrViewStack.IsVisible = false;
        }

        /// <summary>
        /// Offers Image or PDF for saving. Cancel or dismissing the sheet matches neither branch,
        /// so nothing happens.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var action = await DisplayActionSheet("Save As", "Cancel", "", "Image", "PDF");
            if (action == "PDF")
            {
                // On Android the QR image is written first. The returned path and a text block are
                // passed to the PDF generator, and its return value is what OpenPdf receives.
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }

                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");

                        string filePath = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            UserDialogs.Instance.Toast("QR Code is Saved On " + filePath);
                            string BankDetails = "";
                            var VString = new StringBuilder();
                            // The tabs and line breaks are the only layout, placing the "Or Pay to
                            // VPA" line, then the payee address, then the payee name below the QR
                            // image in the PDF.
                            VString.Append("\t\t\t\n\n\n\n\n");
                            VString.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tOr Pay to VPA\n");
                            VString.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + name.PayeeAddress + "\n");
                            VString.Append("\t\t\t\t\t\t\t" + name.PayeeName + "\n");


                            BankDetails = VString.ToString();

                            string data = DependencyService.Get<PDFGeneration>().GeneratePDF(filePath, BankDetails);

                            // The user chooses whether to open the PDF; the final toast is shown
                            // in both cases.
                            if (await DisplayAlert(FinUPIData.BankName, "PDF Saved Succssessfully Do You want to Open It ?", "Yes", "No"))
                            {
                                DependencyService.Get<PDFGeneration>().OpenPdf(data);
                            }

                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                        }
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    // Other platforms save the QR image through IPDFGeneration. If a path comes
                    // back, the PDF is built from two embedded image streams plus the payee
                    // address and name.
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");

                        string filePath = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);

                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            var VString = new StringBuilder();
                            VString.Append("\t\t\t\n\n\n\n\n");
                            VString.Append("\t\t\t" + name.PayeeAddress + "\n");
                            VString.Append("\t\t\t" + name.PayeeName + "\n");
                            VString.Append("\b\b\r\rPowered by SYRIVIK Sahakari Bank Ltd.");


                            var BankDetails = VString.ToString();

                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");

                            var logoResourceId = "PrineRo.Assests.melbebex.png";
                            var imageResourceId = "PrineRo.Assests.melbebex.png";

                            // Resources are looked up by manifest name in the App assembly;
                            // GetManifestResourceStream returns null when a name is not present.
                            Assembly assembly = typeof(App).GetTypeInfo().Assembly;
                            System.IO.Stream footerstr = assembly.GetManifestResourceStream(imageResourceId);
                            System.IO.Stream logostr = assembly.GetManifestResourceStream(logoResourceId);

                            DependencyService.Get<IPDFGeneration>().GeneratePDF(logostr, footerstr, name.PayeeAddress, name.PayeeName);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
            else if (action == "Image")
            {
                // On Android the image is saved through IFileUtility and the returned path is not
                // used; the loading dialog is shown one second before the save starts.
                if (Device.RuntimePlatform == "Android")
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
                        await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();

                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception ex)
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
                        // Other platforms save through SaveQRAsImageNew instead of the
                        // IFileUtility path used on Android.
                        await DependencyService.Get<IPDFGeneration>().SaveQRAsImageNew(url);
                        UserDialogs.Instance.HideLoading();

                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }
        }

        /// <summary>
        /// Offers Image or PDF for sharing and follows the same platform split as the save handler.
        /// Cancel or dismissing the sheet does nothing.
        /// </summary>
        private async void TapGestureRecognizer_ShareTap(object sender, EventArgs e)
        {
            var action = await DisplayActionSheet("Share As", "Cancel", "", "Image", "PDF");
            if (action == "PDF")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading();
                        await Task.Delay(1000);
                        // This flag is set before the save and is not reset anywhere in this
                        // method.
                        FinUPIData.isALBERIXLibOpened = true;
                       
                        string filePath = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        // Here the empty check is on the path returned by the save call rather
                        // than on the URI.
                        if (string.IsNullOrEmpty(filePath))
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading Please Wait...");
                        string BankDetails = "";
                        var VString = new StringBuilder();
                        VString.Append("\t\t\t\n\n\n\n\n");
                        VString.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tOr Pay to VPA\n");
                        VString.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + name.PayeeAddress + "\n");
                        VString.Append("\t\t\t\t\t\t\t" + name.PayeeName + "\n");


                        BankDetails = VString.ToString();

                        // Uses the three-argument GeneratePDF with the same text block passed
                        // twice. Its result is what IIShare.Share receives, together with the "QR
                        // code" title and FinUPIData.BankName.
                        string data = DependencyService.Get<PDFGeneration>().GeneratePDF(filePath, BankDetails, BankDetails);
                        UserDialogs.Instance.HideLoading();

                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, data);
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                      
                        // Non-Android PDF sharing runs the same steps as non-Android PDF saving:
                        // save the image, then build the PDF from the embedded streams and the
                        // payee address and name.
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");

                        string filePath = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);

                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            var VString = new StringBuilder();
                            VString.Append("\t\t\t\n\n\n\n\n");
                            VString.Append("\t\t\t" + name.PayeeAddress + "\n");
                            VString.Append("\t\t\t" + name.PayeeName + "\n");
                            VString.Append("\b\b\r\rPowered by SYRIVIK Sahakari Bank Ltd.");


                            var BankDetails = VString.ToString();

                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");

                            var logoResourceId = "PrineRo.Assests.melbebex.png";
                            var imageResourceId = "PrineRo.Assests.melbebex.png";

                            Assembly assembly = typeof(App).GetTypeInfo().Assembly;
                            System.IO.Stream logostr = assembly.GetManifestResourceStream(imageResourceId);
                            System.IO.Stream footerstr = assembly.GetManifestResourceStream(logoResourceId);


                            DependencyService.Get<IPDFGeneration>().GeneratePDF(logostr, footerstr, name.PayeeAddress, name.PayeeName);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
            else if (action == "Image")
            {
                if (Device.RuntimePlatform == "Android")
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
                        // On Android the saved image path is handed straight to IIShare.Share
                        // after the loading dialog is hidden.
                        string filePath = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, filePath);
                    }
                    catch (Exception ex)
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
                        // Other platforms save through IPDFGeneration and pass the returned path
                        // to ShareQRAsImageNew. That call is not awaited, so the loading dialog is
                        // hidden and the toast shown right after it returns.
                        string filePath = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        DependencyService.Get<IPDFGeneration>().ShareQRAsImageNew(filePath);
                        UserDialogs.Instance.HideLoading();

                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
        }
    }
}
