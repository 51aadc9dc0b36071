namespace PrineRo.Components
{
    // Date-of-birth picker of FinDatePicker (a PastDatePicker) whose text is the picked date in its Format.
    public class DatePic : PastDatePicker
    {
        public override string ToString() => Date.ToString(Format);
    }
}
