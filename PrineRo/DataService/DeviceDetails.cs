/*
 * Declares two plain data holders, one for a payer's identity and one for the payer's device, each
 * made only of settable string properties and a parameterless constructor.
 */
using System;
namespace PrineRo.DataService
{
    public class PayerDetails
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public string SequenceNumber { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Every property stays null until it is set.
        /// </summary>
        public PayerDetails()
        {
        }
    }

    public class PayerDeviceDetails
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

        public PayerDeviceDetails()
        {
        }
    }
}
