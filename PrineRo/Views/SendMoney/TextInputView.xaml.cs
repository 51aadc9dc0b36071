/*
 * Shows a Xamarin.Forms prompt for one line of text. The constructor fills the title, placeholder,
 * button captions and both validation labels from its arguments, then wires the two buttons and
 * the entry. Each edit copies the entry text into TextInputResult and re-enables the close button.
 * Each button disables itself and raises its own handler with this view as sender. Two bindable
 * booleans show or hide the two validation labels.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextInputView : ContentView

    {
        /// <summary>
        /// The callback runs only when the value changes, so until the first change ValidationLabel
        /// keeps the visibility it had after InitializeComponent.
        /// </summary>
        public static readonly BindableProperty IsValidationLabelVisibleProperty =
BindableProperty.Create("IsValidationLabelVisible",
                        typeof(bool),
                        typeof(TextInputView),
                        false,
                        propertyChanged: (bindable, value, newValue) =>
                        {
                            if ((bool)newValue)
                            {
                                ((TextInputView)bindable).ValidationLabel.IsVisible = true;
                            }
                            else
                            {
                                ((TextInputView)bindable).ValidationLabel.IsVisible = false;
                            }
                        });

        /// <summary>
        /// Same pattern for ValidationLabelTwo, registered under the name
        /// "IsValidationLabelVisibleTwo", which matches the wrapper property below.
        /// </summary>
        public static readonly BindableProperty IsValidationLabelVisiblePropertyTwo =
BindableProperty.Create("IsValidationLabelVisibleTwo",
                        typeof(bool),
                        typeof(TextInputView),
                        false,
                        propertyChanged: (bindable, value, newValue) =>
                        {
                            if ((bool)newValue)
                            {
                                ((TextInputView)bindable).ValidationLabelTwo.IsVisible = true;
                            }
                            else
                            {
                                ((TextInputView)bindable).ValidationLabelTwo.IsVisible = false;
                            }
                        });

        public EventHandler CloseButtonEventHandler { get; set; }
        public EventHandler cancelButtonEventHandler { get; set; }
        /// <summary>
        /// Stays null until the first text change, then holds the latest entry text.
        /// </summary>
        public string TextInputResult { get; set; }

        public bool IsValidationLabelVisible
        {
            get { return (bool)GetValue(IsValidationLabelVisibleProperty); }
            set { SetValue(IsValidationLabelVisibleProperty, value); }
        }

        public bool IsValidationLabelVisibleTwo
        {
            get { return (bool)GetValue(IsValidationLabelVisiblePropertyTwo); }
            set { SetValue(IsValidationLabelVisiblePropertyTwo, value); }
        }

        public TextInputView(string titleText, string placeHolderText, string closeButtonText, string cancelButtonText, string validationLabelText)
        {
            InitializeComponent();
            TitleLabel.Text = titleText;
            InputEntry.Placeholder = placeHolderText;
            CloseButton.Text = closeButtonText;
            cancelButton.Text = cancelButtonText;
            ValidationLabel.Text = validationLabelText;
            // Both labels get the same message.
            ValidationLabelTwo.Text = validationLabelText;

            CloseButton.Clicked += CloseButton_Clicked;
            cancelButton.Clicked += CancelButton_Clicked;

            InputEntry.TextChanged += InputEntry_TextChanged;
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Blocks repeat taps; nothing in this view enables the cancel button again.
            cancelButton.IsEnabled = false;
            cancelButtonEventHandler?.Invoke(this, e);
        }
        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            // Blocks repeat taps until the next edit in the entry enables the button again.
            CloseButton.IsEnabled = false;
            CloseButtonEventHandler?.Invoke(this, e);
        }

        private void InputEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextInputResult = InputEntry.Text;
            // Any edit re-enables close, even one that clears the entry to empty, since the text
            // is not checked here.
            CloseButton.IsEnabled = true;
        }
    }
}
