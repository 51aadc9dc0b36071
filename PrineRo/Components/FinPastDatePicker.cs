namespace PrineRo.Components
{
    // FinDatePicker (past dates only, through its DatePic) with the FinLabelText name the registration page sets.
    public class FinPastDatePicker : FinDatePicker
    {
        public string FinLabelText { get => LabelText; set => LabelText = value; }
    }
}
