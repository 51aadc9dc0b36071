/*
 * Describes one device slot as a SQLite row keyed by slodid, so each slot number maps to at most
 * one stored row.
 */
using SQLite;

namespace PrineRo.Model
{
    public class DeviceInfo
    {
        [PrimaryKey]
        public int slodid { get; set; }

        public string displayName { get; set; }
        public string Iccid { get; set; }
        public long subscriptionid { get; set; }
        public string mobileno { get; set; }
        public string imei { get; set; }
    }
}
