/*
 * Pairs a menu title and icon source with a target type stored as System.Type.
 */
using System;

namespace PrineRo.Models.MasterPageModels
{
    public class MasterPageItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
    }
}
