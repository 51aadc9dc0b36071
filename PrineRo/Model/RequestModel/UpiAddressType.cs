/*
 * Four UPI address kinds, AADHAAR, ACCOUNT, MOBILE and CARD, numbered 0 to 3.
 */
namespace PrineRo.Model.RequestModel
{
    public enum UpiAddressType
    {
        AADHAAR,
        ACCOUNT,
        MOBILE,
        CARD,

    }
}
