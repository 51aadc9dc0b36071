/*
 * Lets the user pick one of their payment addresses, builds a UPI pay link for it, shows the link
 * as a QR code and lets them save or share it as an image or a PDF. OnAppearing fills the picker
 * from the account model, VirtualAddVal looks up a display name for the picked address, and
 * generateQR builds and signs the link into the url field and adds the code, two labels and two
 * buttons to the result stack. The Download and Share handlers read url and both labels, so they
 * only have data once generateQR has run. Each handler branches on Android versus other platforms
 * and uses different platform services in each.
 */
using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using PrineRo.Views.MasterViews;
using System;
using System.Reflection;
using System.Threading.Tasks;
using ZXing;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text;

namespace PrineRo.Views.MasterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyQRCode : ContentPage
    {
        /// <summary>
        /// Account model that supplies the payer address list, the bank entries and per-address
        /// account details; it is created in the constructor and read by every step below.
        /// </summary>
        DBAccountDetails _bdModel;

        /// <summary>
        /// Used only by VirtualAddVal to request the name that belongs to an address.
        /// </summary>
        ValAddViewModel _valViewModel = new ValAddViewModel();

        /// <summary>
        /// A new instance is created on every generateQR call.
        /// </summary>
        private ZXingBarcodeImageView barcode;

        /// <summary>
        /// Holds the signed UPI link. It is empty until generateQR runs, and several save and share
        /// paths stop with a toast when it is still empty.
        /// </summary>
        string url = string.Empty;

        /// <summary>
        /// Built in code rather than XAML and only placed on screen by generateQR, after the QR
        /// code.
        /// </summary>
        private Button btnSave;
        private Button btnSend;

        /// <summary>
        /// VirtualLabel shows the selected address and VirtualName the looked-up name; both texts
        /// are read back when the PDFs are written.
        /// </summary>
        private Label VirtualLabel;
        private Label VirtualName;
        /// <summary>
        /// Set by VirtualAddVal: the lookup result on success, otherwise an empty string, which
        /// leaves the name line under the QR blank.
        /// </summary>
        string PayerVirtualIdname = "";

        public MyQRCode()
        {
            InitializeComponent();
            _bdModel = new DBAccountDetails();

            btnSave = new Button
            {
                TextColor = Color.White,
                HeightRequest = 50,
                WidthRequest = 90,
                BackgroundColor = Color.FromHex("#00aeef"),
                Text = "Download",
            };
            btnSend = new Button
            {
                TextColor = Color.White,
                HeightRequest = 50,
                WidthRequest = 90,
                BackgroundColor = Color.FromHex("#00aeef"),
                Text = "Share",
            };
            VirtualLabel = new Label { TextColor = Color.Black, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center };
            VirtualName = new Label { TextColor = Color.Black, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center };

            // Handlers are attached once here, so they stay attached no matter how many times the
            // buttons are added to the stack.
            btnSave.Clicked += BtnSave_Clicked;
            btnSend.Clicked += BtnSend_Clicked;

        }

        /// <summary>
        /// Nothing is awaited here despite the async signature, so the loading dialog is shown and
        /// hidden within the same synchronous pass.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            UserDialogs.Instance.ShowLoading("Loading data in progress...");

            ObservableCollection<string> payeraddrs = new ObservableCollection<string>(_bdModel._payerAddrsource);

            // Distinct keeps the first occurrence and its order, so [a, b, a] becomes [a, b]
            // before it reaches the picker.
            var payeraddrfinal2 = payeraddrs.Distinct();

            VPAlist.FinItemSource = new ObservableCollection<string>(payeraddrfinal2);

            UserDialogs.Instance.HideLoading();
        }


        public async void VirtualAddVal(object sender, EventArgs e)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Loading...");

                string vpadata = VPAlist.FinSelectedItem;

                // Takes the first bank entry whatever address is selected; an empty list throws
                // here, and the catch then clears the name.
                var bank = _bdModel.bddatamainsource[0];

                // Asks the service for the name registered to the selected address.
                UpiMainResponse res = await _valViewModel.reqValAdd(bank, vpadata);

                UserDialogs.Instance.HideLoading();

                // Only the code "000" keeps the returned text as the name. A null ResponseCode
                // throws here and is caught like any other failure.
                if (res.ResponseCode.Equals("000"))
                {
                    PayerVirtualIdname = res.Response;
                }
                else
                {
                    PayerVirtualIdname = "";
                }

            }
            catch (Exception e3)
            {
                // The loading dialog is hidden again here because an exception skips the
                // HideLoading call inside the try.
                UserDialogs.Instance.HideLoading();
                PayerVirtualIdname = "";
            }
        }



        /// <summary>
        /// Validates the selection, builds and signs the pay link, then swaps the input area for
        /// the QR view.
        /// </summary>
        private void generateQR(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(VPAlist.FinSelectedItem))
            {
                // Sets the picker's error state and message and returns before any link is built,
                // so url keeps its previous value.
                VPAlist.FinIsValid = true;
                VPAlist.FinErrorText = "Please select a virtual id";
                return;
            }

            // Runs outside the try block, so an exception from the account lookup leaves this
            // handler.
            string AccountHolder1 = _bdModel.getAccountdetails(VPAlist.FinSelectedItem).CustomerName;

            string refID = MainUtility.GenerateUUID();

            string vpa = VPAlist.FinSelectedItem;

            url = "upi://pay?pa=" + vpa + "&pn=" + AccountHolder1 + "&mc=0000&tn=&am=&cu=INR&refUrl=" + FinUPIData.BankBasicURL;

            // url is replaced by the platform service's signed form, and that signed string is
            // what the QR code and every save and share path use.
            url = DependencyService.Get<IFileUtility>().GetSignaturewithKey(url);

            try
            {
                UserDialogs.Instance.ShowLoading("Request in Progress....");

                // Hides the input section and the generate button and shows the result section, so
                // a second generation is not offered from this view.
                QrInputStack.IsVisible = false;

                QrViewStack.IsVisible = true;
                genQRbtn.IsVisible = false;

                barcode = new ZXingBarcodeImageView
                {

                    AutomationId = "zxingBarcodeImageView",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                barcode.BarcodeFormat = BarcodeFormat.QR_CODE;
                // Requests a 300 by 300 code with a margin of 5 through ZXing's encoding options.
                barcode.BarcodeOptions.Width = 300;
                barcode.BarcodeOptions.Height = 300;
                barcode.BarcodeOptions.Margin = 5;
                barcode.BarcodeValue = url;
                VirtualLabel.Text = VPAlist.FinSelectedItem;
                // Shows whatever PayerVirtualIdname holds at this moment, so it is empty or from
                // an earlier address if VirtualAddVal has not finished for the current one.
                VirtualName.Text = PayerVirtualIdname;
                // The order of these Add calls sets the vertical order: code, address, name,
                // Download, Share.
                QrViewStack.Children.Add(barcode);
                QrViewStack.Children.Add(VirtualLabel);
                QrViewStack.Children.Add(VirtualName);
                QrViewStack.Children.Add(btnSave);
                QrViewStack.Children.Add(btnSend);
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception er)
            {
                er.ToString();
            }

            // Runs after the try as well, so the dialog also closes when building the view throws.
            UserDialogs.Instance.HideLoading();
        }




        /// <summary>
        /// Shares the QR as a PDF or an image. On Android the file is passed to the share service;
        /// on other platforms it is saved through the PDF service.
        /// </summary>
        private async void BtnSend_Clicked(object sender, EventArgs e)
        {
            // DisplayActionSheet returns the text of the chosen button, so Cancel or a dismissal
            // matches neither branch and nothing happens.
            var action = await DisplayActionSheet("Share As", "Cancel", "", "Image", "PDF");

            if (action == "PDF")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading();

                        await Task.Delay(1000);

                        // Sets a global flag on FinUPIData before the file service is called; this
                        // class does not read it.
                        FinUPIData.isALBERIXLibOpened = true;

                        // Returns the path of the saved QR image; an empty path stops the flow
                        // with a toast.
                        string filenname = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        if (string.IsNullOrEmpty(filenname))
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }


                        UserDialogs.Instance.ShowLoading("Loading Please Wait...");

                        string orupi = "";

                        var orupiSB = new StringBuilder();
                        // Text placed under the code in the PDF: a heading, the address and the
                        // name, each tab-indented on its own line.
                        orupiSB.Append("\tOr Pay to VPA\n");
                        orupiSB.Append("\t" + VirtualLabel.Text + "\n");
                        orupiSB.Append("\t" + VirtualName.Text + "\n");

                        orupi = orupiSB.ToString();

                        // Resolved through the concrete PDFGeneration type rather than an
                        // interface, with the same text passed for both text parameters; the
                        // returned path is what gets shared.
                        string filepath = DependencyService.Get<PDFGeneration>().GeneratePDF(filenname, orupi, orupi);

                        UserDialogs.Instance.HideLoading();

                        // Shares the PDF with the bank name as the title.
                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, filepath);
                    }
                    catch (Exception err)
                    {
                      UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");

                        // Saves the image through IPDFGeneration; the returned name is only
                        // checked for emptiness and is not passed on.
                        string filenname = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(filenname))
                        {

                            var orupiSB = new StringBuilder();
                            orupiSB.Append("\t\t\t\n\n\n\n\n");
                            orupiSB.Append("\t\t\t" + VirtualLabel.Text + "\n");
                            orupiSB.Append("\t\t\t" + VirtualName.Text + "\n");
                            orupiSB.Append("\b\b\r\rPowered by Northfield Credit Union");

                            var orupi = orupiSB.ToString();

                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");

                            string one = "PrineRo.Assests.dns_pay.png";

                            const string two = "PrineRo.Assests.dns_pay.png";
                            // Loads resources from the assembly that contains App.
                            // GetManifestResourceStream returns null when no resource has the
                            // given name.
                            var assembly = typeof(App).GetTypeInfo().Assembly;
                            var stream1 = assembly.GetManifestResourceStream(two);
                            var two1 = assembly.GetManifestResourceStream(one);

                            // Opens two streams from the same resource name and passes both, with
                            // the label texts, to the PDF service; the toast above is shown before
                            // this call.
                            DependencyService.Get<IPDFGeneration>().GeneratePDF(two1,stream1, VirtualLabel.Text,VirtualName.Text);

                        }
                    }
                    catch (Exception er1)
                    {
                        er1.ToString();
                    }


                }
                // Ends the handler after the PDF branch so the Image branch is not evaluated.
                return;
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
                        // The saved image path goes directly to the share service with the bank
                        // name as the title.
                        string result = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);

                        UserDialogs.Instance.HideLoading();

                        await DependencyService.Get<IIShare>().Share("QR code", FinUPIData.BankName, result);



                    }
                    catch (Exception err)
                    {
                        err.ToString();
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

                        string result = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        // On other platforms the saved image is handed to ShareQRAsImageNew, and
                        // the toast reports a gallery save.
                        DependencyService.Get<IPDFGeneration>().ShareQRAsImageNew(result);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception er1)
                    {
                        er1.ToString();
                    }
                }

            }

        }


        /// <summary>
        /// Saves the QR as a PDF or an image on the device. It mirrors the Share flow, except that
        /// the Android PDF path offers to open the file.
        /// </summary>
        private async void BtnSave_Clicked(object sender, EventArgs e)
        {
            var action = await DisplayActionSheet("Save As", "Cancel", "", "Image", "PDF");

            if (action == "PDF")
            {
                if (Device.RuntimePlatform == "Android")
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading();

                        // The global flag is set before the url check, so it is set even when
                        // nothing is written.
                        FinUPIData.isALBERIXLibOpened = true;

                        if (string.IsNullOrEmpty(url))
                        {
                            UserDialogs.Instance.Toast("Your QR Code Data is Empty.");
                            return;
                        }

                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");
                        string filenname = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(filenname))
                        {
                            string orupi = "";
                            var orupiSB = new StringBuilder();
                            orupiSB.Append("\tOr Pay to VPA\n");
                            orupiSB.Append("\t"+VirtualLabel.Text+"\n");
                            orupiSB.Append("\t"+VirtualName.Text + "\n");

                            orupi = orupiSB.ToString();



                            // Uses the two-argument GeneratePDF overload and keeps the returned
                            // local path so it can be opened.
                            string localpath = DependencyService.Get<PDFGeneration>().GeneratePDF(filenname,orupi);
                            // DisplayAlert returns true for the Open button, and only then is the
                            // PDF opened.
                            if (await DisplayAlert(FinUPIData.BankName, "Please open the PDF and save or share it manually. ", "Open", "No"))
                            {
                                DependencyService.Get<PDFGeneration>().OpenPdf(localpath);
                            }
                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");
                        }
                    }
                    catch (Exception e2)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Downloading in Progress...");

                        // Same path as the non-Android share PDF branch: an image is saved first,
                        // and the PDF is built from the embedded resource streams and the label
                        // texts.
                        string filenname = await DependencyService.Get<IPDFGeneration>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();

                        if (!string.IsNullOrEmpty(filenname))
                        {
                            var orupiSB = new StringBuilder();
                            orupiSB.Append("\t\t\t\n\n\n\n\n");
                            orupiSB.Append("\t\t\t" + VirtualLabel.Text + "\n");
                            orupiSB.Append("\t\t\t" + VirtualName.Text + "\n");
                            orupiSB.Append("\b\b\r\rPowered by Northfield Credit Union");

                            var orupi = orupiSB.ToString();

                            UserDialogs.Instance.Toast("PDF downloaded in internal storage");

                            string one = "PrineRo.Assests.dns_pay.png";

                            const string two = "PrineRo.Assests.dns_pay.png";
                            var assembly = typeof(App).GetTypeInfo().Assembly;
                            var stream1 = assembly.GetManifestResourceStream(two);
                            var two1 = assembly.GetManifestResourceStream(one);

                            DependencyService.Get<IPDFGeneration>().GeneratePDF(two1, stream1, VirtualLabel.Text, VirtualName.Text);

                        }
                    }
                    catch (Exception er1)
                    {
                        er1.ToString();
                    }
                }

                return;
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
                        // The file service writes the image; its returned path is not used further
                        // here.
                        var result = await DependencyService.Get<IFileUtility>().SaveQRAsImage(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception err)
                    {
                        err.ToString();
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
                        // Awaits SaveQRAsImageNew directly instead of saving and then sharing a
                        // path.
                        await DependencyService.Get<IPDFGeneration>().SaveQRAsImageNew(url);
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("Image saved in the gallery");
                    }
                    catch (Exception er1)
                    {
                        er1.ToString();
                        UserDialogs.Instance.HideLoading();
                    }
                }

            }

        }



        /// <summary>
        /// Handles the hardware back button by replacing the whole main page instead of popping
        /// this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // The base result is discarded; returning true below tells Xamarin.Forms the press was
            // handled, so the default back navigation does not run.
            base.OnBackButtonPressed();

            try
            {
                // A new NavigationPage around MasterMainPage resets the navigation stack. Any
                // exception is ignored and the press still counts as handled.
                App.current.MainPage = new NavigationPage(new MasterMainPage());
            }
            catch (Exception e) { }
            return true;
        }
    }


}
