using Xamarin.Forms;

namespace PrineRo.Views.SendMoney
{
    public partial class RequestMoney
    {
        // Cells of the code-built pick lists: one label per item (masked account number / payee name).
        static object CreateCreditAccountCell() => CreateTextCell();
        static object CreateVpaPayeeCell() => CreateTextCell();

        static ViewCell CreateTextCell()
        {
            var itemLabel = new Label { VerticalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center };
            itemLabel.SetBinding(Label.TextProperty, ".");
            return new ViewCell { View = new StackLayout { Spacing = 1, Margin = new Thickness(10, 0, 10, 0), Children = { itemLabel } } };
        }
    }
}
