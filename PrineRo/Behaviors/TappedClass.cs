/*
 * Pairs a Title string with a Label string. One static collection of three entries is shared
 * across the app, and because it is observable, its changes raise notifications for bindings.
 */
using System;
using System.Collections.ObjectModel;

namespace PrineRo.Behaviors
{
   internal class TappedClass
    {
        public String Title { get; set; }
        public String Label { get; set; }
        public static ObservableCollection<TappedClass> obj = new ObservableCollection<TappedClass>
        {
            new TappedClass {Title="",Label="" },
            new TappedClass {Title="",Label=""},
             new TappedClass {Title="",Label=""},
        };
    }
}
