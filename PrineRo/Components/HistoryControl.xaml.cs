/*
 * Exposes seven string bindable properties and copies each new value into a matching named element
 * from the XAML layout, so a bound history entry shows its reference, amount, pay type, IFSC,
 * status, payee and payer text. Every property follows the same chain: the CLR wrapper reads or
 * writes the bindable property, and the framework then calls a static change handler. That handler
 * casts the bindable to this control and forwards to an instance handler that sets the element's
 * Text. Only the status handler does more, recoloring its element by value, while FinIvisible
 * separately tests a string for content.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryControl : ContentView
    {
        
        /// <summary>
        /// Builds the XAML-defined element tree, which creates the named elements the change
        /// handlers write to; any exception thrown here is caught and discarded, so construction
        /// still completes.
        /// </summary>
        public HistoryControl()
        {
            try
            {
                InitializeComponent();
                
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns false for null, empty or whitespace-only input and true otherwise, e.g. "  "
        /// gives false and "12" gives true; it reads no control state.
        /// </summary>
        public bool FinIvisible(string data)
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
        /// This holds Data of Cutomer ref and Add Complaint  
        /// </summary>
        public static readonly BindableProperty CustRefTextProperty =
        BindableProperty.Create("CustRefText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, OnCustRefChanged);
        /// <summary>
        /// Each property here is created with an empty-string default and OneWay mode, and
        /// Xamarin.Forms raises the change handler only when the stored value actually differs, so
        /// setting "" on a fresh control does not touch the label.
        /// </summary>
        public string CustRefText
        {

            get { return (string)GetValue(CustRefTextProperty); }
            set { SetValue(CustRefTextProperty, value); }

           

        }
        /// <summary>
        /// Static because BindableProperty.Create takes the handler as a delegate at field
        /// initialization; the cast is valid since the property was registered with HistoryControl
        /// as its declaring type.
        /// </summary>
        static void OnCustRefChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.OnCustRefChanged((string)oldValue, (string)newValue);
        }
        void OnCustRefChanged(string oldValue, string newValue)
        {
             // A null binding value passes through the string cast and is assigned as is.
             custref_Id.Text = newValue;
        }

        /// <summary>
        /// This holds Data of Amount
        /// </summary>

        public static readonly BindableProperty AmountTextProperty =
        BindableProperty.Create("AmountText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, OnAmountChanged);
        public string AmountText
        {
            get { return (string)GetValue(AmountTextProperty); }
            set { SetValue(AmountTextProperty, value); }

         


        }
        /// <summary>
        /// Same forwarding pattern as the other properties; the amount is shown as the raw bound
        /// string, with no number formatting or parsing.
        /// </summary>
        static void OnAmountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.OnAmountChanged((string)oldValue, (string)newValue);
        }
        void OnAmountChanged(string oldValue, string newValue)
        {
             amount_Id.Text = newValue;
        }

        /// <summary>
        /// This holds Data of PayTypeText
        /// </summary>
        public static readonly BindableProperty PayTypeTextProperty =
        BindableProperty.Create("PayTypeText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, OnPayTypeTextChanged);
        public string PayTypeText
        {

            get { return (string)GetValue(PayTypeTextProperty); }
            set { SetValue(PayTypeTextProperty, value); }



        }
        static void OnPayTypeTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.OnPayTypeTextChanged((string)oldValue, (string)newValue);
        }
        void OnPayTypeTextChanged(string oldValue, string newValue)
        {
             paytype_Id.Text = newValue;
        }
        /// <summary>
        /// This holds Data of IfscNo
        /// </summary>
        public static readonly BindableProperty IfscNoTextProperty =
        BindableProperty.Create("IfscNoText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, IfscNoTextChanged);
        public string IfscNoText
        {
           
                get { return (string)GetValue(IfscNoTextProperty); }
                set { SetValue(IfscNoTextProperty, value); }

           

        }
        static void IfscNoTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.IfscNoTextChanged((string)oldValue, (string)newValue);
        }
        void IfscNoTextChanged(string oldValue, string newValue)
        {
             ifsc_Id.Text = newValue;
        }
        /// <summary>
        /// This holds Data of TxnStatusText
        /// </summary>
        public static readonly BindableProperty TxnStatusTextProperty =
                    BindableProperty.Create("TxnStatusText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, OnTxnStatusChanged);
        public string TxnStatusText
        {
           
                get { return (string)GetValue(TxnStatusTextProperty); }
                set { SetValue(TxnStatusTextProperty, value); }

                  

        }
        static void OnTxnStatusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.OnTxnStatusChanged((string)oldValue, (string)newValue);
        }
        void OnTxnStatusChanged(string oldValue, string newValue)
        {
            // Matches are exact and case-sensitive, so "failure" or "Failure" fall through. Any
            // value other than the two listed leaves TextColor unchanged, so after "FAILURE" then
            // "SUCCESS" the text keeps the red color.
            if(newValue == "FAILURE")
            {
                status_Id.TextColor = Color.Red;
            }
            else if (newValue == "PENDING")
            {
                status_Id.TextColor = Color.Blue;
            }
             // The text is set for every status value, including ones that did not change the
             // color.
             status_Id.Text = newValue;
        }

        /// <summary>
        /// This holds Data of PayeeAdrText
        /// </summary>
        public static readonly BindableProperty PayeeAdrTextProperty =
        BindableProperty.Create("PayeeAdrText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, OnPayeeAdrTextTextChanged);
        public string PayeeAdrText
        {
           
                get { return (string)GetValue(PayeeAdrTextProperty); }
                set { SetValue(PayeeAdrTextProperty, value); }

          
        }
        static void OnPayeeAdrTextTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.OnPayeeAdrTextTextChanged((string)oldValue, (string)newValue);
        }
        void OnPayeeAdrTextTextChanged(string oldValue, string newValue)
        {
             to_virtul_Id.Text = newValue;
        }
       

        /// <summary>
        /// This holds Data of PayerAddText
        /// </summary>
        public static readonly BindableProperty PayerAddTextProperty =
        BindableProperty.Create("PayerAddText", typeof(string), typeof(HistoryControl), "", BindingMode.OneWay, null, OnPayerAddTextChanged);
        public string PayerAddText
        {
           
                get { return (string)GetValue(PayerAddTextProperty); }
                set { SetValue(PayerAddTextProperty, value); }

           

        }
        static void OnPayerAddTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControl)bindable;
            control.OnPayerAddTextChanged((string)oldValue, (string)newValue);
        }
        void OnPayerAddTextChanged(string oldValue, string newValue)
        {
             // The payer text goes to the element named test, unlike the other handlers, whose
             // targets all end in _Id.
             test.Text = newValue;
        }
    }
}
