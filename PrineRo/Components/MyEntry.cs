using Xamarin.Forms;

namespace PrineRo.Components
{
    public class MyEntryOne : Entry
    {
        public MyEntryOne()
        {
            TextChanged += (s, e) => ObvaTro.FinUPIData.PINONE = e.NewTextValue;
            IsPassword = true;
        }
    }

    public class MyEntryThree : Entry
    {
        public MyEntryThree()
        {
            TextChanged += (s, e) => ObvaTro.FinUPIData.PINTHREE = e.NewTextValue;
           
        }
    }

    public class MyEntryTwo : Entry
    {
        public MyEntryTwo()
        {
            TextChanged += (s, e) => ObvaTro.FinUPIData.PINTWO = e.NewTextValue;
          
        }
    }
}
