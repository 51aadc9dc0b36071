/*
 * Builds the home page in code, and every menu tile's tap goes to onMenuTap.
 */
namespace PrineRo.Views {
    using PrineRo.Components;
    using ImageCircle.Forms.Plugin.Abstractions;
    using Xamarin.Forms;


    public partial class SYRIVIK_HomeMenu : ContentPage {

        private void InitializeComponent() {
            this.mainMenuStack = new StackLayout {
                BackgroundColor = Color.White,
                Spacing = 0
            };

            // Header with profile picture and customer details
            var headerStack = new StackLayout {
                Padding = new Thickness(10),
                BackgroundColor = new Color(0.7019608, 0.9098039, 1, 1),
                Orientation = StackOrientation.Horizontal
            };

            this.img = new CircleImage {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = "Profilepic.png",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var imgTap = new TapGestureRecognizer();
            imgTap.Tapped += this.TapGestureRecognizer_Tapped;
            this.img.GestureRecognizers.Add(imgTap);
            this.img.WidthRequest = new OnPlatform<double> { Android = 70d, WinPhone = 100d, iOS = 100d };
            this.img.HeightRequest = new OnPlatform<double> { Android = 70d, WinPhone = 100d, iOS = 100d };
            headerStack.Children.Add(this.img);

            var detailsStack = new StackLayout {
                Margin = new Thickness(10),
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            this.FirstNameLabel = new Label {
                FontSize = 18,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            detailsStack.Children.Add(this.FirstNameLabel);

            this.virtualIDlabel = new Label {
                FontSize = 18,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            detailsStack.Children.Add(this.virtualIDlabel);

            this.lbl_date = new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black
            };
            detailsStack.Children.Add(this.lbl_date);

            headerStack.Children.Add(detailsStack);
            this.mainMenuStack.Children.Add(headerStack);

            // Top bar: accounts, balance enquiry, transactions
            var topGrid = new Grid {
                Margin = new Thickness(0, 0, 0, 0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            topGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            this.Manageaconut = new StackLayout {
                BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"],
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(this.Manageaconut, 0);
            Grid.SetColumn(this.Manageaconut, 0);
            var manageaconutTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            manageaconutTap.Tapped += this.onMenuTap;
            this.Manageaconut.GestureRecognizers.Add(manageaconutTap);
            this.Manageaconut.Children.Add(new Label {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "My Accounts",
                TextColor = (Color)Application.Current.Resources["White"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            });
            topGrid.Children.Add(this.Manageaconut);

            this.BalEnq = new StackLayout {
                BackgroundColor = (Color)Application.Current.Resources["SecondaryColor"],
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(this.BalEnq, 0);
            Grid.SetColumn(this.BalEnq, 1);
            var balEnqTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            balEnqTap.Tapped += this.onMenuTap;
            this.BalEnq.GestureRecognizers.Add(balEnqTap);
            this.BalEnq.Children.Add(new Label {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Balance Enquiry",
                TextColor = (Color)Application.Current.Resources["White"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            });
            topGrid.Children.Add(this.BalEnq);

            this.tranHistory = new StackLayout {
                BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"],
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(this.tranHistory, 0);
            Grid.SetColumn(this.tranHistory, 2);
            var tranHistoryTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tranHistoryTap.Tapped += this.onMenuTap;
            this.tranHistory.GestureRecognizers.Add(tranHistoryTap);
            this.tranHistory.Children.Add(new Label {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "My Transaction",
                TextColor = (Color)Application.Current.Resources["White"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            });
            topGrid.Children.Add(this.tranHistory);

            this.mainMenuStack.Children.Add(topGrid);

            // Main menu grid
            var menuGrid = new Grid {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            menuGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            menuGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            menuGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Send money
            this.sendMoney = new StackLayout();
            Grid.SetRow(this.sendMoney, 0);
            Grid.SetColumn(this.sendMoney, 0);
            var sendMoneyTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            sendMoneyTap.Tapped += this.onMenuTap;
            this.sendMoney.GestureRecognizers.Add(sendMoneyTap);
            this.sendMoney.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Send_Money_New.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.sendMoney.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Send Money",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.sendMoney);

            // Collect money
            this.colMoney = new StackLayout();
            Grid.SetRow(this.colMoney, 0);
            Grid.SetColumn(this.colMoney, 1);
            var colMoneyTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            colMoneyTap.Tapped += this.onMenuTap;
            this.colMoney.GestureRecognizers.Add(colMoneyTap);
            this.colMoney.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Collect_Money_New.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.colMoney.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Collect Money",
                TextColor = (Color)Application.Current.Resources["HomeMenuTextColor"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.colMoney);

            // Approve pay with pending count badge
            this.payApprov = new StackLayout {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(this.payApprov, 0);
            Grid.SetColumn(this.payApprov, 2);
            var payApprovTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            payApprovTap.Tapped += this.onMenuTap;
            this.payApprov.GestureRecognizers.Add(payApprovTap);

            var payApp = new StackLayout { Orientation = StackOrientation.Vertical };
            payApp.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Approve_Pay.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            payApp.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Approve Pay",
                TextColor = (Color)Application.Current.Resources["HomeMenuTextColor"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            this.payApprov.Children.Add(payApp);

            this.aprovecount = new BadgeView { IsVisible = false };
            AbsoluteLayout.SetLayoutFlags(this.aprovecount, AbsoluteLayoutFlags.All);
            this.aprovecount.SetValue(BadgeView.BadgeColorProperty, new Color(0.9529412, 0.4352941, 0.1294118, 1));
            this.aprovecount.SetValue(BadgeView.TextProperty, "0");
            this.payApprov.Children.Add(this.aprovecount);
            menuGrid.Children.Add(this.payApprov);

            // Scan & pay
            this.scnNpay = new StackLayout();
            Grid.SetRow(this.scnNpay, 1);
            Grid.SetColumn(this.scnNpay, 0);
            var scnNpayTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            scnNpayTap.Tapped += this.onMenuTap;
            this.scnNpay.GestureRecognizers.Add(scnNpayTap);
            this.scnNpay.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Send_QR_Code.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.scnNpay.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Scan & Pay",
                TextColor = (Color)Application.Current.Resources["HomeMenuTextColor"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.scnNpay);

            // QR code generation
            this.Qrgenration = new StackLayout();
            Grid.SetRow(this.Qrgenration, 1);
            Grid.SetColumn(this.Qrgenration, 1);
            var qrgenrationTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            qrgenrationTap.Tapped += this.onMenuTap;
            this.Qrgenration.GestureRecognizers.Add(qrgenrationTap);
            this.Qrgenration.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Generate_QRCode.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.Qrgenration.Children.Add(new Label {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "QR Code Generation",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.Qrgenration);

            // My QR code
            this.myQR = new StackLayout();
            Grid.SetRow(this.myQR, 1);
            Grid.SetColumn(this.myQR, 2);
            var myQRTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            myQRTap.Tapped += this.onMenuTap;
            this.myQR.GestureRecognizers.Add(myQRTap);
            this.myQR.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "MY_QRCode.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.myQR.Children.Add(new Label {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "My QR Code",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.myQR);

            // Add banks
            this.addAcc = new StackLayout();
            Grid.SetRow(this.addAcc, 2);
            Grid.SetColumn(this.addAcc, 0);
            var addAccTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            addAccTap.Tapped += this.onMenuTap;
            this.addAcc.GestureRecognizers.Add(addAccTap);
            this.addAcc.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Add_Banks.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.addAcc.Children.Add(new Label {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Add Banks",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.addAcc);

            // Manage beneficiary
            this.mangBeni = new StackLayout();
            Grid.SetRow(this.mangBeni, 2);
            Grid.SetColumn(this.mangBeni, 1);
            var mangBeniTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            mangBeniTap.Tapped += this.onMenuTap;
            this.mangBeni.GestureRecognizers.Add(mangBeniTap);
            this.mangBeni.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Manage_Beneficiary.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.mangBeni.Children.Add(new Label {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Manage Beneficiary",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.mangBeni);

            // Mandate
            this.mandate = new StackLayout();
            Grid.SetRow(this.mandate, 2);
            Grid.SetColumn(this.mandate, 2);
            var mandateTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            mandateTap.Tapped += this.onMenuTap;
            this.mandate.GestureRecognizers.Add(mandateTap);
            this.mandate.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "mandate.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 50
            });
            this.mandate.Children.Add(new Label {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Mandate",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            menuGrid.Children.Add(this.mandate);

            this.mainMenuStack.Children.Add(menuGrid);

            // Separator
            this.mainMenuStack.Children.Add(new BoxView {
                Margin = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.Black,
                HeightRequest = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand
            });

            // Bottom bar: complaint, UPI PIN
            var bottomGrid = new Grid {
                Margin = new Thickness(0, 0, 0, 5),
                VerticalOptions = LayoutOptions.End
            };
            bottomGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            this.mycomplaint = new StackLayout();
            Grid.SetRow(this.mycomplaint, 0);
            Grid.SetColumn(this.mycomplaint, 0);
            var mycomplaintTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            mycomplaintTap.Tapped += this.onMenuTap;
            this.mycomplaint.GestureRecognizers.Add(mycomplaintTap);
            this.mycomplaint.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Complaints.png",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50
            });
            this.mycomplaint.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Complaint",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.Start
            });
            bottomGrid.Children.Add(this.mycomplaint);

            this.security = new StackLayout();
            Grid.SetRow(this.security, 0);
            Grid.SetColumn(this.security, 1);
            var securityTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            securityTap.Tapped += this.onMenuTap;
            this.security.GestureRecognizers.Add(securityTap);
            this.security.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Generate_UPI_Pin.png",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50
            });
            this.security.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Generate UPI PIN",
                TextColor = (Color)Application.Current.Resources["Black"],
                VerticalOptions = LayoutOptions.Start
            });
            bottomGrid.Children.Add(this.security);

            this.ChngUPIPIN = new StackLayout();
            Grid.SetRow(this.ChngUPIPIN, 0);
            Grid.SetColumn(this.ChngUPIPIN, 2);
            var chngUPIPINTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            chngUPIPINTap.Tapped += this.onMenuTap;
            this.ChngUPIPIN.GestureRecognizers.Add(chngUPIPINTap);
            this.ChngUPIPIN.Children.Add(new Image {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                Source = "Change_UPI_Pin.png",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50
            });
            this.ChngUPIPIN.Children.Add(new Label {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Change UPI PIN",
                TextColor = (Color)Application.Current.Resources["HomeMenuTextColor"],
                VerticalOptions = LayoutOptions.Start
            });
            bottomGrid.Children.Add(this.ChngUPIPIN);

            this.mainMenuStack.Children.Add(bottomGrid);

            this.Content = this.mainMenuStack;
        }
    }
}
