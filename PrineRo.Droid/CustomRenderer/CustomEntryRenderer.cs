/*
 * Registers a renderer for the Forms Entry type that clears the keyboard input type and the
 * background, and shows the text masked. The masking comes from a transformation method whose
 * output wraps the original text, keeping its length but answering '*' for every character read
 * through CharAt.
 */
using Android.Text;
using Android.Text.Method;
using Android.Views;
using PrineRo.Droid.CustomRenderer;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(Entry), typeof(BlindEntryRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class BlindEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                // InputTypes.Null sets no text input class on the native EditText.
                Control.InputType = InputTypes.Null;
                Control?.SetBackgroundColor(Android.Graphics.Color.Transparent);
                // The mask is applied at display time only; the Entry's own Text value is left as
                // typed.
                Control.TransformationMethod = new HiddenPasswordTransformationMethod();
            }
        }
    }

    internal class HiddenPasswordTransformationMethod : PasswordTransformationMethod, ITransformationMethod
    {
        public override Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source,
                                                                                    View view)
        {
            return new PasswordCharSequence(source);
        }
    }
    internal class PasswordCharSequence : Java.Lang.Object, Java.Lang.ICharSequence
    {
        Java.Lang.ICharSequence _source;

        public PasswordCharSequence(Java.Lang.ICharSequence source)
        {
            _source = source;
        }

        public char CharAt(int index)
        {
            // Only this member masks; the index is ignored, so any position reads as '*'.
            return '*';
        }

        public int Length()
        {
            // Reporting the source length makes the view draw one '*' per typed character, e.g.
            // "abc" shows as "***".
            return _source.Length();
        }

        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end)
        {
            return _source.SubSequenceFormatted(start, end); // Return default
        }

        public IEnumerator<char> GetEnumerator()
        {
            return ((IEnumerable<char>)_source).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<char>)_source).GetEnumerator();
        }
    }
}
