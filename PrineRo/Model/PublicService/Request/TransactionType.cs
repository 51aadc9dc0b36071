/*
 * Five transaction address kinds, from Vpa at 0 to OnlyAadhar at 4.
 */
namespace PrineRo.Model.PublicService.Request
{
   public enum TransactionType
    {
        Vpa,
        AccountIfsc,
        MobileMmid,
        AadhaarIin,
        OnlyAadhar,

    }
}
