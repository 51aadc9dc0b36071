using Xamarin.Forms;

namespace PrineRo.Views.Mandate.RequestMandate
{
    public partial class RequestMandateDetails
    {
        // Cell factories of the code-built InitializeComponent, taken from the item templates of this page.
        class CreditAccountTemplateLoader
        {
            public RequestMandateDetails root;
            public object LoadDataTemplate() => root.CreateCreditAccountItemTemplate().CreateContent();
        }

        class PayeeTemplateLoader
        {
            public RequestMandateDetails root;
            public object LoadDataTemplate() => root.CreatePayeeItemTemplate().CreateContent();
        }
    }
}
