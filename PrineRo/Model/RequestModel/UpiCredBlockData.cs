/*
 * Holds one credential block: code, ki, type, hmac and the encryptedBase64String payload, all
 * strings.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiCredBlockData
    {
        public string code { get; set; }
        public string ki { get; set; }
        public string type { get; set; }
        public string hmac { get; set; }
        public string encryptedBase64String { get; set; }
    }
}
