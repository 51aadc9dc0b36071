/*
 * Platform helpers: asynchronous checksum and encryption returning strings, and scanner data
 * returned as a string dictionary. Also covers device ID and IMEI lookups, clipboard copy, closing
 * the app and updating an intent filter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineRo.Interface
{
    public interface IPlatFormHelper
    {
        Task<string> CalculateChecksum(string  data, string  checksumkey);
        Task<Dictionary<string,string>> getScannerData(string data);

        Task<string> Encrypt(string Plaintext, string RandomKey);
        void CloseApp();
        string Get_DeviceID();
        string imei_get();
        string CopyToClipboard(string data);
        void UpdateIntentFilter();
    }
}
