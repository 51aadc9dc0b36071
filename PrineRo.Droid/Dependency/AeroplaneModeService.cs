/*
 * Reports whether airplane mode is on by reading the global system setting through the application
 * context's content resolver.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using PrineRo.Droid.Dependency;
using PrineRo.Interface;
using Xamarin.Essentials;

namespace PrineRo.Droid.Dependency
{
	public class AeroplaneModeService : IAerplaneMode
	{
		public bool IsAirplaneModeOn()
		{
            // The setting is stored as an integer, and any nonzero value such as 1 counts as on.
            int state = Settings.Global.GetInt(Application.Context.ContentResolver, Settings.Global.AirplaneModeOn);
            return state != 0;
        
        }
    }
}
