/*
 * Builds the row template for a payee list on the fund-transfer page: each row is one centred
 * label, padded inside a stack and bound to the whole item. It also holds a shared transfer-mode
 * string.
 */
using PrineRo.MappingHelper;
using PrineRo.MappingResponse;
using PrineRo.MappingService;
using PrineRo.Models.DataModels;
using PrineRo.ServiceController;
using PrineRo.ServiceController.Commands.IMPS_Pay;
using PrineRo.Services;
using PrineRo.Utility;
using PrineRo.Views.HomePage;
using PrineRo.Views.LoginAccess;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FundTransferAccount : ContentPage
    {
        #region VARIABLE DECLARATION SECTION

        /// <summary>
        /// This is static, so one value is shared by every instance of the page. It starts empty.
        /// </summary>
        public static string txnMode = "";

        #endregion VARIABLE DECLARATION SECTION

        #region TEMPLATE SECTION

        private static DataTemplate CreatePayeeItemTemplate()
        {
            // The factory lambda runs once for each cell created from this template.
            return new DataTemplate(() =>
            {
                var payeeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The binding path "." binds to the item itself, so a non-string item shows its
                // ToString text.
                payeeLabel.SetBinding(Label.TextProperty, ".");

                var payeeStack = new StackLayout
                {
                    Spacing = 1d,
                    Margin = new Thickness(10d, 0d, 10d, 0d)
                };
                payeeStack.Children.Add(payeeLabel);

                return new ViewCell { View = payeeStack };
            });
        }

        #endregion TEMPLATE SECTION
    }
}
