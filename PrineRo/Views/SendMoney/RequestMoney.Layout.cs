using PrineRo.Components;
using PrineRo.Helpers;
using PrineRo.Services;
using Newtonsoft.Json;
using Plugin.Iconize;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using iOS = Xamarin.Forms.PlatformConfiguration.iOS;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace PrineRo.Views.SendMoney
{
    public partial class RequestMoney : ContentPage
    {
#if false // same members, fuller, in RequestMoney.xaml.cs
        public RequestMoney()
        {
            InitializeComponent();
            OtherACCheckBox.IsChecked = false;
        }


        async void creditAcc_Tabbed(object sender, ItemTappedEventArgs e)
        {
            Account selectedAccount = e?.Item as Account;

            if (selectedAccount == null)
                return;

            if ((selectedAccount.AccountType == "Savings Bank" || selectedAccount.AccountType == "savings bank") && selectedAccount.IsAccountFrozen == true)
            {
                ((ListView)sender).SelectedItem = null;
                creditAcc.Text = "";
                //INC0315285-ACC Freeze in send money and request money

                ErrorMessg.Text = "Unable to process your request as your account is frozen. Please contact your bank branch.";
                ErrorLine.IsVisible = true;
                return;

            }


            if (selectedAccount.AccountType == Constants.AccountTypeCredit || selectedAccount.AccountType == Constants.AccountTypeCredit.ToLower())
            {
                ((ListView)sender).SelectedItem = null;

                if (UserSession.Instance.IsAccountCreditLinked())
                {
                    creditAcc.Text = "";

                    ErrorMessg.Text = "Credit Card payment is not allowed from PrineRo. Please use BHIM to make Credit Card payment.";
                    ErrorLine.IsVisible = true;
                    await Task.Delay(7000);
                    ErrorLine.IsVisible = false;
                    return;
                }
                else
                {
                    creditAcc.Text = "";

                    ErrorMessg.Text = Constants.CREDIT_CARD_MESSG;
                    ErrorLine.IsVisible = true;
                    await Task.Delay(7000);
                    ErrorLine.IsVisible = false;
                    return;
                }
            }
            else
            {
                creditAcc.Text = selectedAccount.AccountName;
                ErrorLine.IsVisible = false;
                ((ListView)sender).SelectedItem = null;
                creditAccList.IsVisible = false;
                if (selectedAccount.BankNameLabel != null && selectedAccount.BankNameLabel.Length > 0)
                    creditAcc.Placeholder = selectedAccount.BankNameLabel;
                else
                    creditAcc.Placeholder = "Bank";
                return;
            }
        }
#endif

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            Page page = this as Page;
            if (page != null)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    Thickness thickness = new Thickness()
                    {
                        Left = page.On<iOS>().SafeAreaInsets().Left,
                        Bottom = 20,
                        Right = page.On<iOS>().SafeAreaInsets().Right,
                        Top = 0
                    };
                    page.Padding = thickness;
                }
            }
        }


#if false // same members, fuller, in RequestMoney.xaml.cs
        void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (OtherACCheckBox.IsChecked == true)
            {
                lebeltext.Text = "Use Other Account";
                virtualAdd.IsEditable = true;
                payerNameEntry.IsEditable = true;
                vpaPayeeList_ItemTapped(sender, null);
            }

            else
            {
                lebeltext.Text = "Use Registered Beneficiary";
                virtualAdd.IsEditable = false;
                payerNameEntry.IsEditable = false;
                creditAcc_Tabbed(sender, null);
            }
        }

        void vpaPayeeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            VpaPayee vpaPayee = e?.Item as VpaPayee;

            if (vpaPayee == null)
                return;

            vpaPayeeEntry.Text = vpaPayee.Name;

            vpaPayees_.IsVisible = false;

            ErrorLinep.IsVisible = false;

            ((ListView)sender).SelectedItem = null;


        }
