/*
 * Maps a registration format code to UpiMobileRegestrationFormat: "FORMA1" or "1" give FORMAT1,
 * "FORMAT2" or "2" give FORMAT2, and any other value, null included, falls back to FORMAT1 through
 * the default case.
 */
using PrineRo.DataService;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model;
using Plugin.SecureStorage;
using PrineRo.Model.RequestModel;

namespace PrineRo.ViewModel
{
    public class CommonFunction
    {
        public static UpiMobileRegestrationFormat GetMobileRegistrationFormat(string format)
        {
            switch (format)
            {

                case "FORMA1":
                case "1":
                    return UpiMobileRegestrationFormat.FORMAT1;
                case "FORMAT2":
                case "2":
                    return UpiMobileRegestrationFormat.FORMAT2;

                default:
                    return UpiMobileRegestrationFormat.FORMAT1;
            }
        }
       
    }
}
