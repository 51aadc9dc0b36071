/*
 * Wraps a Xamarin.Forms Picker so it can be bound through ItemsSource and SelectedItem. A new
 * source rebuilds the shown entries from each item's ToString text. Picking an entry writes its
 * text to SelectedItem, and setting SelectedItem moves the selection to the entry with that text.
 */
using PrineRo.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public class FinPicker : Picker
    {

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(System.Collections.IEnumerable), typeof(FinPicker), null, BindingMode.TwoWay, null, OnItemsSourceChanged);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(string), typeof(FinPicker), "", BindingMode.TwoWay, null, OnSelectedItemChanged);

        public FinPicker()
        {
            SelectedIndexChanged += OnSelectedIndexChanged;
        }

        public System.Collections.IEnumerable ItemsSource
        {
            set { SetValue(ItemsSourceProperty, value); }
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
        }

        public object SelectedItem
        {
            set { SetValue(SelectedItemProperty, value); }
            get { return GetValue(SelectedItemProperty); }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            FinPicker picker = bindable as FinPicker;
            // Clearing first means a new source replaces the entries rather than adding to them; a
            // null source leaves the picker empty.
            picker.Items.Clear();

            if (newvalue != null)
            {
                foreach (object item in (newvalue as System.Collections.IEnumerable))
                    picker.Items.Add(item.ToString());
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            // An index of -1, meaning nothing is chosen, makes SelectedItem null.
            if (SelectedIndex < 0 || SelectedIndex > (Items.Count - 1))
            {
                SelectedItem = null;
            }
            else
            {
                SelectedItem = Items[SelectedIndex];
            }
        }

        private static void OnSelectedItemChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var picker = bindable as FinPicker;
            if (newvalue != null)
            {
                // Matching is by text, so with entries "A" and "B", setting "B" selects index 1. A
                // null value leaves the current selection unchanged.
                picker.SelectedIndex = picker.Items.IndexOf(newvalue as string);
            } 
        }
    }
}
