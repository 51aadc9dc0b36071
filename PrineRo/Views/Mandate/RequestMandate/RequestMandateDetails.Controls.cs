using PrineRo.Components;
using Xamarin.Forms;

namespace PrineRo.Views.Mandate.RequestMandate
{
    public partial class RequestMandateDetails
    {
        // Controls created by the code-built InitializeComponent.
        private Entry creditAcc, vpaPayeeEntry;
        private AbsoluteLayout ErrorLine, ErrorLinep;
        private Label ErrorMessg, ErrorMessgp, lebeltext;
        private ListView creditAccList, vpaPayees_;
        private CheckBox OtherACCheckBox;
        private FinEmailEntry virtualAdd;
        private FinTextEntry payerNameEntry;
        private AmountEntry reqAmnt;
        private NewFinTextEntry reqNote;
        private DatePicker fromdate, todate;
        private Button requestButton;
    }
}
