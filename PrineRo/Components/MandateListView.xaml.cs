/*
 * A Xamarin.Forms view that shows one row of mandate details through eight bindable properties.
 * Each property has a static change callback that casts the bindable object to this view and
 * forwards the new value to an instance handler. That handler copies the value onto one named
 * control from the XAML. Seven of the properties are strings that default to empty and set label
 * text. The eighth is a Color, default green, that sets only the text colour of the status label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandateListView : ContentView
    {
        public MandateListView()
        {
            // This builds the XAML tree and assigns the named controls (sendReceive, sent, date,
            // amnt, upi, freq, status) that every handler below writes to. It must stay the first
            // step of construction, or a handler would dereference a null control.
            InitializeComponent();
        }

        /// <summary>
        /// The registered name "FinSentReceiveText" must match the CLR property so XAML bindings
        /// and setters resolve it. Because the default is "", setting "" on a fresh view raises no
        /// change callback, so the label keeps whatever text the XAML gave it.
        /// </summary>
        public static readonly BindableProperty FinSentReceiveTextProperty =
          BindableProperty.Create("FinSentReceiveText", typeof(string), typeof(MandateListView), "",
              propertyChanged: FinSentReceiveTextPropertyChanged);
        public string FinSentReceiveText
        {
            get { return (string)GetValue(FinSentReceiveTextProperty); }
            set { SetValue(FinSentReceiveTextProperty, value); }
        }

        /// <summary>
        /// The callback is static because BindableProperty.Create takes it while the field is
        /// initialised. The property is registered with this type as its owner, which is why the
        /// bindable is cast to MandateListView. A null value casts to a null string and reaches the
        /// label as null text.
        /// </summary>
        static void FinSentReceiveTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinSentReceiveTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinSentReceiveTextPropertyChanged(string oldValue, string newValue)
        {
            // The old value is ignored; only the latest value is shown.
            sendReceive.Text = newValue;
        }

        /// <summary>
        /// This property follows the same pattern, but its value goes to the label named sent.
        /// </summary>
        public static readonly BindableProperty FinSentToTextProperty =
           BindableProperty.Create("FinSentToText", typeof(string), typeof(MandateListView), "",
               propertyChanged: FinSentToTextPropertyChanged);
        public string FinSentToText
        {
            get { return (string)GetValue(FinSentToTextProperty); }
            set { SetValue(FinSentToTextProperty, value); }
        }

        static void FinSentToTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinSentToTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinSentToTextPropertyChanged(string oldValue, string newValue)
        {
            sent.Text = newValue;
        }

        /// <summary>
        /// This property follows the same pattern and writes to the date label. The text is shown
        /// exactly as given, with no date parsing or formatting.
        /// </summary>
        public static readonly BindableProperty FinDateTextProperty =
          BindableProperty.Create("FinDateText", typeof(string), typeof(MandateListView), "",
              propertyChanged: FinDateTextPropertyChanged);
        public string FinDateText
        {
            get { return (string)GetValue(FinDateTextProperty); }
            set { SetValue(FinDateTextProperty, value); }
        }

        static void FinDateTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinDateTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinDateTextPropertyChanged(string oldValue, string newValue)
        {
            date.Text = newValue;
        }

        /// <summary>
        /// The amount arrives as a ready-made string, so any number formatting or currency sign is
        /// the caller's job.
        /// </summary>
        public static readonly BindableProperty FinAmountTextProperty =
          BindableProperty.Create("FinAmountText", typeof(string), typeof(MandateListView), "",
              propertyChanged: FinAmountTextPropertyChanged);
        public string FinAmountText
        {
            get { return (string)GetValue(FinAmountTextProperty); }
            set { SetValue(FinAmountTextProperty, value); }
        }

        static void FinAmountTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinAmountTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinAmountTextPropertyChanged(string oldValue, string newValue)
        {
            amnt.Text = newValue;
        }

        /// <summary>
        /// This property follows the same pattern; its value goes to the label named upi.
        /// </summary>
        public static readonly BindableProperty FinUPIIDTextProperty =
         BindableProperty.Create("FinUPIIDText", typeof(string), typeof(MandateListView), "",
             propertyChanged: FinUPIIDTextPropertyChanged);
        public string FinUPIIDText
        {
            get { return (string)GetValue(FinUPIIDTextProperty); }
            set { SetValue(FinUPIIDTextProperty, value); }
        }

        static void FinUPIIDTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinUPIIDTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinUPIIDTextPropertyChanged(string oldValue, string newValue)
        {
            upi.Text = newValue;
        }

        /// <summary>
        /// This property follows the same pattern; its value goes to the label named freq.
        /// </summary>
        public static readonly BindableProperty FinFrequencyTextProperty =
            BindableProperty.Create("FinFrequencyText", typeof(string), typeof(MandateListView), "",
                propertyChanged: FinFrequencyTextPropertyChanged);
        public string FinFrequencyText
        {
            get { return (string)GetValue(FinFrequencyTextProperty); }
            set { SetValue(FinFrequencyTextProperty, value); }
        }

        static void FinFrequencyTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinFrequencyTextPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinFrequencyTextPropertyChanged(string oldValue, string newValue)
        {
            freq.Text = newValue;
        }

        /// <summary>
        /// This property sets the text of the status label, while FinTextColor sets the colour of
        /// that same label, so the two can be bound on their own.
        /// </summary>
        public static readonly BindableProperty FinTransactionStatusProperty =
            BindableProperty.Create("FinTransactionStatus", typeof(string), typeof(MandateListView), "",
                propertyChanged: FinTransactionStatusPropertyChanged);
        public string FinTransactionStatus
        {
            get { return (string)GetValue(FinTransactionStatusProperty); }
            set { SetValue(FinTransactionStatusProperty, value); }
        }

        static void FinTransactionStatusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinTransactionStatusPropertyChanged((string)oldValue, (string)newValue);
        }

        void _FinTransactionStatusPropertyChanged(string oldValue, string newValue)
        {
            status.Text = newValue;
        }
        /// <summary>
        /// The default here is Color.Green rather than an empty value. Setting Green while the
        /// property still holds its default raises no callback, so the status colour stays as the
        /// XAML defines it until a different colour is assigned.
        /// </summary>
        public static readonly BindableProperty FinTextColorProperty =
          BindableProperty.Create("FinTextColor", typeof(Color), typeof(MandateListView), Color.Green,
              propertyChanged: FinTextColorPropertyChanged);
        public Color FinTextColor
        {
            get { return (Color)GetValue(FinTextColorProperty); }
            set { SetValue(FinTextColorProperty, value); }
        }

        static void FinTextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((MandateListView)bindable)._FinTextColorPropertyChanged((Color)oldValue, (Color)newValue);
        }

        void _FinTextColorPropertyChanged(Color oldValue, Color newValue)
        {
            // Only the status label changes colour; the other labels keep their XAML colours.
            status.TextColor = newValue;
        }
    }
}
