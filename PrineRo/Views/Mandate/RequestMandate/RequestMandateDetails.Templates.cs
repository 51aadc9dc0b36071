/*
 * Builds the row templates for the page's two pick lists, credit accounts and payee addresses.
 * Each template yields a ViewCell whose stack layout holds one label bound to the whole item, and
 * both are built the same way.
 */
using PrineRo.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.Mandate.RequestMandate
{
    public partial class RequestMandateDetails : ContentPage
    {
        // Item layout of the credit account pick list.
        private DataTemplate CreateCreditAccountItemTemplate()
        {
            // The factory runs each time the list needs a new cell, so every row gets its own
            // label and layout instead of sharing one.
            return new DataTemplate(() =>
            {
                var itemLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Path "." binds to the item itself rather than to one of its properties.
                itemLabel.SetBinding(Label.TextProperty, new Binding("."));

                // The 10-unit margin on left and right keeps the text off the cell edges, with top
                // and bottom left at zero.
                var itemLayout = new StackLayout
                {
                    Spacing = 1,
                    Margin = new Thickness(10, 0, 10, 0)
                };
                itemLayout.Children.Add(itemLabel);

                return new ViewCell { View = itemLayout };
            });
        }

        // Item layout of the payee address pick list.
        private DataTemplate CreatePayeeItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var itemLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Built the same way as the credit account label, so either template can be
                // changed without touching the other.
                itemLabel.SetBinding(Label.TextProperty, new Binding("."));

                var itemLayout = new StackLayout
                {
                    Spacing = 1,
                    Margin = new Thickness(10, 0, 10, 0)
                };
                itemLayout.Children.Add(itemLabel);

                return new ViewCell { View = itemLayout };
            });
        }
    }
}
