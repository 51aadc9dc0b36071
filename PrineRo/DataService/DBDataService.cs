/*
 * Asks the server, through the injected REST client's token-carrying post, for the mobile number
 * bound to a device binding GUID, sending the app version along and returning the reply as a
 * string.
 */
using System;
using System.Threading.Tasks;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;

namespace PrineRo.DataService
{
    public class DBDataService
    {
        DBRestClient restclient;

        public DBDataService(DBRestClient client)
        {
           restclient = client;
        }

        public async Task<String> GetMobileNumber(String GuidNum)
        {
            String _Value = "";
            // Any exception from the post or from ToString is swallowed, so callers get an empty
            // string on failure.
            try
            {
                var request = new UpiGetMobileNumberRequest();
                request.DeviceBindingGuid = GuidNum;
                request.AppVersion = PrineRo.ObvaTro.FinUPIData.Appversion;

               String s = JsonConvert.SerializeObject(request);
                _Value  = (await restclient.withtokenPostAsync<String>(UpiUrls.GetMobileNumber,request)).ToString();
            }
            catch (Exception)
            {
            }
            return _Value;

        }

    }
}
