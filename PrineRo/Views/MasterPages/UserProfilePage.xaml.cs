/*
 * Builds a UPI payment link for the user's stored virtual ID, shows it as a QR code and lets the
 * user save or share it as an image or a PDF. OnAppearing does the setup once: it reads the ID
 * from secure storage, asks the view model for the name behind it, builds and signs the link into
 * url, fills the labels and adds a ZXing QR view. The two button handlers read url, virtualID and
 * PayerVirtualIdname from that setup, so tapping before it finishes works with empty values. On
 * Android they use IFileUtility, PDFGeneration and IIShare, while other platforms use
 * IPDFGeneration, all resolved through DependencyService.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Plugin.SecureStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Net.Mobile.Forms;
using static Xamarin.Forms.VisualElement;

namespace PrineRo.Views.MasterPages
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfilePage : ContentPage
    {
        /// <summary>
        /// Account store whose first registered account is sent with the validation request, and
        /// which also looks up account details by virtual ID.
        /// </summary>
        private DBAccountDetails _bdModel;
        ValAddViewModel _valViewModel = new ValAddViewModel();
        /// <summary>
        /// Signed payment link that OnAppearing builds; it is both the QR payload and the input to
        /// every save and share path, and stays empty until setup succeeds.
        /// </summary>
        string url = string.Empty;
        ZXingBarcodeImageView barcode;
        /// <summary>
        /// Virtual ID read from secure storage in OnAppearing and printed under the QR code in
        /// generated PDFs.
        /// </summary>
        public string virtualID = "";
        /// <summary>
        /// Guard so the loading work runs only on the first appearance; it is set back to true only
        /// when that work throws.
        /// </summary>
        bool RanOnlyOnce;

        public UserProfilePage()
        {
            InitializeComponent();

            // The account store must exist before OnAppearing indexes its first account.
            _bdModel = new DBAccountDetails();
            RanOnlyOnce = true;
            // Both handlers are attached here rather than in OnAppearing, so repeated appearances
            // do not attach them twice.
            downloadbtn.Clicked += Downloadbtn_Clicked;
            sharebtn.Clicked += Sharebtn_Clicked;
        }


        /// <summary>
        /// Name returned by address validation, or empty when validation does not return "000"; it
        /// goes into the link's pn field and the PDF text.
        /// </summary>
        string PayerVirtualIdname = "";

        /// <summary>
        /// Shares the QR as a PDF or an image; an empty destruction label keeps the sheet to Image
        /// and PDF, and Cancel or dismissing the sheet matches neither branch, so nothing happens.
        /// </summary>
        async void Sharebtn_Clicked(object sender, EventArgs e)
        {
            string answer = await DisplayActionSheet("Share As", "Cancel", "",
        "Image", "PDF");
            if (answer == "PDF")
            {
                // Android shares a file through IIShare, while the other platform branches hand
                // the work to IPDFGeneration.
                if (Device.RuntimePlatform == "Android")
                {

                    try
                    {
                        UserDialogs.Instance.ShowLoading();
                        await Task.Delay(1000);
                        // This shared flag is set before the image is saved on both Android PDF
                        // paths and is never reset in this class.
                        FinUPIData.isALBERIXLibOpened = true;
                        string pdf_qr_img_path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        // This branch has no url check up front, so an empty link shows up as an
                        // empty saved-image path, which stops the share with a toast.
                        if (string.IsNullOrEmpty(pdf_qr_img_path))
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }

                        UserDialogs.Instance.ShowLoading("Loading Please Wait...");
                        string pdf_txt = "";

                        // Example: with virtualID "abc@bank" and name "A B", the text is a
                        // tab-indented "Or Pay to VPA" line followed by one line for the ID and
                        // one for the name.
                        pdf_txt = "\tOr Pay to VPA\n" +
                          "\t" + virtualID + "\n" +
                          "\t" + PayerVirtualIdname + "\n";


                        // The three-argument overload gets the same text for both text parameters,
                        // and the returned file path is what gets shared.
                        var newFilePath = DependencyService.Get<PDFGeneration>().GeneratePDF(pdf_qr_img_path, pdf_txt, pdf_txt);
                        UserDialogs.Instance.HideLoading();
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, newFilePath);
                    }
                    catch (Exception)
                    {
                        // Only the loader is hidden on failure, so a failed share shows no
                        // message.
                        UserDialogs.Instance.HideLoading();
                    }


                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        // The saved image path only decides whether PDF generation runs; the PDF
                        // itself is built from embedded image streams plus the ID and name.
                        var file_path = await DependencyService.Get<PrineRo.Interface.IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(file_path))
                        {


                            StringBuilder txt = new StringBuilder();
                            txt.Append("\t\t\t\n\n\n\n\n");
                            txt.Append("\t\t\t" + virtualID + "\n");
                            txt.Append("\t\t\t" + PayerVirtualIdname + "\n");
                            txt.Append("\b\b\r\rPowered by Lakeview Credit Society.");
                            var text = txt.ToString();
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");

                            // Both streams are opened from the same embedded resource name, one
                            // for each image parameter of GeneratePDF.
                            var pdfImage = "PrineRo.Assests.dns_pay.png";

                            var pdfImage2 = "PrineRo.Assests.dns_pay.png";

                            var assembly = typeof(App).GetTypeInfo().Assembly;

                            Stream stream2 = assembly.GetManifestResourceStream(pdfImage2);
                            Stream stream = assembly.GetManifestResourceStream(pdfImage);

                            // The ID and name are passed separately here; the text built above is
                            // not passed to this call.
                            DependencyService.Get<IPDFGeneration>().GeneratePDF(stream, stream2, virtualID, PayerVirtualIdname);
                        }

                    }
                    catch (Exception e1) { e1.ToString(); }

                }
            }
            else if (answer == "Image")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        // An empty url means OnAppearing has not finished or failed, so the share
                        // stops with a toast instead of saving an empty QR code.
                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Loading in Progress...");
                        await Task.Delay(1000);
                        // The QR image is saved first, and its path is then handed to the platform
                        // share sheet.
                        string pdf_qr_img_path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, pdf_qr_img_path);
                    }
                    catch (Exception e1)
                    {
                        e1.ToString();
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
                        // On this platform the image is saved and then shared from its path with
                        // no check that the path is non-empty, and the toast reports a gallery
                        // save.
                        var file_path = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        DependencyService.Get<IPDFGeneration>().ShareQRAsImageNew(file_path);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception e1)
                    {
                        e1.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the QR as a PDF or an image, using the same sheet choices and platform split as
        /// the share handler, but it ends by opening or keeping the file instead of sharing it.
        /// </summary>
        async void Downloadbtn_Clicked(object sender, EventArgs e)
        {
            string answer = await DisplayActionSheet("Save As", "Cancel", "",
            "Image", "PDF");
            if (answer == "PDF")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        // The loader is shown before the empty-url check and then replaced by a
                        // progress message once the link is known to be present.
                        UserDialogs.Instance.ShowLoading();
                        FinUPIData.isALBERIXLibOpened = true;

                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        string pdf_qr_img_path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(pdf_qr_img_path))
                        {

                            string txt = "";
                            StringBuilder data1 = new StringBuilder();
                            data1.Append("\tOr Pay to VPA\n");
                            data1.Append("\t" + virtualID + "\n");
                            data1.Append("\t" + PayerVirtualIdname + "\n");
                            txt = data1.ToString();

                            // The two-argument overload returns the generated PDF's path, which is
                            // kept so it can be opened if the user chooses to.
                            string data_txt = DependencyService.Get<PDFGeneration>().GeneratePDF(pdf_qr_img_path, txt);

                            // DisplayAlert returns true only for "Open"; either way the toast that
                            // follows reports the download.
                            bool answer_pdf = await DisplayAlert(FinUPIData.BankName, "Please open the PDF and save or share it manually. ", "Open", "No");

                            if (answer_pdf == true)
                            {
                                DependencyService.Get<PDFGeneration>().OpenPdf(data_txt);
                            }
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                        }
                    }
                    catch (Exception)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        // This is the same flow as the non-Android PDF share: the saved image path
                        // only gates generation from the embedded resource images.
                        var file_path = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        if (!string.IsNullOrEmpty(file_path))
                        {


                            StringBuilder txt = new StringBuilder();
                            txt.Append("\t\t\t\n\n\n\n\n");
                            txt.Append("\t\t\t" + virtualID + "\n");
                            txt.Append("\t\t\t" + PayerVirtualIdname + "\n");
                            txt.Append("\b\b\r\rPowered by Lakeview Credit Society.");
                            var text = txt.ToString();
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");

                            var pdfImage = "PrineRo.Assests.dns_pay.png";

                            var pdfImage2 = "PrineRo.Assests.dns_pay.png";

                            var assembly = typeof(App).GetTypeInfo().Assembly;

                            Stream stream2 = assembly.GetManifestResourceStream(pdfImage2);
                            Stream stream = assembly.GetManifestResourceStream(pdfImage);

                            DependencyService.Get<IPDFGeneration>().GeneratePDF(stream, stream2, virtualID, PayerVirtualIdname);
                        }

                    }
                    catch (Exception e1) { e1.ToString(); }

                }
            }

            else if (answer == "Image")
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
                        // Saving the image is the whole action here; the toast follows once the
                        // save completes.
                        string pdf_qr_img_path = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception e1)
                    {
                        e1.ToString();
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
                        // Unlike the share path, the link goes straight to SaveQRAsImageNew with
                        // no separate path step.
                        await DependencyService.Get<IPDFGeneration>().SaveQRAsImageNew(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception e1)
                    {
                        e1.ToString();
                        UserDialogs.Instance.HideLoading();
                    }
                }
            }
        }
        /// <summary>
        /// First-appearance setup that fills every field the button handlers rely on; any failure
        /// hides the loader and rearms the guard so the next appearance retries.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (RanOnlyOnce == true)
                {
                    // The flag is cleared before the first await, so an appearance during the
                    // loading does not start a second load.
                    RanOnlyOnce = false;
                    UserDialogs.Instance.ShowLoading("Loading...");


                    virtualID = CrossSecureStorage.Current.GetValue("VirtaulSetting", null);
                    // This throws when no account is registered, and the outer catch then allows a
                    // retry.
                    UpiRegisteredAccounts bddata = _bdModel.bddatamainsource[0];
                    UpiMainResponse valres = await _valViewModel.reqValAdd(bddata, virtualID);
                    UserDialogs.Instance.HideLoading();
                    // Only the exact code "000" keeps the returned name; any other code leaves the
                    // name empty, and a null code or response throws into the outer catch.
                    if (valres.ResponseCode.Equals("000"))
                    {
                        PayerVirtualIdname = valres.Response;
                    }
                    else
                    {
                        PayerVirtualIdname = "";
                    }
                    string CustomerName = _bdModel.getAccountdetails(virtualID).CustomerName;
                    // A fresh UUID on each setup gives the link its own tid value.
                    string uuidtxn1 = MainUtility.GenerateUUID();
                    string payeevpa1 = virtualID;
                    url = "upi://pay?pa=" + payeevpa1 + "&pn=" + PayerVirtualIdname + "&mc=0000&tid=" + uuidtxn1 + "&tn=&am=&cu=INR&refUrl=" + FinUPIData.BankBasicURL;
                    // The signed string replaces the plain link, so the QR code, the saves and the
                    // shares all use the signed form.
                    url = DependencyService.Get<IFileUtility>().GetSignaturewithKey(url);
                    uservpa.Text = "UPI ID : " + payeevpa1;
                    username.Text = "User Name : " + PayerVirtualIdname;
                    // The buttons become visible only after url is set.
                    downloadbtn.IsVisible = true;
                    sharebtn.IsVisible = true;
                    powerimage.IsVisible = true;
                    // QR view errors are caught here without rearming the guard, so the labels
                    // stay shown without a QR code and setup is not retried.
                    try
                    {
                        QrViewStack.IsVisible = true;
                        this.barcode = new ZXingBarcodeImageView
                        {
                            AutomationId = "zxingBarcodeImageView",
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                        };
                        barcode.BarcodeFormat = BarcodeFormat.QR_CODE;
                        // These sizes set the generated QR bitmap, while the view itself expands
                        // to fill QrViewStack.
                        barcode.BarcodeOptions.Width = 400;
                        barcode.BarcodeOptions.Height = 400;
                        barcode.BarcodeOptions.Margin = 5;
                        barcode.BarcodeValue = url;
                        QrViewStack.Children.Add(barcode);


                    }
                    catch (Exception e1)

                    {
                        e1.ToString();
                    }

                }
            }
            catch (Exception e)
            {
                e.ToString();
                UserDialogs.Instance.HideLoading();
                // Rearming the guard lets the next OnAppearing run the whole setup again,
                // including a new UUID and a new signature.
                RanOnlyOnce = true;
            }


        }
    }

}
