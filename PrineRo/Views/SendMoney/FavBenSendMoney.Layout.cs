/*
 * Builds a send-money page entirely in code. The form has an account-to-debit picker and five
 * beneficiary panels: virtual address, account number with IFSC, mobile with MMID, Aadhaar with
 * IIN, and Aadhaar alone. Only the virtual-address panel starts visible, and the beneficiary
 * identifier entries are created with FinIsEnabled false. Two hidden confirmation panels sit below
 * the form in one scrolling stack. The constructor runs InitializeComponent, which fills every
 * field from small static factories so the rest of the partial class can toggle panels and read or
 * set values.
 */
using PrineRo.Components;
using Newtonsoft.Json;
using Plugin.Iconize;
using Plugin.Settings;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    public partial class FavBenSendMoney : ContentPage
    {
        /// <summary>
        /// Holds the title, form, logo and Next button; it shares the page stack with both
        /// confirmation panels, so switching views means changing IsVisible on these siblings.
        /// </summary>
        private StackLayout normalstack;
        private Label upiidtext;
        private FinPickerNew AccDebitlist;
        private StackLayout VirtualID;
        private FinTextEntry virtualidEntry;
        private FinTextEntry nameEntry;
        private AmountEntry amountEntry;
        private NewFinTextEntry noteEntry;
        /// <summary>
        /// AccIFSC, ByMobile, ByAdharIIN and ByAdhar start hidden; each panel owns its own amount
        /// and remarks entries, so text typed in one panel is not seen in another.
        /// </summary>
        private StackLayout AccIFSC;
        private FinAccountEntry benAccountEntry;
        private FinIFSCEntry benIFSCEntry;
        private AmountEntry accIfscamountEntry;
        private NewFinTextEntry accIfscNoteEntry;
        private StackLayout ByMobile;
        private FinPhoneEntry benMobileNoEntry;
        private FinMmidEntry benMMIDEntry;
        private AmountEntry bymobileamountEntry;
        private NewFinTextEntry bymobileNoteEntry;
        private StackLayout ByAdharIIN;
        private FinTextEntry benIINAdharNoEntry;
        private FinIINEntry IINEntery;
        private AmountEntry byAdharIINAmountEntry;
        private NewFinTextEntry byAdharIINNoteEntry;
        private StackLayout ByAdhar;
        private FinAadharEntry benAdharNoEntry;
        private AmountEntry byAdharAmountEntry;
        private NewFinTextEntry byAdharNoteWordEntry;
        private Button sendBtn;
        /// <summary>
        /// Both confirmation panels are built with IsVisible false; the value labels and back
        /// buttons are kept as fields so they can be filled and wired after construction.
        /// </summary>
        private StackLayout benificiaryvirtualID;
        private Label benevirtualID;
        private Label benename;
        private Label beneamount;
        private Button backbtn;
        private StackLayout benificiaryAccno;
        private Label beneAccNo;
        private Label beneifsccode;
        private Label beneifscamount;
        private Button backbtnAcc;

        public FavBenSendMoney()
        {
            // Every field is assigned inside this call, so no field can be used before
            // construction finishes.
            InitializeComponent();
        }

        /// <summary>
        /// Looks up "PrimaryColor" and "ButtonStyle" in Application.Current.Resources, so both keys
        /// must exist before the page is created.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundImage = "backgroundImg.png";

            var primaryColor = (Color)Application.Current.Resources["PrimaryColor"];

            normalstack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var titleStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal
            };
            titleStack.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = primaryColor,
                HeightRequest = 5,
                WidthRequest = 15
            });
            titleStack.Children.Add(new Label
            {
                Text = "Send Money",
                FontSize = 15
            });
            titleStack.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = primaryColor,
                HeightRequest = 5,
                WidthRequest = 15
            });
            normalstack.Children.Add(titleStack);

            upiidtext = new Label
            {
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            normalstack.Children.Add(new Frame
            {
                BackgroundColor = Color.Green,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CornerRadius = 10,
                Margin = new Thickness(0, 20, 0, 0),
                Content = upiidtext
            });

            var formStack = new StackLayout { Orientation = StackOrientation.Vertical };

            AccDebitlist = new FinPickerNew
            {
                FinLabelText = "Account To Debit",
                LabelText2 = "Account to Debit"
            };
            formStack.Children.Add(AccDebitlist);

            // Virtual address
            VirtualID = new StackLayout { Orientation = StackOrientation.Vertical };
            virtualidEntry = new FinTextEntry();
            virtualidEntry.SetValue(FinTextEntry.FinPlaceholderProperty, "Beneficiary Virtual Address");
            virtualidEntry.IsMandatory = true;
            virtualidEntry.FinErrorText = "Enter valid Virtual Address";
            virtualidEntry.FinIsEnabled = false;
            VirtualID.Children.Add(virtualidEntry);
            nameEntry = new FinTextEntry();
            nameEntry.FinLabelText = "Name";
            nameEntry.SetValue(FinTextEntry.FinPlaceholderProperty, "Name");
            nameEntry.FinIsEnabled = false;
            VirtualID.Children.Add(nameEntry);
            amountEntry = CreateAmountEntry();
            VirtualID.Children.Add(amountEntry);
            noteEntry = CreateNoteEntry();
            VirtualID.Children.Add(noteEntry);
            formStack.Children.Add(VirtualID);

            // Account number and IFSC
            AccIFSC = new StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };
            benAccountEntry = new FinAccountEntry();
            benAccountEntry.FinLabelText = "Beneficiary Account Number";
            benAccountEntry.IsMandatory = true;
            benAccountEntry.SetValue(FinAccountEntry.FinPlaceholderProperty, "Account Number");
            benAccountEntry.FinIsEnabled = false;
            AccIFSC.Children.Add(benAccountEntry);
            benIFSCEntry = new FinIFSCEntry();
            benIFSCEntry.FinPlaceholder = "Beneficiary IFSC Code";
            benIFSCEntry.IsMandatory = true;
            benIFSCEntry.FinIsEnabled = false;
            AccIFSC.Children.Add(benIFSCEntry);
            accIfscamountEntry = CreateAmountEntry();
            AccIFSC.Children.Add(accIfscamountEntry);
            accIfscNoteEntry = CreateNoteEntry();
            AccIFSC.Children.Add(accIfscNoteEntry);
            formStack.Children.Add(AccIFSC);

            // Mobile number and MMID
            ByMobile = new StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };
            benMobileNoEntry = new FinPhoneEntry();
            benMobileNoEntry.FinLabelText = "Mobile Number";
            benMobileNoEntry.IsMandatory = true;
            benMobileNoEntry.SetValue(FinPhoneEntry.FinPlaceholderProperty, "Mobile Number");
            benMobileNoEntry.FinIsEnabled = false;
            ByMobile.Children.Add(benMobileNoEntry);
            benMMIDEntry = new FinMmidEntry();
            benMMIDEntry.FinLabelText = "MMID";
            benMMIDEntry.IsMandatory = true;
            benMMIDEntry.FinPlaceholder = "MMID";
            benMMIDEntry.FinIsEnabled = false;
            ByMobile.Children.Add(benMMIDEntry);
            bymobileamountEntry = CreateAmountEntry();
            ByMobile.Children.Add(bymobileamountEntry);
            bymobileNoteEntry = CreateNoteEntry();
            ByMobile.Children.Add(bymobileNoteEntry);
            formStack.Children.Add(ByMobile);

            // Aadhaar number and IIN
            ByAdharIIN = new StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };
            benIINAdharNoEntry = new FinTextEntry();
            benIINAdharNoEntry.FinLabelText = "Aadhaar Number";
            benIINAdharNoEntry.IsMandatory = true;
            benIINAdharNoEntry.SetValue(FinTextEntry.FinPlaceholderProperty, "Aadhaar Number");
            benIINAdharNoEntry.FinIsEnabled = false;
            ByAdharIIN.Children.Add(benIINAdharNoEntry);
            IINEntery = new FinIINEntry();
            IINEntery.FinLabelText = "IIN";
            IINEntery.IsMandatory = true;
            IINEntery.FinPlaceholder = "IIN";
            IINEntery.FinIsEnabled = false;
            ByAdharIIN.Children.Add(IINEntery);
            byAdharIINAmountEntry = CreateAmountEntry();
            ByAdharIIN.Children.Add(byAdharIINAmountEntry);
            byAdharIINNoteEntry = CreateNoteEntry();
            ByAdharIIN.Children.Add(byAdharIINNoteEntry);
            formStack.Children.Add(ByAdharIIN);

            // Aadhaar number
            ByAdhar = new StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };
            benAdharNoEntry = new FinAadharEntry();
            benAdharNoEntry.FinLabelText = "Aadhaar Number";
            benAdharNoEntry.IsMandatory = true;
            benAdharNoEntry.SetValue(FinAadharEntry.FinPlaceholderProperty, "Aadhaar Number");
            benAdharNoEntry.FinIsEnabled = false;
            ByAdhar.Children.Add(benAdharNoEntry);
            byAdharAmountEntry = CreateAmountEntry();
            ByAdhar.Children.Add(byAdharAmountEntry);
            byAdharNoteWordEntry = CreateNoteEntry();
            ByAdhar.Children.Add(byAdharNoteWordEntry);
            formStack.Children.Add(ByAdhar);

            normalstack.Children.Add(new Frame
            {
                HasShadow = true,
                Margin = new Thickness(5),
                Content = formStack
            });

            normalstack.Children.Add(CreateUpiLogo());

            sendBtn = new Button
            {
                Text = "Next",
                Style = (Style)Application.Current.Resources["ButtonStyle"]
            };
            normalstack.Children.Add(sendBtn);

            // Confirmation for virtual address payments
            benevirtualID = CreateValueLabel(LayoutOptions.Start, false);
            benename = CreateValueLabel(null, true);
            beneamount = CreateValueLabel(null, true);
            backbtn = CreateBackButton();
            benificiaryvirtualID = CreateConfirmation(
                "Benificiary Virtual ID", benevirtualID,
                "Benificiary Name", benename,
                beneamount, backbtn);

            // Confirmation for account number payments
            beneAccNo = CreateValueLabel(LayoutOptions.Start, false);
            beneAccNo.Text = "";
            beneifsccode = CreateValueLabel(null, true);
            beneifsccode.Text = "";
            beneifscamount = CreateValueLabel(null, true);
            backbtnAcc = CreateBackButton();
            benificiaryAccno = CreateConfirmation(
                "Benificiary Account Number", beneAccNo,
                "Benificiary IFSC", beneifsccode,
                beneifscamount, backbtnAcc);

            var pageStack = new StackLayout();
            pageStack.Children.Add(normalstack);
            pageStack.Children.Add(benificiaryvirtualID);
            pageStack.Children.Add(benificiaryAccno);

            Content = new ScrollView { Content = pageStack };
        }

        /// <summary>
        /// A new mandatory entry is made on each call, giving the five panels separate amount
        /// instances; the placeholder carries a rupee sign.
        /// </summary>
        private static AmountEntry CreateAmountEntry()
        {
            var entry = new AmountEntry();
            entry.IsMandatory = true;
            entry.FinLabelText = "Amount";
            entry.SetValue(AmountEntry.FinPlaceholderProperty, "₹ Amount");
            return entry;
        }

        /// <summary>
        /// Pre-fills the remarks text with "UPI" through FinEntryTextProperty, so the note is not
        /// empty unless the user clears it.
        /// </summary>
        private static NewFinTextEntry CreateNoteEntry()
        {
            var entry = new NewFinTextEntry();
            entry.SetValue(NewFinTextEntry.FinEntryTextProperty, "UPI");
            entry.FinLabelText = "Remarks";
            entry.SetValue(NewFinTextEntry.FinPlaceholderProperty, "Remarks");
            return entry;
        }

        /// <summary>
        /// Returns a new Image each time because a view can have only one parent, and the logo
        /// appears under the form and in each confirmation.
        /// </summary>
        private static Image CreateUpiLogo()
        {
            return new Image
            {
                Source = "PoweredbyUPILogo.png",
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 100,
                WidthRequest = 100
            };
        }

        /// <summary>
        /// No Clicked handler is attached here; the returned button does nothing until one is added
        /// elsewhere.
        /// </summary>
        private static Button CreateBackButton()
        {
            return new Button
            {
                Text = "Back to Home",
                Margin = new Thickness(20, 10, 20, 10),
                BorderColor = Color.Black,
                CornerRadius = 10,
                BackgroundColor = Color.Green,
                TextColor = Color.White
            };
        }

        private static Label CreateCaptionLabel(string text)
        {
            return new Label
            {
                Text = text,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start
            };
        }

        /// <summary>
        /// Produces the colon shown in the narrow middle grid column between a caption and its
        /// value.
        /// </summary>
        private static Label CreateSeparatorLabel()
        {
            return new Label
            {
                Text = ":",
                MinimumWidthRequest = 50,
                TextColor = Color.Gray,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14
            };
        }

        /// <summary>
        /// A null horizontalOptions keeps the Label default, and isEnabled true leaves IsEnabled
        /// untouched; for example, benevirtualID passes (Start, false), while the name and amount
        /// labels pass (null, true).
        /// </summary>
        private static Label CreateValueLabel(LayoutOptions? horizontalOptions, bool isEnabled)
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                TextColor = Color.Gray
            };
            if (horizontalOptions.HasValue)
                label.HorizontalOptions = horizontalOptions.Value;
            if (!isEnabled)
                label.IsEnabled = false;
            return label;
        }

        /// <summary>
        /// The caller passes in the value labels and button, so it keeps references to them and can
        /// update the finished panel without searching the tree.
        /// </summary>
        private static StackLayout CreateConfirmation(string firstCaption, Label firstValue,
            string secondCaption, Label secondValue, Label amountValue, Button backButton)
        {
            var confirmation = new StackLayout { IsVisible = false };

            var imageStack = new StackLayout { Margin = new Thickness(50) };
            imageStack.Children.Add(new Image
            {
                Source = "paymentdone.png",
                Aspect = Aspect.AspectFit
            });
            confirmation.Children.Add(imageStack);

            var bodyStack = new StackLayout();

            var detailsStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            detailsStack.Children.Add(new Label
            {
                Text = "Payment Details :",
                TextDecorations = TextDecorations.Underline,
                FontFamily = "Arial",
                FontAttributes = FontAttributes.Bold,
                FontSize = 19,
                TextColor = Color.Purple,
                Margin = new Thickness(10, 10, 0, 0)
            });

            // HeightRequest 200 is split across three equal star rows of about 66.7 each, one row
            // per caption-value pair.
            var grid = new Grid
            {
                Margin = new Thickness(15),
                RowSpacing = 0,
                HeightRequest = 200
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Columns are 1 : 0.1 : 1 stars out of 2.1, so the caption and value columns each get
            // about 47.6% of the width and the separator about 4.8%.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Grid.Children.Add takes the column first, then the row, so each row places caption,
            // colon and value at columns 0, 1 and 2.
            grid.Children.Add(CreateCaptionLabel(firstCaption), 0, 0);
            grid.Children.Add(CreateSeparatorLabel(), 1, 0);
            grid.Children.Add(firstValue, 2, 0);
            grid.Children.Add(CreateCaptionLabel(secondCaption), 0, 1);
            grid.Children.Add(CreateSeparatorLabel(), 1, 1);
            grid.Children.Add(secondValue, 2, 1);
            grid.Children.Add(CreateCaptionLabel("Amount"), 0, 2);
            grid.Children.Add(CreateSeparatorLabel(), 1, 2);
            grid.Children.Add(amountValue, 2, 2);

            detailsStack.Children.Add(new Frame
            {
                CornerRadius = 25,
                Margin = new Thickness(10),
                Padding = new Thickness(-5),
                Content = grid
            });
            bodyStack.Children.Add(detailsStack);

            bodyStack.Children.Add(CreateUpiLogo());
            bodyStack.Children.Add(backButton);

            confirmation.Children.Add(bodyStack);
            return confirmation;
        }
    }
}
