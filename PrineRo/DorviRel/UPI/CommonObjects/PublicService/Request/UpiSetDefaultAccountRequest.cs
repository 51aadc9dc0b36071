/*
 * Plain data holder with five string properties and one integer, with no validation or behaviour.
 */
namespace DorviRel.UPI.CommonObjects.PublicService.Request
{
    public class UpiSetDefaultAccountRequest
    {
        public string VirtualId { get; set; }

        public string MobileNumber { get; set; }

        public string AccountType { get; set; }

        public string AccountNumber { get; set; }
        
        public string Ifsc { get; set; }

        /// <summary>
        /// Defaults to 0 when not set, while the string properties default to null.
        /// </summary>
        public int Status { get; set; }
    }
}
