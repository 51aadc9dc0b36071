/*
 * Groups UPI library access, app registration, version lookup, intent clearing, and SMS sending
 * and verification. openUPILibray returns a list of UpiCredDetails.
 */
using System.Collections.Generic;
using PrineRo.DataService;
using PrineRo.Model.RequestModel;
using System.Threading.Tasks;
namespace PrineRo.Interface
{
    public interface IClService
    {
        Task<List<UpiCredDetails>> openUPILibray(Salt salt, PyaInfoData accno, string deviceId, string mobileNo);
        Task<bool> upiRegisterApp();
        string GetAppVersion();
        void ClearIntent(string s);
        void SendSMSIntent(string SMSKey, string SMSContent);
        bool SentItemVerification(string number,string content);

    }

}
