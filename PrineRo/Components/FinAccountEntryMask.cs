/*
 * Wraps a numeric Xamarin.Forms entry for account numbers, with a caption label, an error line and
 * an outer stack. Each keystroke goes through FinEntry_TextChanged, which drops dots, cuts the
 * text to 20 characters and, when IsMandatory is set, checks for 10 to 20 digits, updating IsValid
 * and the error line. Each bindable property uses a static callback that casts the bindable and
 * forwards to an instance handler, which pushes the value into a child view. FinEntryText and
 * finEntry.Text feed each other: the handler writes FinEntryText, and its callback writes the
 * value back into the entry. Each keystroke also stamps the current time into shared static
 * FinUPIData.
 */
using PrineRo.ObvaTro;
using Xamarin.Forms;

namespace PrineRo.Components
{
	public partial class FinAccountEntryMask : ContentView
	{
		/// <summary>
		/// Hooks TextChanged only after InitializeComponent, because finEntry exists only once the
		/// layout is built.
		/// </summary>
		public FinAccountEntryMask()
		{
			InitializeComponent();
			finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
			finEntry.Keyboard = Keyboard.Numeric;
			finEntry.TextChanged += FinEntry_TextChanged;
		}
		/// <summary>
		/// Starts true, so a field that is not mandatory counts as valid with no input; turning
		/// IsMandatory on sets it false until valid digits are typed.
		/// </summary>
		bool _isValid = true;

		public bool IsValid { get => _isValid; set => _isValid = value; }

