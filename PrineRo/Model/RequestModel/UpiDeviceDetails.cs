/*
 * Describes the device side of a request as nine upper-case string fields, from mobile number,
 * geocode and location to OS, app and capability.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiDeviceDetails
    {
        public string MOBILE { get; set; }
        public string GEOCODE { get; set; }
        public string LOCATION { get; set; }
        public string IP { get; set; }
        public string TYPE { get; set; }
        public string ID { get; set; }
        public string OS { get; set; }
        public string APP { get; set; }
        public string CAPABILITY { get; set; }
    }
}
