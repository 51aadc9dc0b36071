/*
 * Date picker whose latest selectable date is eighteen years before its construction.
 */
using System;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public class PastDatePicker : DatePicker
    {
        public PastDatePicker() : base()
        {
            MaximumDate = DateTime.Now.AddYears(-18);
        }
    }
}
