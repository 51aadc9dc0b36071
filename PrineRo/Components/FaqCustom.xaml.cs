/*
 * An expandable question-and-answer view. Two bindable string properties copy their values
 * straight into the Question and Answer labels through property-changed callbacks. Tapping the
 * question toggles the answer's visibility, swaps the plus/minus marker, and attaches or detaches
 * a slide-down behavior. After each toggle, a one-shot timer asks a parent ViewCell, if there is
 * one, to recompute its size.
 */
using System;
using PrineRo.Behaviors;
using Xamarin.Forms;
using System.Linq;

namespace PrineRo.Components
{
    public partial class FaqCustom : ContentView
    {
        public static readonly BindableProperty FinQuestionTextProperty =
           BindableProperty.Create(nameof(FinQuestionText), typeof(string), typeof(FaqCustom), "", propertyChanged: OnQuestionChanged);
        /// <summary>
        /// The same instance is attached again on every expand.
        /// </summary>
        SlideDownBehavior slideUp = new SlideDownBehavior();
        ExpandStackBehavior expand = new ExpandStackBehavior();

        public FaqCustom()
        {
            InitializeComponent();

        }

        void QuestionTapped(object sender, EventArgs e)
        {
            Answer.IsVisible = !Answer.IsVisible;
            if (Answer.IsVisible)
            {
                PlusMinus.Text = "-";
                Answer.Behaviors.Add(slideUp);
            }
            else
            {
                PlusMinus.Text = "+";
                // Removal matches by type, so only the first SlideDownBehavior found is removed,
                // even if it is not the one held in the field.
                var existingBehavior = Answer.Behaviors.FirstOrDefault(b => b is SlideDownBehavior);
                if (existingBehavior != null)
                {
                    Answer.Behaviors.Remove(existingBehavior);
                }
            }

            // This stuff is a hack for when the larger parent is a viewcell inside a table view 
            var cell = this.Parent as ViewCell;
            // Returning false makes the timer fire only once, after 500 ms. The null-conditional
            // skips the resize when Parent is not a ViewCell.
            Device.StartTimer(new TimeSpan(0, 0, 0, 0, 500), () =>
            {
                cell?.ForceUpdateSize();
                return false;
            });
        }

        public string FinQuestionText
        {
            get => (string)GetValue(FinQuestionTextProperty);
            set => SetValue(FinQuestionTextProperty, value);
        }

        /// <summary>
        /// BindableProperty.Create needs a static callback, so this one casts back to FaqCustom and
        /// forwards to the instance handler. The default empty string never raises it, so the label
        /// keeps its markup text until a different value is set.
        /// </summary>
        static void OnQuestionChanged(BindableObject bindable, object oldValue, object newValue)
            => ((FaqCustom)bindable).OnQuestionChange((string)oldValue, (string)newValue);

        void OnQuestionChange(string oldValue, string newValue)
            => Question.Text = newValue;

        public static readonly BindableProperty FinAnswerTextProperty =
          BindableProperty.Create(nameof(FinAnswerText), typeof(string), typeof(FaqCustom), "", propertyChanged: OnAnswerChanged);

        public string FinAnswerText
        {
            get => (string)GetValue(FinAnswerTextProperty);
            set => SetValue(FinAnswerTextProperty, value);
        }

        /// <summary>
        /// Same static-to-instance forwarding as the question callback, but it fills the Answer
        /// label.
        /// </summary>
        static void OnAnswerChanged(BindableObject bindable, object oldValue, object newValue)
            => ((FaqCustom)bindable).OnAnswerChange((string)oldValue, (string)newValue);

        void OnAnswerChange(string oldValue, string newValue)
            => Answer.Text = newValue;
    }
}
