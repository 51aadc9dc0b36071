using System;

namespace PrineRo.DataService
{
    // Bank server endpoints: BaseUrl (env PRINERO_SERVER_URL) + "upi/" + name.
    public static class UpiUrls
    {
        public static readonly string BaseUrl = Url(Environment.GetEnvironmentVariable("PRINERO_SERVER_URL"));
        static string Url(string s) => string.IsNullOrEmpty(s) ? "http://127.0.0.1:5080/" : s.EndsWith("/") ? s : s + "/";
        static string Upi(string name) => BaseUrl + "upi/" + name;

        public static readonly string AddFavoriteBeneficiary = Upi(nameof(AddFavoriteBeneficiary));
        public static readonly string ChangePspPin = Upi(nameof(ChangePspPin));
        public static readonly string CheckValidateAddressAvailability = Upi(nameof(CheckValidateAddressAvailability));
        public static readonly string DeRegisterUserByAccountNo = Upi(nameof(DeRegisterUserByAccountNo));
        public static readonly string DeRegisterUserByVirtualId = Upi(nameof(DeRegisterUserByVirtualId));
        public static readonly string DeleteFavoriteBeneficiary = Upi(nameof(DeleteFavoriteBeneficiary));
        public static readonly string GetBlockedVirtualAddress = Upi(nameof(GetBlockedVirtualAddress));
        public static readonly string GetComplaintDetails = Upi(nameof(GetComplaintDetails));
        public static readonly string GetComplaintList = Upi(nameof(GetComplaintList));
        public static readonly string GetFAQDetails = Upi(nameof(GetFAQDetails));
        public static readonly string GetFavoriteBeneficiary = Upi(nameof(GetFavoriteBeneficiary));
        public static readonly string GetMobileNumber = Upi(nameof(GetMobileNumber));
        public static readonly string GetPendingCollectMandateRequests = Upi(nameof(GetPendingCollectMandateRequests));
        public static readonly string GetPendingCollectRequests = Upi(nameof(GetPendingCollectRequests));
        public static readonly string GetRegisteredAccount = Upi(nameof(GetRegisteredAccount));
        public static readonly string GetSecurityQuestions = Upi(nameof(GetSecurityQuestions));
        public static readonly string GetSecurityQuestionsForUser = Upi(nameof(GetSecurityQuestionsForUser));
        public static readonly string GetUpiAccountDetailsByUmn = Upi(nameof(GetUpiAccountDetailsByUmn));
        public static readonly string GetUpiBalanceEnquiry = Upi(nameof(GetUpiBalanceEnquiry));
        public static readonly string GetUpiListAccount = Upi(nameof(GetUpiListAccount));
        public static readonly string GetUpiListAccountProvider = Upi(nameof(GetUpiListAccountProvider));
        public static readonly string GetUpiListKeys = Upi(nameof(GetUpiListKeys));
        public static readonly string GetUpiMandateList = Upi(nameof(GetUpiMandateList));
        public static readonly string GetUpiOTP = Upi(nameof(GetUpiOTP));
        public static readonly string GetUpiPayment = Upi(nameof(GetUpiPayment));
        public static readonly string GetUpiPendingMandateList = Upi(nameof(GetUpiPendingMandateList));
        public static readonly string GetUserProfile = Upi(nameof(GetUserProfile));
        public static readonly string InitializeApplication = Upi(nameof(InitializeApplication));
        public static readonly string InitializeDevice = Upi(nameof(InitializeDevice));
        public static readonly string RegisterAccount = Upi(nameof(RegisterAccount));
        public static readonly string RegisterComplaint = Upi(nameof(RegisterComplaint));
        public static readonly string RegisterComplaint_ALBERIX = Upi(nameof(RegisterComplaint_ALBERIX));
        public static readonly string RegisterUser = Upi(nameof(RegisterUser));
        public static readonly string ReqComplaint = Upi(nameof(ReqComplaint));
        public static readonly string RequestBlockCollectFromVirtualId = Upi(nameof(RequestBlockCollectFromVirtualId));
        public static readonly string RequestBlockCollectMandateFromVirtualId = Upi(nameof(RequestBlockCollectMandateFromVirtualId));
        public static readonly string RequestMandate = Upi(nameof(RequestMandate));
        public static readonly string RequestOtp = Upi(nameof(RequestOtp));
        public static readonly string RequestUpiCollect = Upi(nameof(RequestUpiCollect));
        public static readonly string RequestUpiCollectMandate = Upi(nameof(RequestUpiCollectMandate));
        public static readonly string RequestUpiRegisterMobileBanking = Upi(nameof(RequestUpiRegisterMobileBanking));
        public static readonly string RequestUpiSetCredentials = Upi(nameof(RequestUpiSetCredentials));
        public static readonly string RequestUpiValidateAddress = Upi(nameof(RequestUpiValidateAddress));
        public static readonly string ResetPspPin = Upi(nameof(ResetPspPin));
        public static readonly string ResponseUpiCollect = Upi(nameof(ResponseUpiCollect));
        public static readonly string ResponseUpiCollectMandate = Upi(nameof(ResponseUpiCollectMandate));
        public static readonly string SetAccountStatus = Upi(nameof(SetAccountStatus));
        public static readonly string SetDefaultAccount = Upi(nameof(SetDefaultAccount));
        public static readonly string TransactionHistory = Upi(nameof(TransactionHistory));
        public static readonly string TransactionStatus = Upi(nameof(TransactionStatus));
        public static readonly string UnblockVirtualAddress = Upi(nameof(UnblockVirtualAddress));
        public static readonly string UpdateGcmToken = Upi(nameof(UpdateGcmToken));
        public static readonly string UpdateSecurityQuestion = Upi(nameof(UpdateSecurityQuestion));
        public static readonly string UpdateUserProfile = Upi(nameof(UpdateUserProfile));
        public static readonly string ValidateDeviceRegistration = Upi(nameof(ValidateDeviceRegistration));
        public static readonly string ValidateLogin = Upi(nameof(ValidateLogin));
        public static readonly string ValidateSecurityAnswer = Upi(nameof(ValidateSecurityAnswer));
        public static readonly string ValidateTransactionAmountByVPA = Upi(nameof(ValidateTransactionAmountByVPA));
        public static readonly string ValidateUserRegistration = Upi(nameof(ValidateUserRegistration));
    }
}
