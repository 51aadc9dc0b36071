/*
 * Event payload carrying a boolean flag plus an optional associated object.
 */
using System;

namespace PrineRo.Helpers
{
    public class BoolEventArgs : EventArgs
    {
        public bool Value { get; set; }
        public object item { get; set; }
    }

}
