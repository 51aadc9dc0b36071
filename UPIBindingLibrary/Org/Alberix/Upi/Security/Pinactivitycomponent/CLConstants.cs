/*
 * Exposes a Java class of fixed values to .NET code that drives a UPI PIN-capture component. The
 * values cover intent input and output keys, credential types and subtypes, "L" error codes paired
 * with message-resource keys, salt field names, vault and shared-preference keys, screen labels
 * and SSL warning texts. Most members are C# const strings, so the compiler copies their values
 * into every calling assembly, and editing one here changes neither the Java class nor code
 * already built against it. FieldLitePayFlow and FieldLoadMoneyFlow are the exceptions: they read
 * Java static Integer fields through JNI each time they are accessed. All JNI access goes through
 * the single static _members instance declared at the end of the class. Error codes and message
 * keys pair by number, so ErrorCodeMissing "L06" goes with ErrorMsgCodeMissing "l06.message".
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Org.Alberix.Upi.Security.Pinactivitycomponent
{
	// Metadata.xml XPath class reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']"
	[global::Android.Runtime.Register("org/alberix/upi/security/pinactivitycomponent/CLConstants", DoNotGenerateAcw = true)]
	public class CLConstants : global::Java.Lang.Object
	{


		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ACCOUNT_BALANCE_FIELD']"
		[Register("ACCOUNT_BALANCE_FIELD")]
		public const string AccountBalanceField = (string)"BAL";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ACTION_HIDE']"
		[Register("ACTION_HIDE")]
		public const string ActionHide = (string)"HIDE";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ACTION_SHOW']"
		[Register("ACTION_SHOW")]
		public const string ActionShow = (string)"SHOW";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='AES_KEY_VAULT_KEY']"
		[Register("AES_KEY_VAULT_KEY")]
		public const string AesKeyVaultKey = (string)"AES";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='APPLICATION_TRANSACTION_COUNTER_FIELD']"
		[Register("APPLICATION_TRANSACTION_COUNTER_FIELD")]
		public const string ApplicationTransactionCounterField = (string)"ATC";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ARQC_VERSION']"
		[Register("ARQC_VERSION")]
		public const string ArqcVersion = (string)"1.0";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ASSET_FILE_PATH']"
		[Register("ASSET_FILE_PATH")]
		public const string AssetFilePath = (string)"alberix/";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CERTIFICATE_SUBJECT']"
		[Register("CERTIFICATE_SUBJECT")]
		public const string CertificateSubject = (string)"CN=ALBERIX_CERT";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CLIENT_RISK_RULES']"
		[Register("CLIENT_RISK_RULES")]
		public const string ClientRiskRules = (string)"clientRiskRules";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CLIENT_RISK_RULES_VAULT_KEY']"
		[Register("CLIENT_RISK_RULES_VAULT_KEY")]
		public const string ClientRiskRulesVaultKey = (string)"ClientRiskRules";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CL_MESSAGES']"
		[Register("CL_MESSAGES")]
		public const string ClMessages = (string)"cl-messages";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CL_PROPERTIES']"
		[Register("CL_PROPERTIES")]
		public const string ClProperties = (string)"cl-app.properties";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CL_VERSION']"
		[Register("CL_VERSION")]
		public const string ClVersion = (string)"2.3-v1.8";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_AADHAAR_RESEND_OTP_LIMIT']"
		[Register("CONFIGURATION_AADHAAR_RESEND_OTP_LIMIT")]
		public const string ConfigurationAadhaarResendOtpLimit = (string)"aadhaarResendOTPLimit";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_BANK_RESEND_OTP_LIMIT']"
		[Register("CONFIGURATION_BANK_RESEND_OTP_LIMIT")]
		public const string ConfigurationBankResendOtpLimit = (string)"issuerResendOTPLimit";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_CAPTURE_CARD_DETAILS']"
		[Register("CONFIGURATION_CAPTURE_CARD_DETAILS")]
		public const string ConfigurationCaptureCardDetails = (string)"captureCardDetails";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_FORGOT_UPIPIN']"
		[Register("CONFIGURATION_FORGOT_UPIPIN")]
		public const string ConfigurationForgotUpipin = (string)"forgotUpiPINEnabled";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_PAYER_BANKNAME']"
		[Register("CONFIGURATION_PAYER_BANKNAME")]
		public const string ConfigurationPayerBankname = (string)"payerBankName";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_RESEND_AADHAAR_OTP_FEATURE']"
		[Register("CONFIGURATION_RESEND_AADHAAR_OTP_FEATURE")]
		public const string ConfigurationResendAadhaarOtpFeature = (string)"resendAadhaarOTPFeature";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_RESEND_BANK_OTP_FEATURE']"
		[Register("CONFIGURATION_RESEND_BANK_OTP_FEATURE")]
		public const string ConfigurationResendBankOtpFeature = (string)"resendIssuerOTPFeature";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_RESEND_OTP_FEATURE']"
		[Register("CONFIGURATION_RESEND_OTP_FEATURE")]
		public const string ConfigurationResendOtpFeature = (string)"resendOTPFeature";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CONFIGURATION_RESEND_OTP_LIMIT']"
		[Register("CONFIGURATION_RESEND_OTP_LIMIT")]
		public const string ConfigurationResendOtpLimit = (string)"resendOTPLimit";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_AADHAAR']"
		[Register("CREDTYPE_AADHAAR")]
		public const string CredtypeAadhaar = (string)"AADHAAR";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_ATM']"
		[Register("CREDTYPE_ATM")]
		public const string CredtypeAtm = (string)"ATM";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_ATMPIN']"
		[Register("CREDTYPE_ATMPIN")]
		public const string CredtypeAtmpin = (string)"ATMPIN";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_DEBIT']"
		[Register("CREDTYPE_DEBIT")]
		public const string CredtypeDebit = (string)"CARDDETAILS";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_DEBIT_DLENGTH']"
		[Register("CREDTYPE_DEBIT_DLENGTH")]
		public const string CredtypeDebitDlength = (string)"6";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_DEBIT_NUM']"
		[Register("CREDTYPE_DEBIT_NUM")]
		public const string CredtypeDebitNum = (string)"NUM";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_DEBIT_TYPE']"
		[Register("CREDTYPE_DEBIT_TYPE")]
		public const string CredtypeDebitType = (string)"CARD";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_EMAIL']"
		[Register("CREDTYPE_EMAIL")]
		public const string CredtypeEmail = (string)"EMAIL";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_HOTP']"
		[Register("CREDTYPE_HOTP")]
		public const string CredtypeHotp = (string)"HOTP";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_IDENTITY']"
		[Register("CREDTYPE_IDENTITY")]
		public const string CredtypeIdentity = (string)"IDENTITY";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_MPIN']"
		[Register("CREDTYPE_MPIN")]
		public const string CredtypeMpin = (string)"MPIN";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_NMPIN']"
		[Register("CREDTYPE_NMPIN")]
		public const string CredtypeNmpin = (string)"NMPIN";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_OTP']"
		[Register("CREDTYPE_OTP")]
		public const string CredtypeOtp = (string)"OTP";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_OTP_SUBTYPES']"
		[Register("CREDTYPE_OTP_SUBTYPES")]
		public const string CredtypeOtpSubtypes = (string)"OTP|SMS|HOTP|TOTP";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_PIN']"
		[Register("CREDTYPE_PIN")]
		public const string CredtypePin = (string)"PIN";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_SIGNATURE']"
		[Register("CREDTYPE_SIGNATURE")]
		public const string CredtypeSignature = (string)"SIGNATURE";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_SMS']"
		[Register("CREDTYPE_SMS")]
		public const string CredtypeSms = (string)"SMS";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CREDTYPE_TOTP']"
		[Register("CREDTYPE_TOTP")]
		public const string CredtypeTotp = (string)"TOTP";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_DTYPE']"
		[Register("CRED_DTYPE")]
		public const string CredDtype = (string)"NUM|ALPH";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_CHANGEMPIN']"
		[Register("CRED_SUB_TYPE_CHANGEMPIN")]
		public const string CredSubTypeChangempin = (string)"changeMpin";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_COLLECT']"
		[Register("CRED_SUB_TYPE_COLLECT")]
		public const string CredSubTypeCollect = (string)"collect";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_MANDATE_CREATE']"
		[Register("CRED_SUB_TYPE_MANDATE_CREATE")]
		public const string CredSubTypeMandateCreate = (string)"create";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_MANDATE_MODIFY']"
		[Register("CRED_SUB_TYPE_MANDATE_MODIFY")]
		public const string CredSubTypeMandateModify = (string)"modify";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_MANDATE_PAUSE']"
		[Register("CRED_SUB_TYPE_MANDATE_PAUSE")]
		public const string CredSubTypeMandatePause = (string)"pause";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_MANDATE_REGISTER']"
		[Register("CRED_SUB_TYPE_MANDATE_REGISTER")]
		public const string CredSubTypeMandateRegister = (string)"register";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_MANDATE_REVOKE']"
		[Register("CRED_SUB_TYPE_MANDATE_REVOKE")]
		public const string CredSubTypeMandateRevoke = (string)"revoke";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_MANDATE_UNPAUSE']"
		[Register("CRED_SUB_TYPE_MANDATE_UNPAUSE")]
		public const string CredSubTypeMandateUnpause = (string)"unpause";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_PAY']"
		[Register("CRED_SUB_TYPE_PAY")]
		public const string CredSubTypePay = (string)"pay";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_REQBAL']"
		[Register("CRED_SUB_TYPE_REQBAL")]
		public const string CredSubTypeReqbal = (string)"reqBalEnq";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_REQBALCHK']"
		[Register("CRED_SUB_TYPE_REQBALCHK")]
		public const string CredSubTypeReqbalchk = (string)"reqBalChk";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_SUB_TYPE_SETMPIN']"
		[Register("CRED_SUB_TYPE_SETMPIN")]
		public const string CredSubTypeSetmpin = (string)"setMpin";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_BINDING']"
		[Register("CRED_TYPE_BINDING")]
		public const string CredTypeBinding = (string)"binding";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_CHANGEMPIN']"
		[Register("CRED_TYPE_CHANGEMPIN")]
		public const string CredTypeChangempin = (string)"changeMpin";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_COLLECT']"
		[Register("CRED_TYPE_COLLECT")]
		public const string CredTypeCollect = (string)"collect";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_MANDATE']"
		[Register("CRED_TYPE_MANDATE")]
		public const string CredTypeMandate = (string)"mandate";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_PAY']"
		[Register("CRED_TYPE_PAY")]
		public const string CredTypePay = (string)"pay";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_REQBAL']"
		[Register("CRED_TYPE_REQBAL")]
		public const string CredTypeReqbal = (string)"reqBalEnq";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_REQBALCHK']"
		[Register("CRED_TYPE_REQBALCHK")]
		public const string CredTypeReqbalchk = (string)"reqBalChk";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CRED_TYPE_SETMPIN']"
		[Register("CRED_TYPE_SETMPIN")]
		public const string CredTypeSetmpin = (string)"setMpin";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CUMULATIVE_OFFLINE_TRANSACTION_AMOUNT_FIELD']"
		[Register("CUMULATIVE_OFFLINE_TRANSACTION_AMOUNT_FIELD")]
		public const string CumulativeOfflineTransactionAmountField = (string)"COTA";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='CUMULATIVE_OFFLINE_TRANSACTION_AMOUNT_LIMIT_FIELD']"
		[Register("CUMULATIVE_OFFLINE_TRANSACTION_AMOUNT_LIMIT_FIELD")]
		public const string CumulativeOfflineTransactionAmountLimitField = (string)"COTAL";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DEBIT_CARD_TYPE']"
		[Register("DEBIT_CARD_TYPE")]
		public const string DebitCardType = (string)"MASTERO CARD";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DEFAULT_LANGUAGE_PREFERENCE']"
		[Register("DEFAULT_LANGUAGE_PREFERENCE")]
		public const string DefaultLanguagePreference = (string)"en_US";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DELIMITER_REGEX']"
		[Register("DELIMITER_REGEX")]
		public const string DelimiterRegex = (string)@"\|";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DEVICE_CERTIFICATE_FIELD']"
		[Register("DEVICE_CERTIFICATE_FIELD")]
		public const string DeviceCertificateField = (string)"deviceCert";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DEVICE_CERTIFICATE_VAULT_KEY']"
		[Register("DEVICE_CERTIFICATE_VAULT_KEY")]
		public const string DeviceCertificateVaultKey = (string)"DeviceCertificate";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DOT_SALT_DELIMETER']"
		[Register("DOT_SALT_DELIMETER")]
		public const string DotSaltDelimeter = (string)".";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_AMOUNT_LABEL']"
		[Register("DROP_LIST_AMOUNT_LABEL")]
		public const string DropListAmountLabel = (string)"AMOUNT";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_AMOUNT_MANDATE_LABEL']"
		[Register("DROP_LIST_AMOUNT_MANDATE_LABEL")]
		public const string DropListAmountMandateLabel = (string)"Maximum Mandate Amount";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_DETAILS_LABEL']"
		[Register("DROP_LIST_DETAILS_LABEL")]
		public const string DropListDetailsLabel = (string)"Details";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_MANDATE_SUBYPE_LABEL']"
		[Register("DROP_LIST_MANDATE_SUBYPE_LABEL")]
		public const string DropListMandateSubypeLabel = (string)"Mandate Type";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_MOBILE_LABEL']"
		[Register("DROP_LIST_MOBILE_LABEL")]
		public const string DropListMobileLabel = (string)"Mobile";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_PAYING_MANDATE_TO_LABEL']"
		[Register("DROP_LIST_PAYING_MANDATE_TO_LABEL")]
		public const string DropListPayingMandateToLabel = (string)"Mandate against";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_PAYING_TO_LABEL']"
		[Register("DROP_LIST_PAYING_TO_LABEL")]
		public const string DropListPayingToLabel = (string)"paying to";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_REFID_LABEL']"
		[Register("DROP_LIST_REFID_LABEL")]
		public const string DropListRefidLabel = (string)"Ref id";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_REFURL_LABEL']"
		[Register("DROP_LIST_REFURL_LABEL")]
		public const string DropListRefurlLabel = (string)"ref url";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DROP_LIST_VERIFIED']"
		[Register("DROP_LIST_VERIFIED")]
		public const string DropListVerified = (string)"VERIFIED MERCHANT";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='DYNAMIC_DATA_FIELD']"
		[Register("DYNAMIC_DATA_FIELD")]
		public const string DynamicDataField = (string)"dynamicData";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ENABLE_OFFLINE_TXN']"
		[Register("ENABLE_OFFLINE_TXN")]
		public const string EnableOfflineTxn = (string)"EOT";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_CODE_MISSING']"
		[Register("ERROR_CODE_MISSING")]
		public const string ErrorCodeMissing = (string)"L06";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_CODE_PARSE']"
		[Register("ERROR_CODE_PARSE")]
		public const string ErrorCodeParse = (string)"L07";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_CONFIG_PARSE']"
		[Register("ERROR_CONFIG_PARSE")]
		public const string ErrorConfigParse = (string)"L11";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_CONTROLS_PARSE']"
		[Register("ERROR_CONTROLS_PARSE")]
		public const string ErrorControlsParse = (string)"L10";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_CREDTYPE_TRANSAC_ARRAY']"
		[Register("ERROR_CREDTYPE_TRANSAC_ARRAY")]
		public const string ErrorCredtypeTransacArray = (string)"L27";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_GENERIC']"
		[Register("ERROR_GENERIC")]
		public const string ErrorGeneric = (string)"L16";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_INVALID_ATMPIN_RESPONSE']"
		[Register("ERROR_INVALID_ATMPIN_RESPONSE")]
		public const string ErrorInvalidAtmpinResponse = (string)"L23";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_INVALID_CONTROLS_COMBO']"
		[Register("ERROR_INVALID_CONTROLS_COMBO")]
		public const string ErrorInvalidControlsCombo = (string)"L32";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_INVALID_CREDTYPE']"
		[Register("ERROR_INVALID_CREDTYPE")]
		public const string ErrorInvalidCredtype = (string)"L30";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_INVALID_CREDTYPE_COMBO']"
		[Register("ERROR_INVALID_CREDTYPE_COMBO")]
		public const string ErrorInvalidCredtypeCombo = (string)"L25";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_INVALID_REQUEST']"
		[Register("ERROR_INVALID_REQUEST")]
		public const string ErrorInvalidRequest = (string)"INVALID_REQUEST";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_LITE_KEYS_ROTATION_NEEDED']"
		[Register("ERROR_LITE_KEYS_ROTATION_NEEDED")]
		public const string ErrorLiteKeysRotationNeeded = (string)"LITE_KEYS_ROTATION_NEEDED";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_LOCALE_PARSE']"
		[Register("ERROR_LOCALE_PARSE")]
		public const string ErrorLocaleParse = (string)"L15";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MANDATORY_SALT_VALUE_MISSING']"
		[Register("ERROR_MANDATORY_SALT_VALUE_MISSING")]
		public const string ErrorMandatorySaltValueMissing = (string)"L18";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MANDATORY_SALT_VALUE_PARSE']"
		[Register("ERROR_MANDATORY_SALT_VALUE_PARSE")]
		public const string ErrorMandatorySaltValueParse = (string)"L19";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MISSING_CREDTYPE']"
		[Register("ERROR_MISSING_CREDTYPE")]
		public const string ErrorMissingCredtype = (string)"L24";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_CODE_MISSING']"
		[Register("ERROR_MSG_CODE_MISSING")]
		public const string ErrorMsgCodeMissing = (string)"l06.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_CODE_PARSE']"
		[Register("ERROR_MSG_CODE_PARSE")]
		public const string ErrorMsgCodeParse = (string)"l07.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_CONFIG_PARSE']"
		[Register("ERROR_MSG_CONFIG_PARSE")]
		public const string ErrorMsgConfigParse = (string)"l11.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_CONTROLS_PARSE']"
		[Register("ERROR_MSG_CONTROLS_PARSE")]
		public const string ErrorMsgControlsParse = (string)"l10.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_CREDTYPE_TRANSAC_ARRAY']"
		[Register("ERROR_MSG_CREDTYPE_TRANSAC_ARRAY")]
		public const string ErrorMsgCredtypeTransacArray = (string)"l27.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_GENERIC']"
		[Register("ERROR_MSG_GENERIC")]
		public const string ErrorMsgGeneric = (string)"l16.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_INVALID_ATMPIN_RESPONSE']"
		[Register("ERROR_MSG_INVALID_ATMPIN_RESPONSE")]
		public const string ErrorMsgInvalidAtmpinResponse = (string)"l23.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_INVALID_CONTROLS_COMBO']"
		[Register("ERROR_MSG_INVALID_CONTROLS_COMBO")]
		public const string ErrorMsgInvalidControlsCombo = (string)"l32.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_INVALID_CREDTYPE']"
		[Register("ERROR_MSG_INVALID_CREDTYPE")]
		public const string ErrorMsgInvalidCredtype = (string)"l30.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_INVALID_CREDTYPE_COMBO']"
		[Register("ERROR_MSG_INVALID_CREDTYPE_COMBO")]
		public const string ErrorMsgInvalidCredtypeCombo = (string)"l25.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_LOCALE_PARSE']"
		[Register("ERROR_MSG_LOCALE_PARSE")]
		public const string ErrorMsgLocaleParse = (string)"l15.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_MANDATORY_SALT_VALUE_MISSING']"
		[Register("ERROR_MSG_MANDATORY_SALT_VALUE_MISSING")]
		public const string ErrorMsgMandatorySaltValueMissing = (string)"l18.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_MANDATORY_SALT_VALUE_PARSE']"
		[Register("ERROR_MSG_MANDATORY_SALT_VALUE_PARSE")]
		public const string ErrorMsgMandatorySaltValueParse = (string)"l19.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_MISSING_CREDTYPE']"
		[Register("ERROR_MSG_MISSING_CREDTYPE")]
		public const string ErrorMsgMissingCredtype = (string)"l24.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_PAY_INFO_PARSE']"
		[Register("ERROR_MSG_PAY_INFO_PARSE")]
		public const string ErrorMsgPayInfoParse = (string)"l14.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_REQBALCHK_MISSING_SUPPORT_TYPE']"
		[Register("ERROR_MSG_REQBALCHK_MISSING_SUPPORT_TYPE")]
		public const string ErrorMsgReqbalchkMissingSupportType = (string)"l26.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_RESULT_RECEIVER_PARSE']"
		[Register("ERROR_MSG_RESULT_RECEIVER_PARSE")]
		public const string ErrorMsgResultReceiverParse = (string)"l21.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_SALT_MISSING']"
		[Register("ERROR_MSG_SALT_MISSING")]
		public const string ErrorMsgSaltMissing = (string)"l12.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_SALT_PARSE']"
		[Register("ERROR_MSG_SALT_PARSE")]
		public const string ErrorMsgSaltParse = (string)"l13.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_SAME_TRANSAC_ID']"
		[Register("ERROR_MSG_SAME_TRANSAC_ID")]
		public const string ErrorMsgSameTransacId = (string)"l29.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_TRANSAC_ID_COUNT_SAME_AS_CREDTYPE']"
		[Register("ERROR_MSG_TRANSAC_ID_COUNT_SAME_AS_CREDTYPE")]
		public const string ErrorMsgTransacIdCountSameAsCredtype = (string)"l28.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_TRUST_MISSING']"
		[Register("ERROR_MSG_TRUST_MISSING")]
		public const string ErrorMsgTrustMissing = (string)"l17.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_TRUST_NOT_VALID']"
		[Register("ERROR_MSG_TRUST_NOT_VALID")]
		public const string ErrorMsgTrustNotValid = (string)"l20.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_TXN_ID_MISSING']"
		[Register("ERROR_MSG_TXN_ID_MISSING")]
		public const string ErrorMsgTxnIdMissing = (string)"l31.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_VALID_SECURE_PIN_URL_MISSING']"
		[Register("ERROR_MSG_VALID_SECURE_PIN_URL_MISSING")]
		public const string ErrorMsgValidSecurePinUrlMissing = (string)"l22.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_XMLPAYLOAD_VALIDATE']"
		[Register("ERROR_MSG_XMLPAYLOAD_VALIDATE")]
		public const string ErrorMsgXmlpayloadValidate = (string)"l05.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_XML_PAYLOAD_MISSING']"
		[Register("ERROR_MSG_XML_PAYLOAD_MISSING")]
		public const string ErrorMsgXmlPayloadMissing = (string)"l08.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_MSG_XML_PAYLOAD_PARSE']"
		[Register("ERROR_MSG_XML_PAYLOAD_PARSE")]
		public const string ErrorMsgXmlPayloadParse = (string)"l09.message";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_PAY_INFO_PARSE']"
		[Register("ERROR_PAY_INFO_PARSE")]
		public const string ErrorPayInfoParse = (string)"L14";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_REQBALCHK_MISSING_SUPPORT_TYPE']"
		[Register("ERROR_REQBALCHK_MISSING_SUPPORT_TYPE")]
		public const string ErrorReqbalchkMissingSupportType = (string)"L26";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_RESULT_RECEIVER_PARSE']"
		[Register("ERROR_RESULT_RECEIVER_PARSE")]
		public const string ErrorResultReceiverParse = (string)"L21";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_SALT_MISSING']"
		[Register("ERROR_SALT_MISSING")]
		public const string ErrorSaltMissing = (string)"L12";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_SALT_PARSE']"
		[Register("ERROR_SALT_PARSE")]
		public const string ErrorSaltParse = (string)"L13";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_SAME_TRANSAC_ID']"
		[Register("ERROR_SAME_TRANSAC_ID")]
		public const string ErrorSameTransacId = (string)"L29";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_SYNC_REQUIRED']"
		[Register("ERROR_SYNC_REQUIRED")]
		public const string ErrorSyncRequired = (string)"SYNC_REQUIRED";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_TECHNICAL_ERROR']"
		[Register("ERROR_TECHNICAL_ERROR")]
		public const string ErrorTechnicalError = (string)"TECHNICAL_ERROR";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_TRANSAC_ID_COUNT_SAME_AS_CREDTYPE']"
		[Register("ERROR_TRANSAC_ID_COUNT_SAME_AS_CREDTYPE")]
		public const string ErrorTransacIdCountSameAsCredtype = (string)"L28";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_TRUST_MISSING']"
		[Register("ERROR_TRUST_MISSING")]
		public const string ErrorTrustMissing = (string)"L17";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_TRUST_NOT_VALID']"
		[Register("ERROR_TRUST_NOT_VALID")]
		public const string ErrorTrustNotValid = (string)"L20";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_TXN_ID_MISSING']"
		[Register("ERROR_TXN_ID_MISSING")]
		public const string ErrorTxnIdMissing = (string)"L31";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_VALID_SECURE_PIN_URL_MISSING']"
		[Register("ERROR_VALID_SECURE_PIN_URL_MISSING")]
		public const string ErrorValidSecurePinUrlMissing = (string)"L22";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_XMLPAYLOAD_VALIDATE']"
		[Register("ERROR_XMLPAYLOAD_VALIDATE")]
		public const string ErrorXmlpayloadValidate = (string)"L05";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_XML_PAYLOAD_MISSING']"
		[Register("ERROR_XML_PAYLOAD_MISSING")]
		public const string ErrorXmlPayloadMissing = (string)"L08";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='ERROR_XML_PAYLOAD_PARSE']"
		[Register("ERROR_XML_PAYLOAD_PARSE")]
		public const string ErrorXmlPayloadParse = (string)"L09";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_ANDROID_KEY_STORE']"
		[Register("FIELD_ANDROID_KEY_STORE")]
		public const string FieldAndroidKeyStore = (string)"AndroidKeyStore";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_CODE']"
		[Register("FIELD_CODE")]
		public const string FieldCode = (string)"code";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_CRED_ALLOWED']"
		[Register("FIELD_CRED_ALLOWED")]
		public const string FieldCredAllowed = (string)"CredAllowed";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_DATA']"
		[Register("FIELD_DATA")]
		public const string FieldData = (string)"data";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_DLENGTH']"
		[Register("FIELD_DLENGTH")]
		public const string FieldDlength = (string)"dLength";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_DTYPE']"
		[Register("FIELD_DTYPE")]
		public const string FieldDtype = (string)"dType";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_ENABLE_USER_AUTH']"
		[Register("FIELD_ENABLE_USER_AUTH")]
		public const string FieldEnableUserAuth = (string)"enableUserAuth";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_ERROR_CODE']"
		[Register("FIELD_ERROR_CODE")]
		public const string FieldErrorCode = (string)"errorCode";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_ERROR_TEXT']"
		[Register("FIELD_ERROR_TEXT")]
		public const string FieldErrorText = (string)"errorText";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_GET_DEVICE_DETAILS']"
		[Register("FIELD_GET_DEVICE_DETAILS")]
		public const string FieldGetDeviceDetails = (string)"getDeviceDetails";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_HMAC']"
		[Register("FIELD_HMAC")]
		public const string FieldHmac = (string)"Hmac";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_IS_AUTH_OFFLINE']"
		[Register("FIELD_IS_AUTH_OFFLINE")]
		public const string FieldIsAuthOffline = (string)"isAuthOffline";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_KI']"
		[Register("FIELD_KI")]
		public const string FieldKi = (string)"ki";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_LITE_PAY_FLOW']"
		[Register("FIELD_LITE_PAY_FLOW")]
		public static global::Java.Lang.Integer FieldLitePayFlow {
			// The value is not cached on the managed side. Each read crosses into the Java class,
			// so it always reflects the current value of the Java static field. It also means
			// every access costs a JNI field lookup and a new managed wrapper. Callers that read
			// the value in a loop should keep it in a local variable. The result is a boxed Java
			// Integer rather than a C# int, so it must be unwrapped, for example with IntValue(),
			// before it can be used in arithmetic or a switch.
			get {
				// GetObjectValue looks the field up by its name plus its JNI type signature
				// "Ljava/lang/Integer;". Both parts must match the Java declaration exactly, or
				// the lookup fails at run time rather than at compile time. The call returns a
				// local JNI reference. TransferLocalRef hands that reference to GetObject, which
				// owns it from then on, so the caller must not delete it. If the Java field holds
				// null, the handle is zero and the property returns null instead of an Integer.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.StaticFields.GetObjectValue ("FIELD_LITE_PAY_FLOW.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_LOAD_MONEY_FLOW']"
		[Register("FIELD_LOAD_MONEY_FLOW")]
		public static global::Java.Lang.Integer FieldLoadMoneyFlow {
			// Works exactly like FieldLitePayFlow: there is no managed copy, every access reads
			// the Java static field again, and the result is a Java Integer that may be null.
			// Because the two flow values are read from Java, they are never baked into callers. A
			// change to the Java side therefore shows up here without recompiling the .NET code,
			// unlike the string constants above. Code that compares one flow value with the other
			// should compare their int values, not the wrapper objects, because each read produces
			// a new wrapper.
			get {
				// The field name and signature string is what ties this getter to the Java class.
				// If FIELD_LOAD_MONEY_FLOW is renamed in Java or changes type, the mismatch is
				// caught only when this getter runs. The local reference returned by
				// GetObjectValue is given to the wrapper through TransferLocalRef, so it is
				// released once it has been converted. Repeated reads therefore do not build up
				// local references on the calling thread.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.StaticFields.GetObjectValue ("FIELD_LOAD_MONEY_FLOW.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_PAY_INFO_NAME']"
		[Register("FIELD_PAY_INFO_NAME")]
		public const string FieldPayInfoName = (string)"name";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_PAY_INFO_VALUE']"
		[Register("FIELD_PAY_INFO_VALUE")]
		public const string FieldPayInfoValue = (string)"value";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_PAYER_BANK_NAME']"
		[Register("FIELD_PAYER_BANK_NAME")]
		public const string FieldPayerBankName = (string)"payerBankName";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_PID']"
		[Register("FIELD_PID")]
		public const string FieldPid = (string)"PID";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_SECURE_PIN_URL']"
		[Register("FIELD_SECURE_PIN_URL")]
		public const string FieldSecurePinUrl = (string)"securePinUrl";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_SKEY']"
		[Register("FIELD_SKEY")]
		public const string FieldSkey = (string)"Skey";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_SUBTYPE']"
		[Register("FIELD_SUBTYPE")]
		public const string FieldSubtype = (string)"subtype";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_TXN_AMOUNT']"
		[Register("FIELD_TXN_AMOUNT")]
		public const string FieldTxnAmount = (string)"txnAmount";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_TXN_CCY']"
		[Register("FIELD_TXN_CCY")]
		public const string FieldTxnCcy = (string)"txnCurr";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_TXN_ID']"
		[Register("FIELD_TXN_ID")]
		public const string FieldTxnId = (string)"txnID";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='FIELD_TYPE']"
		[Register("FIELD_TYPE")]
		public const string FieldType = (string)"type";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INITIALIZATION_VECTOR_VAULT_SUFFIX']"
		[Register("INITIALIZATION_VECTOR_VAULT_SUFFIX")]
		public const string InitializationVectorVaultSuffix = (string)"IV";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_BANK_IMAGE']"
		[Register("INPUT_BANK_IMAGE")]
		public const string InputBankImage = (string)"bankImage";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_BANK_IMAGE_URL']"
		[Register("INPUT_BANK_IMAGE_URL")]
		public const string InputBankImageUrl = (string)"bankImageUrl";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_CODE']"
		[Register("INPUT_CODE")]
		public const string InputCode = (string)"keyCode";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_CONFIGURATION']"
		[Register("INPUT_CONFIGURATION")]
		public const string InputConfiguration = (string)"configuration";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_CONTROLS']"
		[Register("INPUT_CONTROLS")]
		public const string InputControls = (string)"controls";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_LANGUAGE_PREFERENCE']"
		[Register("INPUT_LANGUAGE_PREFERENCE")]
		public const string InputLanguagePreference = (string)"languagePref";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_PAY_INFO']"
		[Register("INPUT_PAY_INFO")]
		public const string InputPayInfo = (string)"payInfo";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_RESULT_RECEIVER']"
		[Register("INPUT_RESULT_RECEIVER")]
		public const string InputResultReceiver = (string)"resultReceiver";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_SALT']"
		[Register("INPUT_SALT")]
		public const string InputSalt = (string)"salt";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_SECURE_PIN_URL']"
		[Register("INPUT_SECURE_PIN_URL")]
		public const string InputSecurePinUrl = (string)"securePinUrl";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_TRUST']"
		[Register("INPUT_TRUST")]
		public const string InputTrust = (string)"trust";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_VERIFIED_MERCHANT']"
		[Register("INPUT_VERIFIED_MERCHANT")]
		public const string InputVerifiedMerchant = (string)"verifiedMerchant";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='INPUT_XML_PAYLOAD']"
		[Register("INPUT_XML_PAYLOAD")]
		public const string InputXmlPayload = (string)"keyXmlPayload";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='KEYSTORE_ALIAS']"
		[Register("KEYSTORE_ALIAS")]
		public const string KeystoreAlias = (string)"ALBERIX";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_ACCOUNT']"
		[Register("LABEL_ACCOUNT")]
		public const string LabelAccount = (string)"account";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_MANDATE_TXN_SUBTYPE']"
		[Register("LABEL_MANDATE_TXN_SUBTYPE")]
		public const string LabelMandateTxnSubtype = (string)"mandateSubType";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_MOBILE_NUMBER']"
		[Register("LABEL_MOBILE_NUMBER")]
		public const string LabelMobileNumber = (string)"mobileNumber";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_NOTE']"
		[Register("LABEL_NOTE")]
		public const string LabelNote = (string)"note";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_PAYEE_NAME']"
		[Register("LABEL_PAYEE_NAME")]
		public const string LabelPayeeName = (string)"payeeName";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_REF_ID']"
		[Register("LABEL_REF_ID")]
		public const string LabelRefId = (string)"refId";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_REF_URL']"
		[Register("LABEL_REF_URL")]
		public const string LabelRefUrl = (string)"refUrl";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_TXN_AMOUNT']"
		[Register("LABEL_TXN_AMOUNT")]
		public const string LabelTxnAmount = (string)"txnAmount";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LABEL_TXN_AMOUNT_ALTR']"
		[Register("LABEL_TXN_AMOUNT_ALTR")]
		public const string LabelTxnAmountAltr = (string)"Amount";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LITE_ACCOUNT_STATUS']"
		[Register("LITE_ACCOUNT_STATUS")]
		public const string LiteAccountStatus = (string)"ACSTATUS";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LITE_CL_VERSION']"
		[Register("LITE_CL_VERSION")]
		public const string LiteClVersion = (string)"2.3.lite-v1.8";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LITE_DEFAULT_CLIENT_RISKRULES']"
		[Register("LITE_DEFAULT_CLIENT_RISKRULES")]
		public const string LiteDefaultClientRiskrules = (string)"{\"ATC\":\"0\",\"OTC\":\"0\",\"COTA\":\"0\"}";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LITE_STATE_TIMESTAMP']"
		[Register("LITE_STATE_TIMESTAMP")]
		public const string LiteStateTimestamp = (string)"timestamp";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='LITE_TRANSACTION_LIMIT_FIELD']"
		[Register("LITE_TRANSACTION_LIMIT_FIELD")]
		public const string LiteTransactionLimitField = (string)"LTL";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MAESTRO_NUMBER']"
		[Register("MAESTRO_NUMBER")]
		public const string MaestroNumber = (string)"0149";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MASK_CHARACTER']"
		[Register("MASK_CHARACTER")]
		public const string MaskCharacter = (string)"XXXX";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MAX_OFFLINE_TRANSACTION_COUNTER_FIELD']"
		[Register("MAX_OFFLINE_TRANSACTION_COUNTER_FIELD")]
		public const string MaxOfflineTransactionCounterField = (string)"MOTC";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MESSAGE_SHARED_PREFERENCE_NAME']"
		[Register("MESSAGE_SHARED_PREFERENCE_NAME")]
		public const string MessageSharedPreferenceName = (string)"ALBERIXPreferences";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MGS_ID_PREFERENCES']"
		[Register("MGS_ID_PREFERENCES")]
		public const string MgsIdPreferences = (string)"msgID";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MODE_INITIAL']"
		[Register("MODE_INITIAL")]
		public const string ModeInitial = (string)"initial";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='MODE_ROTATE']"
		[Register("MODE_ROTATE")]
		public const string ModeRotate = (string)"rotate";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OFFLINE_TRANSACTION_COUNTER_FIELD']"
		[Register("OFFLINE_TRANSACTION_COUNTER_FIELD")]
		public const string OfflineTransactionCounterField = (string)"OTC";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OFFLINE_TRANSACTION_LIMIT_FIELD']"
		[Register("OFFLINE_TRANSACTION_LIMIT_FIELD")]
		public const string OfflineTransactionLimitField = (string)"OTL";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP']"
		[Register("OTP")]
		public const string Otp = (string)"otp";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP_RESULT_DATA_LABEL']"
		[Register("OTP_RESULT_DATA_LABEL")]
		public const string OtpResultDataLabel = (string)"data";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP_RESULT_TYPE_LABEL']"
		[Register("OTP_RESULT_TYPE_LABEL")]
		public const string OtpResultTypeLabel = (string)"type";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP_RESULT_TYPE_TRIGGERED']"
		[Register("OTP_RESULT_TYPE_TRIGGERED")]
		public const string OtpResultTypeTriggered = (string)"TRIGGERED_OTP_RESPONSE";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP_RESULT_TYPE_TRIGGERED_AADHAAR']"
		[Register("OTP_RESULT_TYPE_TRIGGERED_AADHAAR")]
		public const string OtpResultTypeTriggeredAadhaar = (string)"TRIGGERED_AADHAAR_OTP_RESPONSE";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP_RULES_FILE']"
		[Register("OTP_RULES_FILE")]
		public const string OtpRulesFile = (string)"alberix_otp_rules.json";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OTP_STATUS']"
		[Register("OTP_STATUS")]
		public const string OtpStatus = (string)"status";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_ACTION']"
		[Register("OUTPUT_ACTION")]
		public const string OutputAction = (string)"action";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_ACTION_TRIGGEROTP']"
		[Register("OUTPUT_ACTION_TRIGGEROTP")]
		public const string OutputActionTriggerotp = (string)"TRIGGER_OTP";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_CRED']"
		[Register("OUTPUT_CRED")]
		public const string OutputCred = (string)"cred";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_CRED_CREDBLOCK_TAG']"
		[Register("OUTPUT_CRED_CREDBLOCK_TAG")]
		public const string OutputCredCredblockTag = (string)"credBlocks";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_CRED_DEV_DET_TAG']"
		[Register("OUTPUT_CRED_DEV_DET_TAG")]
		public const string OutputCredDevDetTag = (string)"det";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_CRED_TYPE']"
		[Register("OUTPUT_CRED_TYPE")]
		public const string OutputCredType = (string)"credType";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_ERROR']"
		[Register("OUTPUT_ERROR")]
		public const string OutputError = (string)"error";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='OUTPUT_ERROR_MESSAGE']"
		[Register("OUTPUT_ERROR_MESSAGE")]
		public const string OutputErrorMessage = (string)"USER_ABORTED";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='PENDING_TXN_VAULT_KEY']"
		[Register("PENDING_TXN_VAULT_KEY")]
		public const string PendingTxnVaultKey = (string)"PendingTxn";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='PROPERTIES_FILE_NEME']"
		[Register("PROPERTIES_FILE_NEME")]
		public const string PropertiesFileNeme = (string)"cl-messages_en_us.properties";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='RISK_RULES_FIELD']"
		[Register("RISK_RULES_FIELD")]
		public const string RiskRulesField = (string)"riskRules";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='RUPEES_SYMBOL']"
		[Register("RUPEES_SYMBOL")]
		public const string RupeesSymbol = (string)"₹ ";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_DELIMETER']"
		[Register("SALT_DELIMETER")]
		public const string SaltDelimeter = (string)@"|";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_ACCOUNT_REF_ID']"
		[Register("SALT_FIELD_ACCOUNT_REF_ID")]
		public const string SaltFieldAccountRefId = (string)"accountRef";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_APP_ID']"
		[Register("SALT_FIELD_APP_ID")]
		public const string SaltFieldAppId = (string)"appId";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_CREDENTIAL']"
		[Register("SALT_FIELD_CREDENTIAL")]
		public const string SaltFieldCredential = (string)"credential";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_DEVICE_ID']"
		[Register("SALT_FIELD_DEVICE_ID")]
		public const string SaltFieldDeviceId = (string)"deviceId";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_LITE_ACC_NUMBER']"
		[Register("SALT_FIELD_LITE_ACC_NUMBER")]
		public const string SaltFieldLiteAccNumber = (string)"payerLiteAccNumber";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_MOBILE_NUMBER']"
		[Register("SALT_FIELD_MOBILE_NUMBER")]
		public const string SaltFieldMobileNumber = (string)"mobileNumber";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_PAYEE_ADDR']"
		[Register("SALT_FIELD_PAYEE_ADDR")]
		public const string SaltFieldPayeeAddr = (string)"payeeAddr";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_PAYER_ADDR']"
		[Register("SALT_FIELD_PAYER_ADDR")]
		public const string SaltFieldPayerAddr = (string)"payerAddr";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_RANDOM']"
		[Register("SALT_FIELD_RANDOM")]
		public const string SaltFieldRandom = (string)"random";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_TXN_AMOUNT']"
		[Register("SALT_FIELD_TXN_AMOUNT")]
		public const string SaltFieldTxnAmount = (string)"txnAmount";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_TXN_ID']"
		[Register("SALT_FIELD_TXN_ID")]
		public const string SaltFieldTxnId = (string)"txnId";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SALT_FIELD_TXN_TIMESTAMP']"
		[Register("SALT_FIELD_TXN_TIMESTAMP")]
		public const string SaltFieldTxnTimestamp = (string)"txnTimestamp";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SENDING_AMOUNT_TITLE']"
		[Register("SENDING_AMOUNT_TITLE")]
		public const string SendingAmountTitle = (string)"Sending: ";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SENDING_MANDATE_AMOUNT_TITLE']"
		[Register("SENDING_MANDATE_AMOUNT_TITLE")]
		public const string SendingMandateAmountTitle = (string)"Maximum Mandate Amount: ";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SENDING_MANDATE_TO_TITLE']"
		[Register("SENDING_MANDATE_TO_TITLE")]
		public const string SendingMandateToTitle = (string)"Mandate Against: ";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SENDING_TO_TITLE']"
		[Register("SENDING_TO_TITLE")]
		public const string SendingToTitle = (string)"To: ";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SERVER_RISK_PARAMS_VAULT_KEY']"
		[Register("SERVER_RISK_PARAMS_VAULT_KEY")]
		public const string ServerRiskParamsVaultKey = (string)"ServerRiskParams";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_AADHAAR_OTP']"
		[Register("SHARED_PREFERENCE_AADHAAR_OTP")]
		public const string SharedPreferenceAadhaarOtp = (string)"otp_type_aadhaar";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_BANK_OTP']"
		[Register("SHARED_PREFERENCE_BANK_OTP")]
		public const string SharedPreferenceBankOtp = (string)"otp_type_bank";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_DATAKEY']"
		[Register("SHARED_PREFERENCE_ITEM_DATAKEY")]
		public const string SharedPreferenceItemDatakey = (string)"datak";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_DATE']"
		[Register("SHARED_PREFERENCE_ITEM_DATE")]
		public const string SharedPreferenceItemDate = (string)"date";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_ID']"
		[Register("SHARED_PREFERENCE_ITEM_ID")]
		public const string SharedPreferenceItemId = (string)"id";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_K0']"
		[Register("SHARED_PREFERENCE_ITEM_K0")]
		public const string SharedPreferenceItemK0 = (string)"k0";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_LANG_PREF']"
		[Register("SHARED_PREFERENCE_ITEM_LANG_PREF")]
		public const string SharedPreferenceItemLangPref = (string)"org.alberix.upi.language.pref";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_RANDOM']"
		[Register("SHARED_PREFERENCE_ITEM_RANDOM")]
		public const string SharedPreferenceItemRandom = (string)"random";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_ITEM_TOKEN']"
		[Register("SHARED_PREFERENCE_ITEM_TOKEN")]
		public const string SharedPreferenceItemToken = (string)"token";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_VAULT']"
		[Register("SHARED_PREFERENCE_VAULT")]
		public const string SharedPreferenceVault = (string)"VAULT";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SHARED_PREFERENCE_VAULT_KEY_ALIAS']"
		[Register("SHARED_PREFERENCE_VAULT_KEY_ALIAS")]
		public const string SharedPreferenceVaultKeyAlias = (string)"-ALBERIX-Vault";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SIGNATURE_FIELD']"
		[Register("SIGNATURE_FIELD")]
		public const string SignatureField = (string)"signature";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SSL_CONTINUE_MESSAGE']"
		[Register("SSL_CONTINUE_MESSAGE")]
		public const string SslContinueMessage = (string)" Do you want to continue anyway?";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SSL_ERROR_MSG']"
		[Register("SSL_ERROR_MSG")]
		public const string SslErrorMsg = (string)"SSL Certificate error.";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SSL_EXPIRED']"
		[Register("SSL_EXPIRED")]
		public const string SslExpired = (string)"The certificate has expired.";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SSL_IDMISMATCH']"
		[Register("SSL_IDMISMATCH")]
		public const string SslIdmismatch = (string)"The certificate Hostname mismatch.";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SSL_NOTYETVALID']"
		[Register("SSL_NOTYETVALID")]
		public const string SslNotyetvalid = (string)"The certificate is not yet valid.";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='SSL_UNTRUSTED']"
		[Register("SSL_UNTRUSTED")]
		public const string SslUntrusted = (string)"The certificate authority is not trusted.";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='STATE_FIELD']"
		[Register("STATE_FIELD")]
		public const string StateField = (string)"STATE";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='TRANSACTION_DATA_HASH_FIELD']"
		[Register("TRANSACTION_DATA_HASH_FIELD")]
		public const string TransactionDataHashField = (string)"txnDataHash";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='TXN_HISTORY']"
		[Register("TXN_HISTORY")]
		public const string TxnHistory = (string)"TXNS";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='VALIDATION_ERR_MSG']"
		[Register("VALIDATION_ERR_MSG")]
		public const string ValidationErrMsg = (string)"validation.error.displaymessage";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='VALIDATION_PROPERTIES']"
		[Register("VALIDATION_PROPERTIES")]
		public const string ValidationProperties = (string)"validation.properties";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='VERSION_PROPERTIES']"
		[Register("VERSION_PROPERTIES")]
		public const string VersionProperties = (string)"version.properties";
		// Metadata.xml XPath field reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/field[@name='XML_DEVICE_CERTIFICATE_FIELD']"
		[Register("XML_DEVICE_CERTIFICATE_FIELD")]
		public const string XmlDeviceCertificateField = (string)"DEVICE-CERT";
		/// <summary>
		/// Hides the base class's class_ref so that internal binding code reaching this type gets
		/// the JNI handle of the CLConstants Java class instead of java.lang.Object. The handle
		/// belongs to _members, which holds it for the life of the process. Callers may pass it to
		/// JNI calls, but must never delete or release it, or every later access through _members
		/// would use a dangling reference.
		/// </summary>
		internal static new IntPtr class_ref {
			// The getter is evaluated on each access but does no work beyond reading a property of
			// _members. Calling it repeatedly is cheap and returns the same underlying class
			// reference each time.
			get {
				// PeerReference is the class reference that _members resolved from the name
				// "org/alberix/upi/security/pinactivitycomponent/CLConstants". Handle unwraps it
				// to the raw IntPtr form that older binding APIs expect.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The inherited Java.Lang.Object machinery uses this override to find the JNI member table
		/// for instance calls on this type. Without it, inherited instance operations would resolve
		/// against java.lang.Object's table instead of CLConstants. The two attributes only hide
		/// the member from the debugger's variable view and from code completion. They do not
		/// change behaviour at run time.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the same static _members object for every instance, so all instances share
			// one cache of class and member lookups instead of resolving them again per object.
			get { return _members; }
		}

		/// <summary>
		/// The binding base class compares ThresholdClass and ThresholdType with an instance's
		/// runtime type to choose how to call Java methods. For a plain CLConstants instance it
		/// uses normal virtual dispatch. For a managed subclass it uses non-virtual calls, which
		/// keeps a Java call from re-entering a managed override without end. Both values must
		/// describe CLConstants itself, or that choice goes wrong.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Returns the same class handle as class_ref, and ownership stays with _members. If
			// this returned another class, calls from a subclass could be sent to the wrong method
			// implementation.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// This is the managed half of the threshold pair. The base class checks an instance's
		/// GetType() against this value to decide whether the instance is exactly CLConstants or a
		/// subclass written in .NET.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// ManagedPeerType is the typeof(CLConstants) that was passed when _members was built
			// at the bottom of the class. This keeps the managed threshold type in step with the
			// Java class without naming the type a second time.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this constructor when an existing Java CLConstants object reaches .NET
		/// code and needs a managed wrapper. It wraps the existing handle and creates no new Java
		/// object. transfer tells the base class whether to take over javaReference: with
		/// TransferLocalRef the passed local reference is released after it has been converted, and
		/// with DoNotTransfer the caller keeps it.
		/// </summary>
		protected CLConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/package[@name='org.alberix.upi.security.pinactivitycomponent']/class[@name='CLConstants']/constructor[@name='CLConstants' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CLConstants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is given IntPtr.Zero, so Handle is normally still zero when
			// this line runs, and the code below creates the Java object. A non-zero Handle means
			// a Java peer is already attached. Creating a second object would leave the first
			// without a managed wrapper, so the constructor returns early in that case.
			if (Handle != IntPtr.Zero)
				return;

			// The finally block is empty because the "()V" constructor takes no arguments, so
			// there are no JNI argument values to release. If arguments were ever added, their
			// cleanup would belong in that block so that it still runs when creating the Java
			// object throws.
			try {
				// Passing GetType() rather than typeof(CLConstants) matters when a managed
				// subclass is constructed. In that case the Java object has to be of the
				// subclass's generated Java class, so that calls coming back from Java reach the
				// managed overrides. The call returns a local reference to the new or allocated
				// Java object. It may throw a Java exception mapped to .NET if the Java class
				// cannot be found or the object cannot be created.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Attaches the new Java object to this managed instance before the Java
				// constructor body is run. TransferLocalRef lets SetHandle take over the local
				// reference from StartCreateInstance and replace it with a longer-lived one, so
				// the local reference must not be used or deleted afterwards. After this line,
				// Handle is non-zero and the guard at the top of the constructor would skip
				// creation.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor in cases where StartCreateInstance only
				// allocated the object, which happens when a managed subclass is being built.
				// Splitting creation this way means the Java constructor runs only after SetHandle
				// has linked the peer. Any call from that constructor back into managed overrides
				// then finds a fully wired object instead of one with no handle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Built once when the type is initialized and then shared by every instance and every
		/// static member of CLConstants. The JNI class name here must match the Register attribute
		/// on the class and the real Java package path exactly. A typo or package rename still
		/// compiles, but the first static field read, constructor call or class_ref access then
		/// fails when the class cannot be found. Passing typeof(CLConstants) is what gives
		/// ThresholdType its value.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("org/alberix/upi/security/pinactivitycomponent/CLConstants", typeof (CLConstants));
	}
}
