/*
 * Defines a tabbed registration page whose layout and child pages are built from its XAML, which
 * is compiled at build time and loaded in the constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterTabbed : TabbedPage
    {
        public RegisterTabbed()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {

            }
            
        }
    }
}
