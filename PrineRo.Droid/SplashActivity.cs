using Android.App;
using Android.OS;

namespace PrineRo.Droid
{
    // Launcher activity: starts MainActivity (also the target of act_intent) and finishes.
    [Activity(Name = "com.pellaren.dnsbupi.SplashActivity", Label = "@string/app_name", Icon = "@drawable/applogo", Theme = "@style/AppTheme.NoTheme", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
