/*
 * Shows up to eight text rows in a card, each driven by a one-way bindable string property. When a
 * property changes, its static callback casts the bindable object to the card and hands off to an
 * instance handler. That handler copies the new value into a named label and shows or hides the
 * row's container using FinIvisible. A bound page only has to supply values, because rows with
 * missing or "NA" data hide themselves. The labels and stacks come from the XAML, so they exist
 * only after InitializeComponent has run.
 */
using Plugin.SecureStorage;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedStripedCard : ContentView
	{
		/// <summary>
		/// Xamarin.Forms does not raise propertyChanged for a default value, so with the
		/// empty-string default the name row keeps its XAML visibility until a value is set.
		/// </summary>
		public static readonly BindableProperty NameTextProperty = BindableProperty.Create(
			propertyName: "NameText",
			returnType: typeof(string),
			declaringType: typeof(DetailedStripedCard),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnNameChanged);

		/// <summary>
		/// The value goes to the account row, account_Id and account_stack, through
		/// OnAccTypeChanged.
		/// </summary>
		public static readonly BindableProperty AccTextProperty = BindableProperty.Create(
			propertyName: "AccText",
			returnType: typeof(string),
			declaringType: typeof(DetailedStripedCard),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnAccTypeChanged);



		public static readonly BindableProperty MobileTextProperty = BindableProperty.Create(
			propertyName: "MobileText",
			returnType: typeof(string),
			declaringType: typeof(DetailedStripedCard),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnMobileTextChanged);


		/// <summary>
		/// Same pattern as the other properties: a non-empty value shows iin_stack, and an empty or
		/// "NA" value hides it.
		/// </summary>
		public static readonly BindableProperty IINTextProperty = BindableProperty.Create(
		   propertyName: "IINText",
		   returnType: typeof(string),
		   declaringType: typeof(DetailedStripedCard),
		   defaultValue: "",
		   defaultBindingMode: BindingMode.OneWay,
		   propertyChanged: OnIINTextChanged);



		public static readonly BindableProperty IfscNoTextProperty = BindableProperty.Create(
			propertyName: "IfscNoText",
			returnType: typeof(string),
			declaringType: typeof(DetailedStripedCard),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: IfscNoTextChanged);


		/// <summary>
		/// Feeds mmid_Id and mmid_stack through OnMmidTextChanged.
		/// </summary>
		public static readonly BindableProperty MMIDTextProperty = BindableProperty.Create(
			propertyName: "MMIDText",
			returnType: typeof(string),
			declaringType: typeof(DetailedStripedCard),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnMmidTextChanged);


		/// <summary>
		/// Feeds virtul_Id and virtual_stack through OnPayeeAdrTextTextChanged.
		/// </summary>
		public static readonly BindableProperty PayeeAdrTextProperty = BindableProperty.Create(
		   propertyName: "PayeeAdrText",
		   returnType: typeof(string),
		   declaringType: typeof(DetailedStripedCard),
		   defaultValue: "",
		   defaultBindingMode: BindingMode.OneWay,
		   propertyChanged: OnPayeeAdrTextTextChanged);



		/// <summary>
		/// Feeds adhar_Id and adhar_stack through OnPayeeAadharTextChanged.
		/// </summary>
		public static readonly BindableProperty PayeeAadharTextProperty = BindableProperty.Create(
		   propertyName: "PayeeAadharText",
		   returnType: typeof(string),
		   declaringType: typeof(DetailedStripedCard),
		   defaultValue: "",
		   defaultBindingMode: BindingMode.OneWay,
		   propertyChanged: OnPayeeAadharTextChanged);


		public DetailedStripedCard()
		{
			// Assigns the named elements that every instance change handler writes to, so it must
			// run before any property value reaches the card.
			InitializeComponent();
		}



		
		public string NameText
		{
			get { return (string)GetValue(NameTextProperty); }
			set { SetValue(NameTextProperty, value); }
		}

		/// <summary>
		/// The cast assumes this property is only ever set on a DetailedStripedCard, which is the
		/// type it was declared with.
		/// </summary>
		static void OnNameChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnNameChanged((string)oldValue, (string)newValue);
		}

		void OnNameChanged(string oldValue, string newValue)
		{
			// The label text is set even when the row is about to be hidden, so a hidden label can
			// still hold "NA" or blanks.
			name_Id.Text = newValue;
			name_stack.IsVisible = FinIvisible(newValue);
		}

		public string AccText
		{
			get { return (string)GetValue(AccTextProperty); }
			set { SetValue(AccTextProperty, value); }
		}

		static void OnAccTypeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnAccTypeChanged((string)oldValue, (string)newValue);
		}

		/// <summary>
		/// Changing this handler affects only the account row; each property has its own label and
		/// stack pair.
		/// </summary>
		void OnAccTypeChanged(string oldValue, string newValue)
		{
			account_Id.Text = newValue;
				account_stack.IsVisible = FinIvisible(newValue);
		}


		public string MobileText
		{
			get { return (string)GetValue(MobileTextProperty); }
			set { SetValue(MobileTextProperty, value); }
		}

		static void OnMobileTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnMobileTextChanged((string)oldValue, (string)newValue);
		}

		void OnMobileTextChanged(string oldValue, string newValue)
		{
			// A null value puts null into the label, and FinIvisible then hides the row.
			mobile_Id.Text = newValue;

				mobilestack.IsVisible = FinIvisible(newValue);
			
		}
		
		public string IINText
		{
			get { return (string)GetValue(IINTextProperty); }
			set { SetValue(IINTextProperty, value); }
		}

		static void OnIINTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnIINTextChanged((string)oldValue, (string)newValue);
		}

		void OnIINTextChanged(string oldValue, string newValue)
		{
			iin_Id.Text = newValue;

				iin_stack.IsVisible = FinIvisible(newValue);
		}

		public string IfscNoText
		{
			get { return (string)GetValue(IfscNoTextProperty); }
			set { SetValue(IfscNoTextProperty, value); }
		}

		static void IfscNoTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).IfscNoTextChanged((string)oldValue, (string)newValue);
		}

		/// <summary>
		/// The old value is ignored here, as in every handler; only the new value decides both text
		/// and visibility.
		/// </summary>
		void IfscNoTextChanged(string oldValue, string newValue)
		{
			ifsc_Id.Text = newValue;
			
				ifsc_stack.IsVisible = FinIvisible(newValue);
			
		}

		public string MMIDText
		{
			get { return (string)GetValue(MMIDTextProperty); }
			set { SetValue(MMIDTextProperty, value); }
		}

		static void OnMmidTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnMmidTextChanged((string)oldValue, (string)newValue);
		}

		void OnMmidTextChanged(string oldValue, string newValue)
		{
			mmid_Id.Text = newValue;

				mmid_stack.IsVisible = FinIvisible(newValue);
		}


		public string PayeeAdrText
		{
			get { return (string)GetValue(PayeeAdrTextProperty); }
			set { SetValue(PayeeAdrTextProperty, value); }
		}

		static void OnPayeeAdrTextTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnPayeeAdrTextTextChanged((string)oldValue, (string)newValue);
		}

		void OnPayeeAdrTextTextChanged(string oldValue, string newValue)
		{
			// This handler sets visibility before text, while most others do the reverse; both
			// steps use the same newValue, so the order has no effect.
			virtual_stack.IsVisible = FinIvisible(newValue);
			virtul_Id.Text = newValue;
			
		}

		public string PayeeAadharText
		{
			get { return (string)GetValue(PayeeAadharTextProperty); }
			set { SetValue(PayeeAadharTextProperty, value); }
		} 

		static void OnPayeeAadharTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((DetailedStripedCard)bindable).OnPayeeAadharTextChanged((string)oldValue, (string)newValue);
		}

		void OnPayeeAadharTextChanged(string oldValue, string newValue)
		{
			// Same order as the address row: the stack's visibility first, then the label text.
			adhar_stack.IsVisible = FinIvisible(newValue);
			adhar_Id.Text = newValue;
		}


		/// <summary>
		/// Returns false for null, empty or whitespace-only data, or for exactly "NA". The
		/// comparison is ordinal and case-sensitive, so "na" or "NA " returns true. For example, "
		/// " gives false, "NA" gives false, and "1234" gives true.
		/// </summary>
		public bool FinIvisible(string data)
		{
            if(string.IsNullOrWhiteSpace(data) || data.Equals("NA"))
            {
                return false;
            }
            return true;
		}
	}
}
