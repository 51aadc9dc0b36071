/*
 * Handles results that an Android component posts back through a Handler, branching on the result
 * code. Code 1 logs any error text and passes the whole bundle on to the balance-enquiry response
 * handler. Code 2 requests an OTP through the data service, for UPI generation or mobile
 * registration depending on FinUPIData.LibCallType. Any other code, or any exception, hides the
 * loading dialog.
 */
using System;
using System.Text;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Util;
using PrineRo.Model;
using Android.Content;
using PrineRo.Views;
using Debug = System.Diagnostics.Debug;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Android.Telephony;
using Android.Content.Res;
using PrineRo.Services;
using PrineRo.DataService;

using PrineRo.ObvaTro;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using static Android.Telephony.CarrierConfigManager;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Android.Provider;
using Android.Content.PM;
using Org.Json;

using Newtonsoft.Json.Linq;
using Acr.UserDialogs;
using Android.Text.Style;
using System.Diagnostics;
using static Android.Resource;
using PrineRo.Model.RequestModel;
using Xamarin.Essentials;
using static PrineRo.ObvaTro.FinUPIData;
using static System.Net.Mime.MediaTypeNames;
using PrineRo.Droid.Utilities;

namespace PrineRo.Droid.Utilities
{
    public partial class FinHandler : ResultReceiver
    {
        /// <summary>
        /// Backs the OTP requests made for result code 2.
        /// </summary>
        DataServices service = new DataServices(new PrineRo.DataService.RestClient());
        PrineRo.DataService.SMS smsresponse = new PrineRo.DataService.SMS();
        NMPIN mmpinresponse = new NMPIN();
        ATMPIN ATMpinrespons = new ATMPIN();
        MPIN response = new MPIN();
        UpiCredBlockData data = new UpiCredBlockData();
        public FinHandler(Handler handler) : base(handler)
        {
        }
        /// <summary>
        /// Because this is async void, the callback returns to Android at the first await, and the
        /// OTP request finishes later; the surrounding try still catches its exceptions.
        /// </summary>
        protected  async override void OnReceiveResult(int resultCode, Bundle resultData)
        {
            base.OnReceiveResult(resultCode, resultData);
            try
            {

                if (resultCode == 1)
                {
                    Log.Debug("TestFragment", "Got result");
                    // A null or empty "error" string skips the logging, but the bundle is still
                    // forwarded below.
                    var error = resultData.GetString("error");
                    if (error != null && error != "")
                    {
                        Log.Debug("Error :", error);
                        JsonObjectAttribute jsonObjectAttribute = new JsonObjectAttribute(error);
                    }

                    this.onCommonLibraryBalanceEnquiryResponse(resultData);
                }
                else if (resultCode == 2)
                {
                    // The two checks are independent; if LibCallType matches neither constant, no
                    // request is sent and the loading dialog stays up.
                    if (FinUPIData.LibCallType == FinUPIData.GENUPI)
                    {
                        await service.GetUpiOTP(FinUPIData.Gentaccdata);
                    }

                    if (FinUPIData.LibCallType == FinUPIData.MOBREG)
                    {
                        await service.GetOTP(FinUPIData.Regaccdata);
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                // Only the inner exception is written, which is null for exceptions that wrap
                // nothing.
                Console.WriteLine(ex.InnerException);
            }

        }
    }
}
