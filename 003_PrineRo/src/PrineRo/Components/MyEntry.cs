using Xamarin.Forms;

namespace PrineRo.Components
{
    public class MyEntryOne : Entry
    {
        public MyEntryOne()
        {
            IsPassword = true;
        }
    }

    public class MyEntryThree : Entry
    {
        public MyEntryThree()
        {
           
        }
    }

    public class MyEntryTwo : Entry
    {
        public MyEntryTwo()
        {
          
        }
    }
}