#endif

        private Entry creditAcc;
        private AbsoluteLayout ErrorLine;
        private Label ErrorMessg;
        private ListView creditAccList;
        private CheckBox OtherACCheckBox;
        private Label lebeltext;
        private Entry vpaPayeeEntry;
        private AbsoluteLayout ErrorLinep;
        private Label ErrorMessgp;
        private ListView vpaPayees_;
        private FinEmailEntry virtualAdd;
        private FinTextEntry payerNameEntry;
        private AmountEntry reqAmnt;
        private NewFinTextEntry reqNote;
        private FinPickerNew accReq;
        private Button requestButton;

        private void InitializeComponent()
        {
            SetValue(Page.BackgroundImageProperty, "backgroundImg.png");

            var rootLayout = new StackLayout();

            var titleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15, 0, 0),
                Orientation = StackOrientation.Horizontal
            };
            titleLayout.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Resource<Color>("PrimaryColor"),
                HeightRequest = 5,
                WidthRequest = 15
            });
            titleLayout.Children.Add(new Label
            {
                Text = "Collect Money",
                FontSize = 15
            });
            titleLayout.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Resource<Color>("PrimaryColor"),
                HeightRequest = 5,
                WidthRequest = 15
            });
            rootLayout.Children.Add(titleLayout);

            var contentLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 10)
            };

            // Credit account
            var accountFrame = CreateCardFrame();
            var accountLayout = new StackLayout();

            var accountEntryLayout = new AbsoluteLayout();
            creditAcc = new Entry
            {
                Placeholder = "Select Account Number",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(creditAcc, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(creditAcc, new Rectangle(0, 0, 1, 1));
            accountEntryLayout.Children.Add(creditAcc);
            accountEntryLayout.Children.Add(CreateDropDownIcon());
            accountLayout.Children.Add(accountEntryLayout);

            ErrorLine = new AbsoluteLayout
            {
                IsVisible = false
            };
            ErrorMessg = CreateErrorLabel("Please Select Account Number");
            ErrorLine.Children.Add(ErrorMessg);
            ErrorLine.Children.Add(CreateWarningIcon());
            accountLayout.Children.Add(ErrorLine);

            creditAccList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                IsVisible = false
            };
            creditAccList.ItemTapped += creditAcc_Tabbed;
            creditAccList.ItemTemplate = new DataTemplate(CreateCreditAccountCell);
            accountLayout.Children.Add(creditAccList);

            accountFrame.Content = accountLayout;
            contentLayout.Children.Add(accountFrame);

            // Beneficiary choice
            var checkBoxLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(20, 10, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            OtherACCheckBox = new CheckBox
            {
                Color = Resource<Color>("PrimaryColor")
            };
            OtherACCheckBox.CheckedChanged += OnCheckBoxCheckedChanged;
            checkBoxLayout.Children.Add(OtherACCheckBox);
            lebeltext = new Label
            {
                Text = "Use Registered Beneficiary",
                Margin = new Thickness(0, 12, 0, 0),
                TextColor = Color.Black
            };
            checkBoxLayout.Children.Add(lebeltext);
            contentLayout.Children.Add(checkBoxLayout);

            // Payer
            var payeeFrame = CreateCardFrame();
            var payeeLayout = new StackLayout();

            var payeeEntryLayout = new AbsoluteLayout();
            vpaPayeeEntry = new Entry
            {
                Placeholder = "Payees",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(vpaPayeeEntry, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(vpaPayeeEntry, new Rectangle(0, 0, 1, 1));
            payeeEntryLayout.Children.Add(vpaPayeeEntry);
            payeeEntryLayout.Children.Add(CreateDropDownIcon());
            payeeLayout.Children.Add(payeeEntryLayout);

            ErrorLinep = new AbsoluteLayout
            {
                IsVisible = false
            };
            ErrorMessgp = CreateErrorLabel("Please Select Payee");
            ErrorLinep.Children.Add(ErrorMessgp);
            ErrorLinep.Children.Add(CreateWarningIcon());
            payeeLayout.Children.Add(ErrorLinep);

            vpaPayees_ = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                IsVisible = false
            };
            vpaPayees_.ItemTapped += vpaPayeeList_ItemTapped;
            vpaPayees_.ItemTemplate = new DataTemplate(CreateVpaPayeeCell);
            payeeLayout.Children.Add(vpaPayees_);

            virtualAdd = new FinEmailEntry
            {
                FinLabelText = "Virtual Address"
            };
            virtualAdd.SetValue(FinEmailEntry.FinPlaceholderProperty, "Virtual Address");
            payeeLayout.Children.Add(virtualAdd);

            payerNameEntry = new FinTextEntry
            {
                FinLabelText = "Name"
            };
            payerNameEntry.SetValue(FinTextEntry.FinPlaceholderProperty, "Name");
            payerNameEntry.FinIsEnabled = false;
            payeeLayout.Children.Add(payerNameEntry);

            payeeFrame.Content = payeeLayout;
            contentLayout.Children.Add(payeeFrame);

            // Amount
            var amountFrame = CreateCardFrame();
            var amountLayout = new StackLayout();
            reqAmnt = new AmountEntry
            {
                FinLabelText = "Amount",
                IsMandatory = true
            };
            reqAmnt.SetValue(AmountEntry.FinPlaceholderProperty, "₹ Amount");
            amountLayout.Children.Add(reqAmnt);
            amountFrame.Content = amountLayout;
            contentLayout.Children.Add(amountFrame);

            // Remark and expiry
            var remarkFrame = CreateCardFrame();
            var remarkLayout = new StackLayout();
            reqNote = new NewFinTextEntry
            {
                FinLabelText = "Remark"
            };
            reqNote.SetValue(NewFinTextEntry.FinPlaceholderProperty, "Remark");
            remarkLayout.Children.Add(reqNote);
            accReq = new FinPickerNew
            {
                FinLabelText = "Request Expire in"
            };
            remarkLayout.Children.Add(accReq);
            remarkFrame.Content = remarkLayout;
            contentLayout.Children.Add(remarkFrame);

            rootLayout.Children.Add(new ScrollView
            {
                Content = contentLayout
            });

            rootLayout.Children.Add(new Image
            {
                Source = "PoweredbyUPILogo.png",
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 100,
                WidthRequest = 100
            });

            requestButton = new Button
            {
                Text = "Next",
                Margin = new Thickness(20, 5, 20, 10),
                Style = Resource<Style>("BtnPrincipale")
            };
            rootLayout.Children.Add(requestButton);

            Content = rootLayout;
        }

        private static Frame CreateCardFrame()
        {
            return new Frame
            {
                CornerRadius = 10,
                HasShadow = true,
                Margin = new Thickness(20, 5, 20, 5),
                Padding = new Thickness(15),
                BackgroundColor = Color.White
            };
        }

        private static IconLabel CreateDropDownIcon()
        {
            var icon = new IconLabel
            {
                Text = "\uF107",
                Style = Resource<Style>("FontAwesomeStyle"),
                FontSize = 25,
                TextColor = Resource<Color>("DarkGray"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutFlags(icon, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(icon, new Rectangle(1, 0, 0.15, 1));
            return icon;
        }

        private static Label CreateErrorLabel(string text)
        {
            var label = new Label
            {
                Text = text,
                TextColor = Resource<Color>("Red"),
                FontSize = 9,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0.3, 0, 0.8, 1));
            return label;
        }

        private static IconLabel CreateWarningIcon()
        {
            var icon = new IconLabel
            {
                Text = "\uF071",
                Style = Resource<Style>("FontAwesomeStyle"),
                TextColor = Resource<Color>("Red"),
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutBounds(icon, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(icon, AbsoluteLayoutFlags.All);
            return icon;
        }

        private static T Resource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

    }
}
