using System;
using System.Collections.Generic;
using PrineRo.Model.PublicService.Response;

namespace PrineRo.ObvaTro
{
    // App-wide UPI settings and session state (constants worked out from their callers, App.xaml and the server notes).
    public class FinUPIData
    {
        // flags: plain JSON both ways, no URL token (CONTRACT.md)
        public static bool IsEncryptionEnable = false;
        public static bool IsTokenAuthEnable = false;
        public static bool checkWifiConnection = false;

        // bank
        public static string BankName = "Example Bank UPI";
        public static string BankShortName = "EXB";
        public static string BankDomainName = "@examplebank";
        public static string BankBasicURL = DataService.UpiUrls.BaseUrl;
        public static string txnRefUrl = BankBasicURL;
        public static string applicationid = "com.pellaren.dnsbupi";
        public static string SMSKEY = "PRINERO ";
        public static string MSG_RECEIPENT;
        public static string FinKey = "PrineRoLocalDataKey";
        public static string SQLLiteDBName = "PrineRo.db3";
        public static int PINLength = 6;

        // messages and colours
        public static string msgOK = "OK", msgCancel = "Cancel", msgyes = "Yes", msgNo = "No", TryAgain = "Try Again";
        public static string PrimaryColor = "#00AEEF", EntryTextColor = "#000000";

        // device and payer details sent with payments
        public static string deviceId, imei, imei0, imei1, defaultSimId, ICCIDOne, ICCIDTwo, serverToken;
        public static string Forandroid_appOs = "ANDROID", ForIos_appOs = "IOS";
        public static string appOs = Forandroid_appOs;
        public static string Appversion = "A_1.8";
        public static string appVer { get => Appversion; set => Appversion = value; }
        public static string deviceType = "MOB", ip = "127.0.0.1", location = "India", geoCode = "0.0,0.0";
        public static string CAPABILITY = "5200000200010004000639292929292";
        public static string PERSON = "PERSON", payerCode = "0000", payerSeqNum = "1", ACCOUNT_TYPE = "SAVINGS";
        public static string UPDATE_FLAG = "U";

        // common library calls
        public const string SENDMONEY = "SENDMONEY", GENUPI = "GENUPI", MOBREG = "MOBREG", CHANGEPIN = "CHANGEPIN", BALCALL = "BALCALL";
        public const string SENDMONEY_WITH_VIRTUAL = "SENDMONEY_WITH_VIRTUAL", SENDMONEY_WITH_MOBILE = "SENDMONEY_WITH_MOBILE",
            SENDMONEY_WITH_IFSC = "SENDMONEY_WITH_IFSC", SENDMONEY_WITH_ADHAR = "SENDMONEY_WITH_ADHAR", SENDMONEY_WITH_ADHAR_IIN = "SENDMONEY_WITH_ADHAR_IIN";
        public static string LibCallType, SENDMONEY_TYPE, XmlPayload, ModuleTypeData, RegFormat;
        public static List<CredsAllowed> LibcredAlowed;
        public static bool isALBERIXLibOpened;
        public static UpiRegisteredAccounts Gentaccdata, ValCheckData;
        public static UpiListAccountsDetails Regaccdata;

        // session and user state
        public static string mobileNo, VirtualId, AllVirtualId, payermame, authToken, transactionId, IntentFilterdata, BeneNameCL, SelectedAccount;
        public static string transactionID { get => transactionId; set => transactionId = value; }
        public static string loginName, LastLoginTime, onAppearingchecker, flagchecktokill, FilterOption, virtualidForget, FORGOTPASS;
        public static string loginTime { get => LastLoginTime; set => LastLoginTime = value; }
        public static string PINONE, PINTWO, PINTHREE;
        public static string MandateFlag = "false", MandateListPage = "false", MandatePopFlag = "false";
        public static DateTime setOlderDate;
        public static bool IsAppRegister, IsDual, IsForgotPIN, isQrCodeFilter, smsDeliverd, firsttimelogin, gallerychecker;
    }
}
