using Acr.UserDialogs;
using PrineRo.Components;
using PrineRo.Helpers;
using PrineRo.Models;
using PrineRo.Services;
using Newtonsoft.Json;
using Plugin.Iconize;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.RequestMandate
{
    public partial class RequestMandateDetails : ContentPage
    {
#if false // same constructor, fuller, in RequestMandateDetails.xaml.cs
        public RequestMandateDetails()
        {
            InitializeComponent();
        }
#endif

        private void InitializeComponent()
        {
            var resources = Application.Current.Resources;

            // Header
            var headerStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15, 0, 0),
                Orientation = StackOrientation.Horizontal
            };
            headerStack.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = (Color)resources["PrimaryColor"],
                HeightRequest = 5,
                WidthRequest = 15
            });
            headerStack.Children.Add(new Label
            {
                Text = "Request Mandate",
                FontSize = 15
            });
            headerStack.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = (Color)resources["PrimaryColor"],
                HeightRequest = 5,
                WidthRequest = 15
            });

            var contentStack = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 10)
            };

            // Credit account
            var creditAccFrame = new Frame
            {
                CornerRadius = 10,
                HasShadow = true,
                Margin = new Thickness(20, 5, 20, 5),
                Padding = new Thickness(15),
                BackgroundColor = Color.White
            };
            var creditAccStack = new StackLayout();

            var creditAccEntryLayout = new AbsoluteLayout();
            creditAcc = new Entry
            {
                Placeholder = "Select Account Number",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(creditAcc, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(creditAcc, new Rectangle(0, 0, 1, 1));
            creditAccEntryLayout.Children.Add(creditAcc);

            var creditAccDropIcon = new IconLabel
            {
                Text = "\uF107",
                Style = (Style)resources["FontAwesomeStyle"],
                FontSize = 25,
                TextColor = (Color)resources["DarkGray"],
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutFlags(creditAccDropIcon, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(creditAccDropIcon, new Rectangle(1, 0, 0.15, 1));
            creditAccEntryLayout.Children.Add(creditAccDropIcon);
            creditAccStack.Children.Add(creditAccEntryLayout);

            ErrorLine = new AbsoluteLayout
            {
                IsVisible = false
            };
            ErrorMessg = new Label
            {
                Text = "Please Select Account Number",
                TextColor = (Color)resources["Red"],
                FontSize = 9,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutFlags(ErrorMessg, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(ErrorMessg, new Rectangle(0.3, 0, 0.8, 1));
            ErrorLine.Children.Add(ErrorMessg);

            var creditAccErrorIcon = new IconLabel
            {
                Text = "\uF071",
                Style = (Style)resources["FontAwesomeStyle"],
                TextColor = (Color)resources["Red"],
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutBounds(creditAccErrorIcon, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(creditAccErrorIcon, AbsoluteLayoutFlags.All);
            ErrorLine.Children.Add(creditAccErrorIcon);
            creditAccStack.Children.Add(ErrorLine);

            creditAccList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                IsVisible = false
            };
            creditAccList.ItemTapped += creditAcc_Tabbed;
            creditAccList.ItemTemplate = new DataTemplate(new CreditAccountTemplateLoader { root = this }.LoadDataTemplate);
            creditAccStack.Children.Add(creditAccList);

            creditAccFrame.Content = creditAccStack;
            contentStack.Children.Add(creditAccFrame);

            // Registered beneficiary option
            var beneficiaryStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(20, 10, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            OtherACCheckBox = new CheckBox
            {
                Color = (Color)resources["PrimaryColor"]
            };
            OtherACCheckBox.CheckedChanged += OnCheckBoxCheckedChanged;
            beneficiaryStack.Children.Add(OtherACCheckBox);
            lebeltext = new Label
            {
                Text = "Use Registered Beneficiary",
                Margin = new Thickness(0, 12, 0, 0),
                TextColor = Color.Black
            };
            beneficiaryStack.Children.Add(lebeltext);
            contentStack.Children.Add(beneficiaryStack);

            // Payee
            var payeeFrame = new Frame
            {
                CornerRadius = 10,
                HasShadow = true,
                Margin = new Thickness(20, 5, 20, 5),
                Padding = new Thickness(15),
                BackgroundColor = Color.White
            };
            var payeeStack = new StackLayout();

            var payeeEntryLayout = new AbsoluteLayout();
            vpaPayeeEntry = new Entry
            {
                Placeholder = "Payees",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(vpaPayeeEntry, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(vpaPayeeEntry, new Rectangle(0, 0, 1, 1));
            payeeEntryLayout.Children.Add(vpaPayeeEntry);

            var payeeDropIcon = new IconLabel
            {
                Text = "\uF107",
                Style = (Style)resources["FontAwesomeStyle"],
                FontSize = 25,
                TextColor = (Color)resources["DarkGray"],
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutFlags(payeeDropIcon, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(payeeDropIcon, new Rectangle(1, 0, 0.15, 1));
            payeeEntryLayout.Children.Add(payeeDropIcon);
            payeeStack.Children.Add(payeeEntryLayout);

            ErrorLinep = new AbsoluteLayout
            {
                IsVisible = false
            };
            ErrorMessgp = new Label
            {
                Text = "Please Select Payee",
                TextColor = (Color)resources["Red"],
                FontSize = 9,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutFlags(ErrorMessgp, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(ErrorMessgp, new Rectangle(0.3, 0, 0.8, 1));
            ErrorLinep.Children.Add(ErrorMessgp);

            var payeeErrorIcon = new IconLabel
            {
                Text = "\uF071",
                Style = (Style)resources["FontAwesomeStyle"],
                TextColor = (Color)resources["Red"],
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            AbsoluteLayout.SetLayoutBounds(payeeErrorIcon, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(payeeErrorIcon, AbsoluteLayoutFlags.All);
            ErrorLinep.Children.Add(payeeErrorIcon);
            payeeStack.Children.Add(ErrorLinep);

            vpaPayees_ = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                IsVisible = false
            };
            vpaPayees_.ItemTapped += vpaPayeeList_ItemTapped;
            vpaPayees_.ItemTemplate = new DataTemplate(new PayeeTemplateLoader { root = this }.LoadDataTemplate);
            payeeStack.Children.Add(vpaPayees_);

            virtualAdd = new FinEmailEntry
            {
                FinLabelText = "Virtual Address"
            };
            virtualAdd.SetValue(FinEmailEntry.FinPlaceholderProperty, "Virtual Address");
            payeeStack.Children.Add(virtualAdd);

            payerNameEntry = new FinTextEntry
            {
                FinLabelText = "Name"
            };
            payerNameEntry.SetValue(FinTextEntry.FinPlaceholderProperty, "Name");
            payerNameEntry.FinIsEnabled = false;
            payeeStack.Children.Add(payerNameEntry);

            payeeFrame.Content = payeeStack;
            contentStack.Children.Add(payeeFrame);

            // Amount
            var amountFrame = new Frame
            {
                CornerRadius = 10,
                HasShadow = true,
                Margin = new Thickness(20, 5, 20, 5),
                Padding = new Thickness(15),
                BackgroundColor = Color.White
            };
            var amountStack = new StackLayout();
            reqAmnt = new AmountEntry
            {
                FinLabelText = "Amount",
                IsMandatory = true
            };
            reqAmnt.SetValue(AmountEntry.FinPlaceholderProperty, "₹ Amount");
            amountStack.Children.Add(reqAmnt);
            amountFrame.Content = amountStack;
            contentStack.Children.Add(amountFrame);

            // Dates
            var dateStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(20, 5, 10, 5)
            };

            var fromDateFrame = new Frame();
            var fromDateStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            fromDateStack.Children.Add(new Label
            {
                Text = "From Date ",
                Style = (Style)resources["CommonLabel"]
            });
            fromdate = new DatePicker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MinimumDate = DateTime.Now
            };
            fromDateStack.Children.Add(fromdate);
            fromDateFrame.Content = fromDateStack;
            dateStack.Children.Add(fromDateFrame);

            var toDateFrame = new Frame();
            var toDateStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            toDateStack.Children.Add(new Label
            {
                Text = "To Date ",
                Style = (Style)resources["CommonLabel"]
            });
            todate = new DatePicker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MinimumDate = DateTime.Now
            };
            toDateStack.Children.Add(todate);
            toDateFrame.Content = toDateStack;
            dateStack.Children.Add(toDateFrame);

            contentStack.Children.Add(dateStack);

            // Remark
            var remarkFrame = new Frame
            {
                CornerRadius = 10,
                HasShadow = true,
                Margin = new Thickness(20, 5, 20, 5),
                Padding = new Thickness(15),
                BackgroundColor = Color.White
            };
            var remarkStack = new StackLayout();
            reqNote = new NewFinTextEntry
            {
                FinLabelText = "Remark"
            };
            reqNote.SetValue(NewFinTextEntry.FinPlaceholderProperty, "Remark");
            remarkStack.Children.Add(reqNote);
            remarkFrame.Content = remarkStack;
            contentStack.Children.Add(remarkFrame);

            var scrollView = new ScrollView
            {
                Content = contentStack
            };

            requestButton = new Button
            {
                Text = "Next",
                Margin = new Thickness(20, 5, 20, 10),
                Style = (Style)resources["BtnPrincipale"]
            };

            var rootStack = new StackLayout();
            rootStack.Children.Add(headerStack);
            rootStack.Children.Add(scrollView);
            rootStack.Children.Add(requestButton);

            BackgroundImage = "backgroundImg.png";
            Content = rootStack;
        }
    }
}
