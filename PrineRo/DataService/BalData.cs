/*
 * Carries one encrypted credential payload as five strings; Data in Balance.cs has the same
 * members.
 */
namespace PrineRo.DataService
{
    public class BalData
    {
        public string code { get; set; }
        public string ki { get; set; }
        public string type { get; set; }
        public string hmac { get; set; }
        public string encryptedBase64String { get; set; }
    }
}
