using PrineRo.Model.RequestModel;

namespace PrineRo.Views.Mandate.Create
{
    // Success page after a mandate update: the mandate details page for an active mandate.
    public class CreateMandateSuccess : CreateMandateSuccessDetails
    {
        public CreateMandateSuccess(UpiMandateList mandateData) : base(mandateData, "Active") { }
    }
}
