namespace PrineRo.ObvaTro
{
    // User messages shown in alerts and toasts.
    public static class FINUPIMSG
    {
        public const string NETWORK_ERROR = "Please check your internet connection and try again.";
        public const string NETWORK = "No internet connection. Please try again.";
        public const string COMMON_ERROR = "Something went wrong. Please try again later.";
        public const string TRYAGAIN = "Unable to process your request. Please try again.";
        public const string MESSAGE = "Message";
        public const string PENDINGAPROVE = "No pending approvals found.";
        public const string ADDEDBEN = "Beneficiary added successfully.";
        public const string CHANGEPIN = "Your PIN has been changed successfully.";
        public const string QRERROR = "Unable to read the QR code. Please try again.";
        public const string TERMANDCONDITION = "Please accept the Terms and Conditions.";
        public const string VALIDANS = "Please enter a valid security answer.";
    }
}
