namespace DorviRel.UPI.CommonObjects.Enums
{
    // Status numbers of UpiSetDefaultAccountRequest.Status.
    public static class SetDefaultAccountStatus
    {
        public const int InActive = 0, Active = 1;
    }
}
