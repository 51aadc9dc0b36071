/*
 * A reusable view that shows one bank account or payee as rows of labels, each row fed by a string
 * bindable property. Each property's static change callback passes the value to an instance
 * handler. That handler copies the value into its label and shows the row only when the value has
 * visible text. The status row is also coloured by its value. The payee address and the default
 * flag together build the default-account caption, whichever of them is set last.
 */
using System;
using Xamarin.Forms;



using Xamarin.Essentials;
using Acr.UserDialogs;


using System.IO;
using System.Net.Http;
using PrineRo.Models;
using PrineRo.Views;
using Newtonsoft.Json;
using PrineRo.Helpers;
using PrineRo.Services;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionDetail : ContentView
    {
        /// <summary>
        /// Holds the payee address last set on any instance, so it is shared rather than kept per
        /// view. It stays null until a PayeeAdrText change fires.
        /// </summary>
        public static string defaultvirtual = null;
        public TransactionDetail()
        {
            InitializeComponent();        
        }

        /// <summary>
        /// Each property defaults to an empty string. Binding an empty value is then no change, so
        /// the handler does not run and the row's visibility is left as it was.
        /// </summary>
        public static readonly BindableProperty NameTextProperty =
      BindableProperty.Create("NameText", typeof(string), typeof(TransactionDetail), "",
        propertyChanged: OnNameChanged);

        public static readonly BindableProperty AccTextProperty =
         BindableProperty.Create("AccText", typeof(string), typeof(TransactionDetail), "",
           propertyChanged: OnAccTypeChanged);

        public static readonly BindableProperty BankNameTextProperty =
        BindableProperty.Create("BankNameText", typeof(string), typeof(TransactionDetail), "",
          propertyChanged: OnBankNameTextChanged);

        public static readonly BindableProperty IfscNoTextProperty =
       BindableProperty.Create("IfscNoText", typeof(string), typeof(TransactionDetail), "",
         propertyChanged: IfscNoTextChanged);

        public static readonly BindableProperty StatusTextProperty =
        BindableProperty.Create("StatusText", typeof(string), typeof(TransactionDetail), "",
          propertyChanged: OnStatusTextChanged);

        public static readonly BindableProperty PayeeAdrTextProperty =
        BindableProperty.Create("PayeeAdrText", typeof(string), typeof(TransactionDetail), "",
          propertyChanged: OnPayeeAdrTextTextChanged);

        public static readonly BindableProperty defaultTextProperty =
       BindableProperty.Create("defaultText", typeof(string), typeof(TransactionDetail), "",
         propertyChanged: OndefaultTextPropertyChanged);

        /// <summary>
        /// Returns true only when data has a non-whitespace character. For example, null, "" and "
        /// " all hide a row, while " 12 " shows it.
        /// </summary>
        public Boolean FinIvisible(String data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return false;
            }
            else
            {
                return true;
            }
                
        }

        /// <summary>
        /// Setting this from code or a binding runs OnNameChanged through the callback registered
        /// on NameTextProperty.
        /// </summary>
        public string NameText
        {

            get { return (string)GetValue(NameTextProperty); }
            set { SetValue(NameTextProperty, value); }
        }

        /// <summary>
        /// BindableProperty.Create needs a static callback, so this one casts the sender back to
        /// this view and passes the values on as strings. The other static callbacks below follow
        /// the same pattern.
        /// </summary>
        private static void OnNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).OnNameChanged((string)oldValue, (string)newValue);
        }

        void OnNameChanged(string oldValue, string newValue)
        {
            name_Id.Text = newValue;
            name_stack.IsVisible = FinIvisible(newValue);
        }


        public string AccText
        {

            get { return (string)GetValue(AccTextProperty); }
            set { SetValue(AccTextProperty, value); }
        }

        private static void OnAccTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).OnAccTypeChanged((string)oldValue, (string)newValue);
        }

        void OnAccTypeChanged(string oldValue, string newValue)
        {
            account_Id.Text = newValue;
            account_stack.IsVisible = FinIvisible(newValue);
        }

        public string BankNameText
        {

            get { return (string)GetValue(BankNameTextProperty); }
            set { SetValue(BankNameTextProperty, value); }
        }

        private static void OnBankNameTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).OnBankNameTextChanged((string)oldValue, (string)newValue);
        }

        void OnBankNameTextChanged(string oldValue, string newValue)
        {
            bankname_Id.Text = newValue;
            bankname_stack.IsVisible = FinIvisible(newValue);
        }

        public string IfscNoText
        {

            get { return (string)GetValue(IfscNoTextProperty); }
            set { SetValue(IfscNoTextProperty, value); }
        }

        private static void IfscNoTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).IfscNoTextChanged((string)oldValue, (string)newValue);
        }

        void IfscNoTextChanged(string oldValue, string newValue)
        {
            ifsc_Id.Text = newValue;
            ifsc_stack.IsVisible = FinIvisible(newValue);
        }

        public string StatusText
        {

            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        private static void OnStatusTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).OnStatusTextChanged((string)oldValue, (string)newValue);
        }

        void OnStatusTextChanged(string oldValue, string newValue)
        {

            // The comparison is exact and case-sensitive, so only "ACTIVE" turns both labels
            // green; "active", null or any other value turns them red. The colour is set even when
            // the row ends up hidden.
            if (newValue == "ACTIVE")
            {
                status_Id.TextColor = Color.Green;
                statuslabelid.TextColor = Color.Green;
            }
            else
            {
                status_Id.TextColor = Color.Red;
                statuslabelid.TextColor = Color.Red;
            }
                
            status_Id.Text = newValue;
            status_stack.IsVisible = FinIvisible(newValue);
        }

        public string PayeeAdrText
        {

            get { return (string)GetValue(PayeeAdrTextProperty); }
            set { SetValue(PayeeAdrTextProperty, value); }
        }

        private static void OnPayeeAdrTextTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).OnPayeeAdrTextTextChanged((string)oldValue, (string)newValue);
        }

        void OnPayeeAdrTextTextChanged(string oldValue, string newValue)
        {
            
            // Shows the row and records the address in the shared static field. When defaultText
            // is already "Y", the caption is rebuilt here; for example, "abc@bank" gives "(  for
            // abc@bank )". Otherwise the default-flag handler builds the caption once the flag
            // becomes "Y".
            virtual_stack.IsVisible = FinIvisible(newValue);
            virtul_Id.Text = newValue;
            defaultvirtual = newValue;
            if (defaultText == "Y")
                defaultacc_Id.Text = "(  for   " + newValue + " )";
        }


        public string defaultText
        {

            get { return (string)GetValue(defaultTextProperty); }
            set { SetValue(defaultTextProperty, value); }
        }

        private static void OndefaultTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TransactionDetail)bindable).OndefaultTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void OndefaultTextPropertyChanged(string oldValue, string newValue)
        {
            // Only "Y" has an effect here. It builds the caption from the current PayeeAdrText,
            // which gives "(  for    )" while the address is still empty, and shows the default
            // row. Any other value leaves the caption and the row's visibility as they were.
            if(newValue == "Y" )
            {
                defaultacc_Id.Text = "(  for   " + PayeeAdrText + " )";
                default_stack.IsVisible = FinIvisible(newValue);
            }    
            
        }

        public async void OnCopy(object sender, EventArgs e)
        {
            
           
        }
    }
}