		/// <summary>
		/// Add-only hook: assigning a handler subscribes it to the entry's Completed event, and
		/// reading the property gives null.
		/// </summary>
		public System.EventHandler CompletedChanged
		{
			get => null;
			set => finEntry.Completed += value;
		}
		private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Records the time of the latest keystroke in shared static state, including when the
			// text is cleared.
			FinUPIData.setOlderDate = System.DateTime.Now;
			// The caption is made transparent rather than hidden while the entry is empty, so the
			// layout does not shift as the first character is typed.
			if (string.IsNullOrEmpty(e.NewTextValue))
			{
				myLabel.TextColor = Color.Transparent;
			}
			else
			{
				myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
			}
			// Writing FinEntryText runs OnTextChanged, which puts the value back into the entry;
			// that is how the checks below change what the user sees.
			FinEntryText = e.NewTextValue;
			// Rejects a dot by restoring the previous text: old "123", new "123." gives "123" back
			// in the entry.
			if (FinEntryText != null && FinEntryText.Contains("."))
			{
				FinEntryText = e.OldTextValue;
			}
			if (!string.IsNullOrEmpty(FinEntryText))
			{
				// Measures the raw new text, so pasting 25 digits keeps the first 20.
				if (e.NewTextValue.Length > 20)
				{
					FinEntryText = e.NewTextValue.Substring(0, 20);
				}
				if (IsMandatory)
				{
					// Accepts only digits, 10 to 20 of them: "123456789" (9 digits) shows the
					// error, "1234567890" clears it.
					if (System.Text.RegularExpressions.Regex.IsMatch(FinEntryText, $"^[0-9]{{10,20}}$") || FinEntryText.Length == 0)
					{
						ErrorLine.IsVisible = false;
						IsValid = true;
					}
					else
					{
						FinErrorText = "Please Enter Valid Account Number";
						ErrorLine.IsVisible = true;
						IsValid = false;
					}
				}
			}
			else
			{
				// Clearing the entry hides any error, so an empty mandatory field shows no
				// message, though IsValid keeps its last value.
				ErrorLine.IsVisible = false;
			}
		}
		public static readonly BindableProperty _labelText = BindableProperty.Create(nameof(FinLabelText), typeof(string), typeof(FinAccountEntryMask), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnLabelChanged, defaultValue: "");
		public string FinLabelText
		{
			get { return (string)GetValue(_labelText); }
			set { SetValue(_labelText, value); }
		}
		static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnlablChanged((string)oldValue, (string)newValue);
		}
		/// <summary>
		/// Shows the caption only when it has text.
		/// </summary>
		void OnlablChanged(string oldValue, string newValue)
		{
			myLabel.Text = newValue;
			if (string.IsNullOrEmpty(newValue))
				myLabel.IsVisible = false;
			else
				myLabel.IsVisible = true;
		}

		public static readonly BindableProperty FinPlaceholderProperty =
		   BindableProperty.Create(nameof(FinPlaceholder), typeof(string), typeof(FinAccountEntryMask), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnPointSizeChanged, defaultValue: "Enter Placeholder");
		public string FinPlaceholder
		{
			get { return (string)GetValue(FinPlaceholderProperty); }
			set { SetValue(FinPlaceholderProperty, value); }
		}
		static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
		}
		/// <summary>
		/// Despite its name, this handler sets the entry's placeholder.
		/// </summary>
		void OnPointSizeChanged(string oldValue, string newValue)
		{
			finEntry.Placeholder = newValue;
		}

		public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(nameof(FinEntryText), typeof(string), typeof(FinAccountEntryMask), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnEntryChanged);
		public string FinEntryText
		{
			get { return (string)GetValue(FinEntryTextProperty); }
			set { SetValue(FinEntryTextProperty, value); }
		}
		static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnTextChanged((string)oldValue, (string)newValue);
		}
		/// <summary>
		/// Setting FinEntryText to the value it already holds raises no further change, so this
		/// write does not loop; the color reset overrides any FinTextColor set earlier.
		/// </summary>
		void OnTextChanged(string oldValue, string newValue)
		{
			finEntry.Text = newValue;
			FinEntryText = newValue;
			finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
		}

		public static readonly BindableProperty _isMandatory = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(FinAccountEntryMask), default(bool), BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
		public bool IsMandatory
		{
			get { return (bool)GetValue(_isMandatory); }
			set { SetValue(_isMandatory, value); }
		}
		static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
		}
		/// <summary>
		/// Becoming mandatory marks the field invalid at once; becoming optional marks it valid.
		/// </summary>
		void OnMandatoryChanged(bool oldValue, bool newValue)
		{
			IsValid = !newValue;
		}

		public static readonly BindableProperty _textColor = BindableProperty.Create(nameof(FinTextColor), typeof(Color), typeof(FinAccountEntryMask), default(Color), BindingMode.TwoWay, propertyChanged: OnTextColor);
		public Color FinTextColor
		{
			get { return (Color)GetValue(_textColor); }
			set { SetValue(_textColor, value); }
		}
		static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnTextColor((Color)oldValue, (Color)newValue);
		}
		void OnTextColor(Color oldValue, Color newValue)
		{
			finEntry.TextColor = newValue;
		}

		public static readonly BindableProperty _errorText = BindableProperty.Create(nameof(FinErrorText), typeof(string), typeof(FinAccountEntryMask), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnErrorChanged, defaultValue: "");
		public string FinErrorText
		{
			get { return (string)GetValue(_errorText); }
			set { SetValue(_errorText, value); }
		}
		static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnerrorChanged((string)oldValue, (string)newValue);
		}
		/// <summary>
		/// Every change of error text also moves focus to the entry, including when FinIsValid
		/// clears the message.
		/// </summary>
		void OnerrorChanged(string oldValue, string newValue)
		{
			ErrorMessg.Text = newValue;
			finEntry.Focus();
		}

		public static readonly BindableProperty _validText = BindableProperty.Create(nameof(FinIsValid), typeof(bool), typeof(FinAccountEntryMask), default(bool), BindingMode.TwoWay, propertyChanged: OnIsValidChanged);
		public bool FinIsValid
		{
			get { return (bool)GetValue(_validText); }
			set { SetValue(_validText, value); }
		}
		static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
		}
		/// <summary>
		/// A true value shows the error line with a generic prompt; false hides it and empties the
		/// message, which in turn focuses the entry through OnerrorChanged(string, string).
		/// </summary>
		public void OnerrorChanged(bool oldValue, bool newValue)
		{
			if (newValue)
			{
				ErrorLine.IsVisible = true;
				FinErrorText = "Please Enter Something";
			}
			else
			{
				ErrorLine.IsVisible = false;
				FinErrorText = "";
			}
		}

		public static readonly BindableProperty _enabledProperty = BindableProperty.Create(nameof(FinIsEnabled), typeof(bool), typeof(FinAccountEntryMask), true, BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
		public bool FinIsEnabled
		{
			get { return (bool)GetValue(_enabledProperty); }
			set { SetValue(_enabledProperty, value); }
		}
		static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
		}
		/// <summary>
		/// Only the inner entry is enabled or disabled; the caption and error line stay as they
		/// are.
		/// </summary>
		void OnenabledChanged(bool oldValue, bool newValue)
		{
			if (newValue)
				finEntry.IsEnabled = true;
			else
				finEntry.IsEnabled = false;
		}

		public static readonly BindableProperty _focusText = BindableProperty.Create(nameof(FinFocus), typeof(bool), typeof(FinAccountEntryMask), false, BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);
		public bool FinFocus
		{
			get { return (bool)GetValue(_focusText); }
			set { SetValue(_focusText, value); }
		}
		static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
		}
		/// <summary>
		/// Lets a binding move focus into or out of the entry; the callback runs only when the
		/// bound value actually changes.
		/// </summary>
		void OnfocusChanged(bool oldValue, bool newValue)
		{
			if (newValue)
				finEntry.Focus();
			else
				finEntry.Unfocus();
		}

		public static readonly BindableProperty _checkedProperty = BindableProperty.Create(nameof(FinIsChecked), typeof(bool), typeof(FinAccountEntryMask), true, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);
		public bool FinIsChecked
		{
			get { return (bool)GetValue(_checkedProperty); }
			set { SetValue(_checkedProperty, value); }
		}
		static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OncheckedChanged((bool)oldValue, (bool)newValue);
		}
		/// <summary>
		/// Only a false value acts, hiding the error line; setting true does not bring it back.
		/// </summary>
		void OncheckedChanged(bool oldValue, bool newValue)
		{
			if (!newValue)
				ErrorLine.IsVisible = false;
		}

		public static readonly BindableProperty _visibleProperty = BindableProperty.Create(nameof(FinIsVisible), typeof(bool), typeof(FinAccountEntryMask), true, BindingMode.TwoWay, propertyChanged: OnIsVisibleChanged);
		public bool FinIsVisible
		{
			get { return (bool)GetValue(_visibleProperty); }
			set { SetValue(_visibleProperty, value); }
		}
		static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((FinAccountEntryMask)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
		}
		/// <summary>
		/// Hides or shows the whole MainStack, caption and error line included.
		/// </summary>
		void OnvisibleChanged(bool oldValue, bool newValue)
		{
			if (newValue)
				MainStack.IsVisible = true;
			else
				MainStack.IsVisible = false;
		}
	}
}
