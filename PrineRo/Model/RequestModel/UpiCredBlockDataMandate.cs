/*
 * Mandate form of credential data, carrying only one encrypted string.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiCredBlockDataMandate
    {
        public string EncryptedBase64String { get; set; }
    }
}
