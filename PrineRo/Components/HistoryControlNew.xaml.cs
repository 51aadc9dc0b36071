/*
 * Displays one transaction record as a Xamarin.Forms list cell. Nine string bindable properties
 * each register a static change callback. The callback casts the bindable object back to this cell
 * and passes the new value to an instance handler, which writes it into a label created by
 * InitializeComponent. Most handlers copy the text unchanged. The amount, status and flow-type
 * handlers add a currency prefix, a colour or an icon. Two button handlers re-raise their clicks
 * through public events so the owning list can act on them.
 */
using System;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class HistoryControlNew : ViewCell
    {        
        
        /// <summary>
        /// Raised by Share_Button_Clicked with the clicked control as sender, not this cell. A
        /// subscriber that needs the record must reach it through that sender.
        /// </summary>
        public event EventHandler shareButtonClicked;       
        public event EventHandler complainButtonClicked;                   
      

        /// <summary>
        /// Builds the labels and buttons that every change handler below writes to. Because the
        /// handlers dereference those labels, InitializeComponent has to run before any property is
        /// assigned.
        /// </summary>
        public HistoryControlNew()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Every property in this cell defaults to an empty string. Xamarin.Forms does not call
        /// propertyChanged for the default value, so a label keeps its initial XAML content until a
        /// binding supplies a value that differs from "".
        /// </summary>
        public static readonly BindableProperty FinPayerAddresTextProperty =
            BindableProperty.Create(
                propertyName: "FinPayerAddresText",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnPayerAddresChanged);

        public string FinPayerAddresText
        {
            set
            {
                SetValue(FinPayerAddresTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinPayerAddresTextProperty);
            }
        }

        private static void OnPayerAddresChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The cast succeeds because the property is declared on HistoryControlNew and is
            // therefore only set on instances of it. The same pattern is repeated in every static
            // callback below.
            var control = (HistoryControlNew)bindable;
            control.OnpayeraddresChanged((string)oldValue, (string)newValue);
        }

        private void OnpayeraddresChanged(string oldValue, string newValue)
        {            
            // The format item has no effect here because newValue is a string, and strings ignore
            // format specifiers. A value such as "12/03/2021" is shown as given, and a null value
            // becomes an empty string.
            lbl_from.Text = String.Format("{0:dd/MM/yyyy}", newValue);
        }

        public static readonly BindableProperty FinPayeeAddresTextProperty =
           BindableProperty.Create(
               propertyName: "FinPayeeAddresText",
               returnType: typeof(string),
               declaringType: typeof(HistoryControlNew),
               defaultValue: "",
               defaultBindingMode: BindingMode.TwoWay,
               propertyChanged: OnPayeeAddresChanged);

        public string FinPayeeAddresText
        {
            set
            {
                SetValue(FinPayeeAddresTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinPayeeAddresTextProperty);
            }
        }

        private static void OnPayeeAddresChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OnpayeeaddresChanged((string)oldValue, (string)newValue);
        }

        private void OnpayeeaddresChanged(string oldValue, string newValue)
        {
            // The payee text is shown exactly as bound, with no formatting.
            lbl_to.Text = newValue;
        }

        public static readonly BindableProperty FinAmountTextProperty =
            BindableProperty.Create(
                propertyName: "FinAmountText",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnAmountChanged);

        public string FinAmountText
        {
            set
            {
                SetValue(FinAmountTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinAmountTextProperty);
            }
        }

        private static void OnAmountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OnamountChanged((string)oldValue, (string)newValue);
        }

        private void OnamountChanged(string oldValue, string newValue)
        {
            // Prefixes the rupee sign and a space without parsing the number. For example,
            // "250.00" becomes "₹ 250.00". A null value yields just "₹ " because string
            // concatenation treats null as empty.
            lbl_amt.Text = "₹ "+newValue;
        }

        public static readonly BindableProperty FinCustRefTextProperty =
            BindableProperty.Create(
                propertyName: "FinCustRefText",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnCustrefChanged);

        public string FinCustRefText
        {
            set
            {
                SetValue(FinCustRefTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinCustRefTextProperty);
            }
        }

        private static void OnCustrefChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OncustrefChanged((string)oldValue, (string)newValue);
        }

        private void OncustrefChanged(string oldValue, string newValue)
        {
            lbl_custref.Text = newValue;
        }

        public static readonly BindableProperty FinDateTextProperty =
            BindableProperty.Create(
                propertyName: "FinDateText",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnDateChanged);

        public string FinDateText
        {
            set
            {
                SetValue(FinDateTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinDateTextProperty);
            }
        }

        private static void OnDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OndateChanged((string)oldValue, (string)newValue);
        }

        private void OndateChanged(string oldValue, string newValue)
        {
            lbl_date.Text = newValue;
        }

        public static readonly BindableProperty FinStatusTextProperty =
            BindableProperty.Create(
                propertyName: "FinStatusText",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnStatusChanged
                );

        public string FinStatusText
        {
            set
            {
                SetValue(FinStatusTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinStatusTextProperty);
            }
        }

        private static void OnStatusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OnstatusChanged((string)oldValue, (string)newValue);
        }

        private void OnstatusChanged(string oldValue, string newValue)
        {
            
            // Chooses the status colour by exact, case-sensitive match. "FAILURE" is red,
            // "PENDING" is blue, "SUCCESS" is green, and anything else, including "success", is
            // gray.
            if (newValue == "FAILURE")
            {
                lbl_status.TextColor = Color.Red;
            }
            else if (newValue == "PENDING")
            {
                lbl_status.TextColor = Color.Blue;
            }
            else if (newValue == "SUCCESS")
            {
                lbl_status.TextColor = Color.Green;
            }
            else
            {
                lbl_status.TextColor = Color.Gray;
            }
            // The raw status becomes the label text after the colour is chosen. A null value
            // leaves the label gray and blank, because null does not equal "" in the check below.
            lbl_status.Text = newValue;
            if (newValue == "")
            {
                lbl_status.Text = "FAILURE";
                lbl_status.TextColor = Color.Red;
            }
        }

        public static readonly BindableProperty FinTransFlowTextProperty =
            BindableProperty.Create(
                propertyName: "FinTransFlowText",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnTransFlowChanged);

        public string FinTransFlowText
        {
            set
            {
                SetValue(FinTransFlowTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinTransFlowTextProperty);
            }
        }

        private static void OnTransFlowChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OntransflowChanged((string)oldValue, (string)newValue);
        }

        private void OntransflowChanged(string oldValue, string newValue)
        {
            // This text is only displayed. The amount's colour and icon are driven separately by
            // FinFlowType, so the two properties can disagree without the cell noticing.
            lbl_Transflow.Text = newValue;
        }

        public static readonly BindableProperty FinFlowTypeProperty =
            BindableProperty.Create(
                propertyName: "FinFlowType",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnFlowTypeChanged
                );

        public string FinFlowType
        {
            set
            {
                SetValue(FinFlowTypeProperty, value);
            }
            get
            {
                return (string)GetValue(FinFlowTypeProperty);
            }
        }

        private static void OnFlowTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OnflowtypeChanged((string)oldValue, (string)newValue);
        }

        private void OnflowtypeChanged(string oldValue, string newValue)
        {
            // The flow type sets the amount label's colour and the icon next to it. The match is
            // exact and case-sensitive, like the status mapping.
            if (newValue == "DEBIT")
            {
                
                lbl_amt.TextColor = Color.Red;
                // The string converts implicitly to a file image source. The name is resolved as
                // an image resource by each platform.
                lbl_amt_icon.Source = "icons10";
            }
            else if (newValue == "CREDIT")
            {
                
                lbl_amt.TextColor = Color.Green;
                lbl_amt_icon.Source = "icons5";
            }
            else
            {
                
                // Any value other than "DEBIT" or "CREDIT", such as "debit" or an empty string
                // after a change, shows the amount in gray with the stopwatch icon.
                lbl_amt.TextColor = Color.Gray;
                lbl_amt_icon.Source = "stopwatch";
            }
        }

        public static readonly BindableProperty FinTransactionIDProperty =
            BindableProperty.Create(
                propertyName: "FinTransactionID",
                returnType: typeof(string),
                declaringType: typeof(HistoryControlNew),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: FinTransactionIDChanged
                );

        public string FinTransactionID
        {
            set
            {
                SetValue(FinTransactionIDProperty, value);
            }
            get
            {
                return (string)GetValue(FinTransactionIDProperty);
            }
        }
        /// <summary>
        /// This callback and its instance handler follow the same naming as the others only
        /// loosely. Both the static name and the handler name must match what the Create call above
        /// references.
        /// </summary>
        private static void FinTransactionIDChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HistoryControlNew)bindable;
            control.OnFinTransactionIDChanged((string)oldValue, (string)newValue);
        }

        private void OnFinTransactionIDChanged(string oldValue, string newValue)
        {
            // The transaction ID is shown verbatim.
            lbl_txnID.Text = newValue;
        }
              
        /// <summary>
        /// Forwards the share click to subscribers of shareButtonClicked. The null-conditional
        /// invoke does nothing when no handler is attached, so an unsubscribed cell ignores the tap
        /// without error.
        /// </summary>
        private void Share_Button_Clicked(object sender, EventArgs e)
        {
            shareButtonClicked?.Invoke(sender, e);
        }       
        /// <summary>
        /// Forwards the complain click in the same way, passing through the original sender and
        /// event arguments unchanged.
        /// </summary>
        private void Complain_Button_Clicked(object sender, EventArgs e)
        {
            complainButtonClicked?.Invoke(sender, e);
        }
    }
}
