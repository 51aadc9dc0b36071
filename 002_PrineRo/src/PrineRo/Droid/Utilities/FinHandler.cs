using System;
using System.Text;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using PrineRo.Graph_QL;
using Android.Util;
using PrineRo.Model;
using Android.Content;
using PrineRo.Views;
using Debug = System.Diagnostics.Debug;
using Com.Loopj.Android.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using PrineRo.ResponseModel;
using Android.Telephony;
using Android.Content.Res;
using PrineRo.Services;
using PrineRo.Behaviours;
using PrineRo.DataService;

using PrineRo.Utilities;
using PrineRo.ObvaTro;
using PrineRo.ObvaTro.AdharPay;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using static Android.Telephony.CarrierConfigManager;
using Plugin.Media.Abstractions;
using Plugin.Media;
using PrineRo.DataService.DataDecoder.Decoder;
using SimpleHmmac_Sha256;
using Android.Provider;
using Android.Content.PM;
using PrineRo.Model.Idfc;
using PrineRo.Activity.Idfc;
using Com.Ezetap.Service;
using PrineRo.ResponseModelIdfc;
using Org.Json;

using Newtonsoft.Json.Linq;
using PrineRo.TrasparentLayer;
using Acr.UserDialogs;
using Android.Text.Style;
using System.Diagnostics;
using static Android.Resource;
using PrineRo.Model.RequestModel;
using Com.Indopay.Commonlibrary;
using PrineRo.Model.ResponseModel;
using Xamarin.Essentials;
using Com.Hypto.Kur.Upilibrary;
using static PrineRo.ObvaTro.FinUPIData;
using Com.Niobepay.Paybylib;
using static System.Net.Mime.MediaTypeNames;
using static PrineRo.Utilities.Constants;
using PrineRo.Utilities.ATMPosFragments;
using PrineRo.Droid.Utilities;

namespace PrineRo.Droid.Utilities
{
    public partial class FinHandler : ResultReceiver
    {
        DataServices service = new DataServices(new PrineRo.DataService.RestClient());
        PrineRo.DataService.SMS smsresponse = new PrineRo.DataService.SMS();
        NMPIN mmpinresponse = new NMPIN();
        ATMPIN ATMpinrespons = new ATMPIN();
        MPIN response = new MPIN();
        UpiCredBlockData data = new UpiCredBlockData();
        public FinHandler(Handler handler) : base(handler)
        {
        }
        protected  async override void OnReceiveResult(int resultCode, Bundle resultData)
        {
            base.OnReceiveResult(resultCode, resultData);
            try
            {

                if (resultCode == 1)
                {
                    Log.Debug("TestFragment", "Got result");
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
                Console.WriteLine(ex.InnerException);
            }

        }
    }
}
