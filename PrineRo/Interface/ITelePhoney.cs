/*
 * Reads the SIM 1 and SIM 2 strings and checks for dual SIM and for any SIM. Also sends an SMS
 * through a named carrier and collects a list of DeviceInfo.
 */
using PrineRo.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineRo.Interface
{
    public interface ITelePhoney
    {
        string Get_SIM1();
        string Get_SIM2();
        bool CheckIsDual();
        bool CheckSimExists();
        Task<bool> SendSMS(string CarrierDisplayName, string phoneNumber, string text);
        Task<List<DeviceInfo>> SimCollecInfo();
    }
}
