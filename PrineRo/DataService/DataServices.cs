/*
 * Each async method here wraps one UPI backend operation: it builds a request object, posts it
 * with restclient.withtokenPostAsync using a fixed false flag, and returns the reply converted
 * with ToString. Request fields come from the caller's arguments or from the static FinUPIData
 * values. For the mobile number, a few methods fall back to the secure-storage key
 * "MobileNoSetting" when FinUPIData has none. In most methods all work runs inside a try block
 * that starts from an empty string, so a failed call gives "" instead of an exception. Some
 * methods depend on each other through FinUPIData: GetUpiListAccount stores a new transaction id,
 * and GetUpiOTP and GetOTP read that stored id when they run later.
 */
using DorviRel.UPI.CommonObjects.PublicService.Request;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.Models.PublicService.Request;
using PrineRo.Services;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PrineRo.DataService
{
    /// <summary>
    /// The only instance state is the RestClient given to the constructor. Every other input a
    /// method needs comes from its arguments, from the static FinUPIData members or from
    /// CrossSecureStorage, so two calls on one instance share nothing but the client.
    /// </summary>
    public class DataServices
    {
        //Declare RestClient
        RestClient restclient;
        //Get The instance
        public DataServices(RestClient client)
        {
            // The client is stored as given. If it is null, each method's post throws a
            // NullReferenceException inside its try block, and the method returns the empty
            // string.
            restclient = client;
        }
        /// <summary>
        /// Get UPI Keys
        /// </summary>
        /// <param name="reqType"></param>
        /// <param name="MobileNo"></param>
        /// <param name="challenge"></param>
        /// <param name="Appid"></param>
        /// <param name="deviceid"></param>
        /// <returns></returns>
        public async Task<string> GetUpiListKeys(string reqType, string MobileNo, string challenge, string Appid, string deviceid)
        {
            // Value keeps "" unless the awaited post completes and its result converts with
            // ToString. If the post returns null, ToString throws, the catch takes over and the
            // caller still gets "". Testing for "" is therefore the only failure signal this
            // method gives.
            string Value = "";
            try
            {
                // Every field of this request comes straight from the arguments, with no
                // FinUPIData values mixed in. The caller must already hold the challenge,
                // application id and device id.
                UpiRequest upiRequest = new UpiRequest
                {
                    RequestType = reqType,
                    MobileNumber = MobileNo,
                    ApplicationId = Appid,
                    Challenge = challenge,
                    DeviceId = deviceid
                };
                // The request is serialized before the post. If JsonConvert throws, control jumps
                // to the catch, no request is sent, and "" is returned.
                string Request = JsonConvert.SerializeObject(upiRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiListKeys, upiRequest,false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// Update GCM Token
        /// </summary>
        /// <param name="_Objectrequest"></param>
        /// <returns></returns>
        public async Task<string> UpdateGcmToken(UpiCommonRequest _Objectrequest)
        {
            string Value = "";
            try
            {
                // The caller's MobileNumber is overwritten with FinUPIData.mobileNo before
                // sending, so any number the caller set is replaced. If FinUPIData.mobileNo is
                // null, the field goes out as null. A null _Objectrequest throws here, and the
                // method returns "".
                _Objectrequest.MobileNumber = FinUPIData.mobileNo;
                string Request = JsonConvert.SerializeObject(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.UpdateGcmToken, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }

        /// <summary>
        /// Registered Complaint Details
        /// </summary>
        /// <param name="transid"></param>
        /// <param name="messageid"></param>
        /// <param name="custrefno"></param>
        /// <param name="transdate"></param>
        /// <param name="distype"></param>
        /// <returns></returns>
        public async Task<string> GetComplaintDetails(string transid, string messageid, string custrefno, string transdate, string distype)
        {
            string Value = "";
            try
            {
                // The five arguments map one to one onto the complaint-detail request, with no
                // reformatting. The transaction date, for example, is sent in exactly the string
                // form the caller passes.
                UPIComplaintDetailRequest upiTransactionComplaintDetailRequest = new UPIComplaintDetailRequest
                {
                    TransactionId = transid,
                    MessageId = messageid,
                    CustomerRefNo = custrefno,
                    TransactionDate = transdate,
                    DisputeType = distype,
                };


                string Request = JsonConvert.SerializeObject(upiTransactionComplaintDetailRequest);
                // The endpoint is chosen by UpiUrls.GetComplaintDetails; the request object itself
                // is posted, not the serialized string.
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetComplaintDetails, upiTransactionComplaintDetailRequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }

        /// <summary>
        /// To Get Transaction History Details
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public async Task<string> transactionHistoryStatus(UpiTransactionHistory status)
        {
            string Value = "";
            try
            {
                // Fields are copied from the history entry under different names: ReferenceId
                // becomes CustomerRefNo and ActualTxnDate becomes TransactionDate. DisputeType is
                // always the fixed value "TXN". For example, an entry with ReferenceId "R1" is
                // sent with CustomerRefNo "R1" and DisputeType "TXN".
                UPITransationHistoryStatusRequest upiTransactionStatusDetailsRequest = new UPITransationHistoryStatusRequest
                {
                    TransactionId = status.TransactionId,
                    MessageId = status.MessageId,
                    CustomerRefNo = status.ReferenceId,
                    TransactionDate = status.ActualTxnDate,
                    DisputeType = "TXN",
                };
                string Request = JsonConvert.SerializeObject(upiTransactionStatusDetailsRequest);
                // A null status argument throws while the request is being built above, so the
                // post is skipped and "" comes back.
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.TransactionStatus, upiTransactionStatusDetailsRequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
        /// <summary>
        /// To Register A New Complaint 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<string> ReqcomplaintALBERIX(UpiTransactionHistory.ComplaintRequest data)
        {
            // The nested ComplaintRequest is posted unchanged to the RegisterComplaint_ALBERIX
            // endpoint. Unlike Reqcomplaint and Requestcomplaint, it does not take a whole
            // UpiTransactionHistory.
            string Value = "";
            try
            {
                string Request = JsonConvert.SerializeObject(data);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RegisterComplaint_ALBERIX, data, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }

        /// <summary>
        /// To Get FAQ Details
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetFAQDetails()
        {
            string Value = "";
            try
            {
                // The body is the empty string rather than a request object, so the server gets no
                // per-user fields from this call.
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetFAQDetails, "", false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
        /// <summary>
        /// To Initialize Device in UPI For First Launch
        /// </summary>
        /// <returns></returns>
        public async Task<string> InitializeApplication()
        {
            string Value = "";
            try
            {
                // Same shape as GetFAQDetails: the body is an empty string, sent to the
                // InitializeApplication endpoint.
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.InitializeApplication, "", false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
        /// <summary>
        /// To check the Balance in UPI
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<string> GetUpiBalanceEnquiry(UpiMainRequest request)
        {
            string Value = "";
            try
            {
                // UpiJson.GetJson runs on the request before the post. If it throws, the post is
                // skipped and the method returns "". The request itself is then posted as built by
                // the caller.
                UpiJson.GetJson(request);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiBalanceEnquiry, request, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
        /// <summary>
        /// To Get Registered Accounts against a Mobile Number
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetRegisteredAccount()
        {
            string Value = "";
            try
            {
                // Only MobileNumber is set, taken from FinUPIData.mobileNo. If that is null or
                // empty, the request still goes out, with that value.
                UpiCommonRequest upiValidateAddress = new UpiCommonRequest();
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;
                string body = JsonConvert.SerializeObject(upiValidateAddress);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetRegisteredAccount, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// Get Security Questions For User
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetSecurityQuestionsForUser() 
        {
            string Value = "";
            try
            {
                UpiCommonRequest q = new UpiCommonRequest();
                // FinUPIData.mobileNo is used when it has text. Otherwise the number is read from
                // secure storage under "MobileNoSetting", which covers a session where the static
                // value was never filled.
                if (!String.IsNullOrEmpty(FinUPIData.mobileNo))
                {
                    q.MobileNumber = FinUPIData.mobileNo;
                }
                else
                {
                    // GetValue is called with a null default, so a missing key leaves MobileNumber
                    // null and the post still happens.
                    q.MobileNumber = CrossSecureStorage.Current.GetValue("MobileNoSetting", null);
                }
                string body = JsonConvert.SerializeObject(q);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetSecurityQuestionsForUser, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }

        /// <summary>
        /// To Unblocked VirtualId
        /// </summary>
        /// <param name="objtask"></param>
        /// <returns></returns>
        public async Task<string> UnblockVpa(MainResponseBlockList_Child objtask)
        {
            string Value = "";
            try
            {
                // A fresh object is filled with just three values from objtask, so any other data
                // on the caller's object is not sent. The new object's other members keep their
                // defaults. A null objtask throws on the next line and yields "".
                MainResponseBlockList_Child q = new MainResponseBlockList_Child();

                q.SerialNumber = objtask.SerialNumber;
                q.MobileNumber = objtask.MobileNumber;
                q.BlockedVirtualAddress = objtask.BlockedVirtualAddress;


                string body = JsonConvert.SerializeObject(q);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.UnblockVirtualAddress, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }
        /// <summary>
        /// Get Blocked VirtualId List
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetBlockedVpaList()
        {
            string Value = "";
            try
            {
                // UpiLoginRequest serves as the body here with only MobileNumber set. The other
                // members stay at their defaults.
                UpiLoginRequest q = new UpiLoginRequest();

                q.MobileNumber = FinUPIData.mobileNo;

                string body = JsonConvert.SerializeObject(q);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetBlockedVirtualAddress, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }

        /// <summary>
        /// Validate Security Answer For Forgot Pin
        /// </summary>
        /// <param name="Ans"></param>
        /// <returns></returns>
        public async Task<string> ValidateSecurityAnswer(string Ans)
        {
            string Value = "";
            try
            {
                // The answer is sent exactly as passed, together with FinUPIData.mobileNo. No
                // question id is included, unlike UpdateSequrityQuestion below.
                UpiValidateSecurityAnswerRequest q = new UpiValidateSecurityAnswerRequest();

                q.MobileNumber = FinUPIData.mobileNo;
                q.SecurityAnswer = Ans;

                string body = JsonConvert.SerializeObject(q);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ValidateSecurityAnswer, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }

        /// <summary>
        /// To Update New Security Question 
        /// </summary>
        /// <param name="QuestionId"></param>
        /// <param name="Answer"></param>
        /// <returns></returns>
        public async Task<string> UpdateSequrityQuestion(int QuestionId, string Answer)
        {
            string Value = "";
            try
            {
                // Same request type as ValidateSecurityAnswer, but SecurityQuestionId is also set
                // so the answer is tied to one question. The int id is posted unchanged, including
                // 0 or negative values.
                UpiValidateSecurityAnswerRequest q = new UpiValidateSecurityAnswerRequest();
                q.MobileNumber = FinUPIData.mobileNo;
                q.SecurityQuestionId = QuestionId;
                q.SecurityAnswer = Answer;
                
                string body = JsonConvert.SerializeObject(q);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.UpdateSecurityQuestion, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }
        /// <summary>
        /// To Vlidate Limit
        /// </summary>
        /// <param name="VID"></param>
        /// <param name="Amt"></param>
        /// <returns></returns>
        public async Task<string> ValidateAmount1Lac(string VID, string Amt)
        {
            string Value = "";
            try
            {
                // The amount is sent as the caller's string, without parsing or range checks. For
                // example, "1500.00" goes out as "1500.00". Only VirtualId and Amount are filled;
                // no mobile number is added.
                UpiValidateTransactionAmountRequest q = new UpiValidateTransactionAmountRequest();
                q.VirtualId = VID;
                q.Amount = Amt;

                string body = JsonConvert.SerializeObject(q);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ValidateTransactionAmountByVPA, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }
        /// <summary>
        /// To Change Pin
        /// </summary>
        /// <param name="oldpin"></param>
        /// <param name="newpin"></param>
        /// <returns></returns>
        public async Task<string> ChangePspPin(string oldpin, string newpin)
        {
            string Value = "";
            try
            {
                // Both identity fields come from FinUPIData, and only the two PINs come from the
                // caller. Both PINs are sent as given, with no length or equality check here.
                UpiChangePinRequest q = new UpiChangePinRequest();

                q.MobileNumber = FinUPIData.mobileNo;
                q.VirtualId = FinUPIData.VirtualId;
                q.OldPspPin = oldpin;
                q.NewPspPin = newpin;

                string body = JsonConvert.SerializeObject(q);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ChangePspPin, q, false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }
        /// <summary>
        /// To Reset Pin
        /// </summary>
        /// <param name="NewPin"></param>
        /// <returns></returns>
        public async Task<string> ResetPspPin(string NewPin)
        {
            string Value = "";
            try
            {
                UpiChangePinRequest q = new UpiChangePinRequest();

                q.MobileNumber = FinUPIData.mobileNo;
                // When FinUPIData.VirtualId is empty, a virtual id is built from the stored mobile
                // number instead of leaving the field blank.
                if (!String.IsNullOrEmpty(FinUPIData.VirtualId))
                {
                    q.VirtualId = FinUPIData.VirtualId;
                }
                else
                {
                    // The stored number loses its first two characters and gets
                    // FinUPIData.BankDomainName appended. For example, "0098765" becomes "98765"
                    // followed by the domain. A missing key (null) or a value shorter than two
                    // characters makes Substring throw, and the method returns "".
                    var mobileno1 = CrossSecureStorage.Current.GetValue("MobileNoSetting", null);
                    var rem_mobile = mobileno1.Substring(2);
                    var Virtualaddress = rem_mobile + FinUPIData.BankDomainName;
                    q.VirtualId = Virtualaddress;
                }
                q.NewPspPin = NewPin;

                string body = JsonConvert.SerializeObject(q);
                // The awaited reply is kept in Req before conversion. A null reply throws in
                // ToString on the next line and ends in the catch with "".
                var Req = await restclient.withtokenPostAsync<string>(UpiUrls.ResetPspPin, q, false);
                Value = Req.ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
       /// <summary>
       /// Get Upi List All
       /// </summary>
       /// <param name="ifsc"></param>
       /// <param name="AccType"></param>
       /// <returns></returns>
        public async Task<string> GetUpiListAccount(string ifsc, string AccType)
        {
            string Value = "";
            try
            {
                // A new UUID replaces FinUPIData.transactionId here, before anything else is
                // built. This request does not carry the id itself. It stays in the shared static,
                // where GetUpiOTP and GetOTP later read it. Calling this method again overwrites
                // the id those calls will send.
                FinUPIData.transactionId = MainUtility.GenerateUUID();
                UpiMainRequest UpiRequest = new UpiMainRequest();
                UpiPayerAccountDetails _AccObj = new UpiPayerAccountDetails();
                UpiPayerDetails _PayerObj = new UpiPayerDetails();
                // The nine device fields are copied from FinUPIData. GetUpiOTP and GetOTP fill the
                // same fields the same way.
                UpiDeviceDetails _DeObj = new UpiDeviceDetails();
                _DeObj.APP = FinUPIData.applicationid;
                _DeObj.CAPABILITY = FinUPIData.CAPABILITY;
                _DeObj.MOBILE = FinUPIData.mobileNo;
                _DeObj.IP = FinUPIData.ip;
                _DeObj.LOCATION = FinUPIData.location;
                _DeObj.OS = FinUPIData.appOs;
                _DeObj.TYPE = FinUPIData.deviceType;
                _DeObj.GEOCODE = FinUPIData.geoCode;
                _DeObj.ID = FinUPIData.deviceId;

                _AccObj.MobileNumber = FinUPIData.mobileNo;
                // AccountNumber and CardNumber are sent as empty strings, and AccountType comes
                // from FinUPIData.ACCOUNT_TYPE. Of the account fields, only Ifsc below comes from
                // the arguments.
                _AccObj.AccountNumber = "";
                _AccObj.AccountType = FinUPIData.ACCOUNT_TYPE;
                _AccObj.AddressType = UpiAddressType.ACCOUNT;
                _AccObj.CardNumber = "";

                _AccObj.Ifsc = ifsc;
                // The payer is the current FinUPIData.VirtualId with the stored sequence number,
                // type and code, and an empty name.
                _PayerObj.Address = FinUPIData.VirtualId;
                _PayerObj.SequenceNumber = FinUPIData.payerSeqNum;
                _PayerObj.Type = FinUPIData.PERSON;
                _PayerObj.Code = FinUPIData.payerCode;
                _PayerObj.Name = "";

                // TransactionId and TransactionType are left at their defaults on this request;
                // only the three detail blocks are attached.
                UpiRequest.PayerDetails = _PayerObj;
                UpiRequest.PayerDeviceDetails = _DeObj;
                UpiRequest.PayerAccountDetails = _AccObj;
               

                string body = JsonConvert.SerializeObject(UpiRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiListAccount, UpiRequest, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// To Set Password to Register UPI
        /// </summary>
        /// <param name="_ObjRequest"></param>
        /// <returns></returns>
        public async Task<string> RequestUpiRegisterMobileBanking(UpiMainRequest _ObjRequest)
        {
            string Value = "";
            try
            {
                // The caller builds the whole UpiMainRequest; this method only serializes it and
                // posts it to RequestUpiRegisterMobileBanking.
                string body = JsonConvert.SerializeObject(_ObjRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestUpiRegisterMobileBanking, _ObjRequest, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// To Register Account while Registering UPI
        /// </summary>
        /// <param name="_ObjRequest"></param>
        /// <returns></returns>
        public async Task<string> RegisterAccount(UpiRegisteredAccounts _ObjRequest)
        {
            string Value = "";
            try
            {

                // Posts the caller's account object as is to the RegisterAccount endpoint. A null
                // argument reaches the post unchanged, because nothing here dereferences it first.
                string body = JsonConvert.SerializeObject(_ObjRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RegisterAccount, _ObjRequest, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;

        }
        /// <summary>
        /// To Validate the Entered VirtualId While Registering 
        /// </summary>
        /// <param name="_ObjRequest"></param>
        /// <returns></returns>
        public async Task<string> RequestUpiValidateAddress(UpiMainRequest _ObjRequest)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_ObjRequest);
                // The prepared request is forwarded to RequestUpiValidateAddress. Any exception
                // still ends with "" returned, as in the other methods.
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestUpiValidateAddress, _ObjRequest, false)).ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return Value;
        }
        /// <summary>
        /// To Get OTP for Registering Account From UPI Enabled Account List
        /// </summary>
        /// <param name="_accdetails"></param>
        /// <returns></returns>
        public async Task<string> GetUpiOTP(UpiRegisteredAccounts _accdetails)
        {
            string Value = "";
            try
            {
                // Builds the same device, account and payer blocks as GetUpiListAccount. Here
                // AccountNumber, Ifsc and the payer Name come from _accdetails instead of being
                // blank or taken from the arguments.
                UpiMainRequest UpiRequest = new UpiMainRequest();
                UpiPayerAccountDetails _AccObj = new UpiPayerAccountDetails();
                UpiPayerDetails _PayerObj = new UpiPayerDetails();
                UpiDeviceDetails _DeObj = new UpiDeviceDetails();
                _DeObj.APP = FinUPIData.applicationid;
                _DeObj.CAPABILITY = FinUPIData.CAPABILITY;
                _DeObj.MOBILE = FinUPIData.mobileNo;
                _DeObj.IP = FinUPIData.ip;
                _DeObj.LOCATION = FinUPIData.location;
                _DeObj.OS = FinUPIData.appOs;
                _DeObj.TYPE = FinUPIData.deviceType;
                _DeObj.GEOCODE = FinUPIData.geoCode;
                _DeObj.ID = FinUPIData.deviceId;

                _AccObj.MobileNumber = FinUPIData.mobileNo;
                _AccObj.AccountNumber = _accdetails.AccountNumber;
                _AccObj.AccountType = FinUPIData.ACCOUNT_TYPE;
                _AccObj.AddressType = UpiAddressType.ACCOUNT;
                _AccObj.CardNumber = "";

                _AccObj.Ifsc = _accdetails.Ifsc;
                _PayerObj.Address = FinUPIData.VirtualId;
                _PayerObj.SequenceNumber = FinUPIData.payerSeqNum;
                _PayerObj.Type = FinUPIData.PERSON;
                _PayerObj.Code = FinUPIData.payerCode;
                _PayerObj.Name = _accdetails.CustomerName;

                // No new id is generated here. The request carries whatever
                // FinUPIData.transactionId last held, for example the UUID stored by the most
                // recent GetUpiListAccount call.
                UpiRequest.TransactionId = FinUPIData.transactionId;
                // TransactionType is fixed to "OTP" so the shared UpiMainRequest shape is tagged
                // for the OTP step.
                UpiRequest.TransactionType = "OTP";
                UpiRequest.PayerDetails = _PayerObj;
                UpiRequest.PayerDeviceDetails = _DeObj;
                UpiRequest.PayerAccountDetails = _AccObj;

                string body = JsonConvert.SerializeObject(UpiRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiOTP, UpiRequest, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }

        /// <summary>
        /// GetOTP builds the same request and posts to the same GetUpiOTP endpoint as GetUpiOTP.
        /// Only the argument type differs: an entry from the listed accounts rather than a
        /// registered account.
        /// </summary>
        public async Task<string> GetOTP(UpiListAccountsDetails _accdetails)
        {
            string Value = "";
            try
            {
                UpiMainRequest UpiRequest = new UpiMainRequest();
                UpiPayerAccountDetails _AccObj = new UpiPayerAccountDetails();
                UpiPayerDetails _PayerObj = new UpiPayerDetails();
                UpiDeviceDetails _DeObj = new UpiDeviceDetails();
                _DeObj.APP = FinUPIData.applicationid;
                _DeObj.CAPABILITY = FinUPIData.CAPABILITY;
                _DeObj.MOBILE = FinUPIData.mobileNo;
                _DeObj.IP = FinUPIData.ip;
                _DeObj.LOCATION = FinUPIData.location;
                _DeObj.OS = FinUPIData.appOs;
                _DeObj.TYPE = FinUPIData.deviceType;
                _DeObj.GEOCODE = FinUPIData.geoCode;
                _DeObj.ID = FinUPIData.deviceId;

                _AccObj.MobileNumber = FinUPIData.mobileNo;
                _AccObj.AccountNumber = _accdetails.AccountNumber;
                _AccObj.AccountType = FinUPIData.ACCOUNT_TYPE;
                _AccObj.AddressType = UpiAddressType.ACCOUNT;
                _AccObj.CardNumber = "";

                _AccObj.Ifsc = _accdetails.Ifsc;
                _PayerObj.Address = FinUPIData.VirtualId;
                _PayerObj.SequenceNumber = FinUPIData.payerSeqNum;
                _PayerObj.Type = FinUPIData.PERSON;
                _PayerObj.Code = FinUPIData.payerCode;
                _PayerObj.Name = _accdetails.CustomerName;

                // Like GetUpiOTP, this reuses the shared FinUPIData.transactionId instead of
                // creating one.
                UpiRequest.TransactionId = FinUPIData.transactionId;
                UpiRequest.TransactionType = "OTP";
                UpiRequest.PayerDetails = _PayerObj;
                UpiRequest.PayerDeviceDetails = _DeObj;
                UpiRequest.PayerAccountDetails = _AccObj;

                string body = JsonConvert.SerializeObject(UpiRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiOTP, UpiRequest, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// Forwards the caller's prepared request unchanged to RequestUpiSetCredentials.
        /// </summary>
        public async Task<string> RequestUpiSetCredentials(UpiMainRequest _ObjRequest)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_ObjRequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestUpiSetCredentials, _ObjRequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Takes no arguments and posts an empty-string body, as GetFAQDetails does, to
        /// GetUpiListAccountProvider.
        /// </summary>
        public async Task<string> GetUpiListAccountProvider()
        {
            string Value = "";
            try
            {
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiListAccountProvider, "", false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Forwards a prepared UpiMainRequest to the GetUpiPayment endpoint.
        /// </summary>
        public async Task<string> GetUpiPayment(UpiMainRequest _Objectrequest)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiPayment, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Takes the mandate request type but posts to the same UpiUrls.GetUpiPayment endpoint used
        /// by GetUpiPayment above. The server sees the same URL with a different body shape.
        /// </summary>
        public async Task<string> GetUpiMandatePayment(UpiMainRequestMandate _Objectrequest)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiPayment, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Takes the plain UpiMainRequest, unlike GetUpiMandatePayment, and sends it to
        /// UpiUrls.RequestMandate.
        /// </summary>
        public async Task<string> GetMandatePayment(UpiMainRequest _Objectrequest)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestMandate, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Request Otp
        /// </summary>
        /// <param name="_Objectrequest"></param>
        /// <returns></returns>
        public async Task<string> RequestOtp(UpiMainRequest _Objectrequest)
        {
            // Posts the caller's request to RequestOtp without adding any transaction id or
            // FinUPIData values.
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestOtp, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }

        /// <summary>
        /// UpiSetDefaultAccountRequest is also used by DeafaultAccount, DelinkVirtualId and
        /// DeRegisterAccount. Each of these posts it to a different endpoint; this one uses
        /// SetAccountStatus.
        /// </summary>
        public async Task<string> SetAccountStatus(UpiSetDefaultAccountRequest _Objectrequest)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.SetAccountStatus, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// UpiJson.GetJson runs before the post, as in GetUpiBalanceEnquiry. An exception there
        /// skips the collect request and returns "".
        /// </summary>
        public async Task<string> RequestUpiCollect(UpiMainRequest _Objectrequest)
        {
            string Value = "";
            try
            {
                UpiJson.GetJson(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestUpiCollect, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Only MobileNumber from FinUPIData is sent. Any filtering of the history happens outside
        /// this code.
        /// </summary>
        public async Task<string> transactionHistory()
        {
            string Value = "";
            try
            {
                UpiTransactionHistoryRequest history = new UpiTransactionHistoryRequest();
                history.MobileNumber = FinUPIData.mobileNo;
                string body = JsonConvert.SerializeObject(history);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.TransactionHistory, history, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }

        /// <summary>
        /// Posts to GetUpiMandateList with only MobileNumber set. mandateHistoryCompleted uses the
        /// same endpoint but also fills PayeeAddress.
        /// </summary>
        public async Task<string> mandateHistoryActive()
        {
            string Value = "";
            try
            {
                UpiTransactionHistoryRequest history = new UpiTransactionHistoryRequest();
                history.MobileNumber = FinUPIData.mobileNo;
                string body = JsonConvert.SerializeObject(history);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiMandateList, history, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
        /// <summary>
        /// Identical to mandateHistoryActive except that PayeeAddress is set to
        /// FinUPIData.VirtualId. That one field is the only difference between the two bodies.
        /// </summary>
        public async Task<string> mandateHistoryCompleted()
        {
            string Value = "";
            try
            {
                UpiTransactionHistoryRequest history = new UpiTransactionHistoryRequest();
                history.MobileNumber = FinUPIData.mobileNo;
                history.PayeeAddress = FinUPIData.VirtualId;
                string body = JsonConvert.SerializeObject(history);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiMandateList, history, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }

        /// <summary>
        /// PayeeAddress takes FinUPIData.AllVirtualId rather than VirtualId, and the body goes to
        /// the separate pending-mandate endpoint.
        /// </summary>
        public async Task<string> mandatePendingHistory()
        {
            string Value = "";
            try
            {
                UpiMandateList upiMandateList = new UpiMandateList();
                upiMandateList.PayeeAddress = FinUPIData.AllVirtualId;
                string body = JsonConvert.SerializeObject(upiMandateList);
                
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiPendingMandateList, upiMandateList, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }

        /// <summary>
        /// Sends only the mandate UMN passed in, wrapped in UmnMandate. Nothing from FinUPIData is
        /// added.
        /// </summary>
        public async Task<string> GetUpiAccountDetailsByUmn(string umn)
        {
            string Value = "";
            try
            {
                UmnMandate history = new UmnMandate();
                history.Umn = umn;
                string body = JsonConvert.SerializeObject(history);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUpiAccountDetailsByUmn, history, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }

        /// <summary>
        /// Posts the caller's request to DeleteFavoriteBeneficiary unchanged. The mobile number is
        /// not overwritten here, unlike UpdateGcmToken.
        /// </summary>
        public async Task<string> DeleteFavoriteBeneficiary(UpiCommonRequest Req)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(Req);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.DeleteFavoriteBeneficiary, Req, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }

        /// <summary>
        /// Sends the caller's request to UpiUrls.SetDefaultAccount; see SetAccountStatus for the
        /// other uses of this request type.
        /// </summary>
        public async Task<string> DeafaultAccount(UpiSetDefaultAccountRequest Req)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(Req);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.SetDefaultAccount, Req, false)).ToString();
            }
            catch (Exception ex)
            {

            }
            return Value;
        }
        /// <summary>
        /// Same empty-string body as GetFAQDetails. It differs from GetSecurityQuestionsForUser,
        /// which sends the user's mobile number.
        /// </summary>
        public async Task<string> getSecurityQues()
        {
            string Value = "";
            try
            {
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetSecurityQuestions, "", false)).ToString();
            }
            catch (Exception ex)
            {

            }


            return Value;
        }
        /// <summary>
        /// Check Validate Address Availability
        /// </summary>
        /// <param name="virtualid"></param>
        /// <param name="fname"></param>
        /// <param name="lname"></param>
        /// <param name="birthdate"></param>
        /// <returns></returns>
        public async Task<string> CheckValidateAddressAvailability(string virtualid, string fname, string lname, string birthdate)
        {
            string Value = "";
            try
            {
                // Name, birth date and the requested virtual id are sent exactly as given, next to
                // FinUPIData.mobileNo. The birth date string is not parsed, so the caller must
                // supply the format the server expects.
                UpiCheckVPARequest upiValidateAddress = new UpiCheckVPARequest();
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;
                upiValidateAddress.VirtualId = virtualid;
                upiValidateAddress.FirstName = fname;
                upiValidateAddress.LastName = lname;
                upiValidateAddress.BirthDate = birthdate;                

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.CheckValidateAddressAvailability, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            
            return Value;
        }
        /// <summary>
        /// Get Mobile Number
        /// </summary>
        /// <param name="GuidNum"></param>
        /// <returns></returns>
        public async Task<string> GetMobileNumber(string GuidNum)
        {
            string Value = "";
            try
            {
                // The body holds only the device binding GUID. No mobile number is sent, since
                // that number is what the call asks for.
                UpiGetMobileNumberRequest upiValidateAddress = new UpiGetMobileNumberRequest();
                upiValidateAddress.DeviceBindingGuid = GuidNum;              

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetMobileNumber, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }            

            return Value;
        }
        /// <summary>
        /// Get GUID Number
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="deviceid"></param>
        /// <returns></returns>
        public async Task<string> GetGuidDetails(string imei, string deviceid)
        {
            string Value = "";
            try
            {
                // Posts to UpiUrls.InitializeDevice, not to any GUID-named endpoint.
                // FinUPIData.Appversion goes along with the IMEI and device id.
                UpiInitializeDevice upiValidateAddress = new UpiInitializeDevice();
                upiValidateAddress.Imei = imei;
                upiValidateAddress.DeviceId = deviceid;
                upiValidateAddress.AppVersion = FinUPIData.Appversion;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.InitializeDevice, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// Validate User
        /// </summary>
        /// <returns></returns>
        public async Task<string> ValidateUser()
        {
            string Value = "";
            // Unlike the other methods, the request is built and storage is read before the try
            // block. An exception from CrossSecureStorage therefore reaches the caller instead of
            // becoming "". A missing key sends a null MobileNumber.
            UpiValidateUserRegistration upiValidateAddress = new UpiValidateUserRegistration();            
            upiValidateAddress.MobileNumber = CrossSecureStorage.Current.GetValue("MobileNoSetting", null);

            try
            {
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ValidateUserRegistration, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return Value;
        }
        /// <summary>
        /// Login Request
        /// </summary>
        /// <param name="Ppin"></param>
        /// <returns></returns>
        public async Task<string> LoginRequest(string Ppin)
        {
            string Value = "";
            try
            {
                // The PIN is sent as given, with the session's virtual id, mobile number and app
                // version from FinUPIData.
                UpiLoginRequest upiValidateAddress = new UpiLoginRequest();
                upiValidateAddress.VirtualId = FinUPIData.VirtualId;
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;
                upiValidateAddress.PspPin = Ppin;
                upiValidateAddress.AppVersion = FinUPIData.Appversion;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ValidateLogin, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }

        /// <summary>
        /// Reuses the login request shape without PspPin or AppVersion; only the two identity
        /// fields are filled.
        /// </summary>
        public async Task<string> GetComplaintList()
        {
            string Value = "";
            try
            {
                UpiLoginRequest upiValidateAddress = new UpiLoginRequest();
                upiValidateAddress.VirtualId = FinUPIData.VirtualId;
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetComplaintList, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// Registered User
        /// </summary>
        /// <param name="RegReq"></param>
        /// <returns></returns>
        public async Task<string> RegisterUser(UpiRegisterUserRequest RegReq)
        {
            string Value = "";
            try
            {
                // Forwards the caller's registration request unchanged. updateProfile sends the
                // same type to a different endpoint.
                string body = JsonConvert.SerializeObject(RegReq);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RegisterUser, RegReq, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// Confirm pending Request
        /// </summary>
        /// <returns></returns>
        public async Task<string> ConfirmPendingRequest()
        {
            string Value = "";
            try
            {
                // Sends just the mobile number to GetPendingCollectRequests; the pending collect
                // requests come back in the returned string.
                UpiPendingCollectRequests upiValidateAddress = new UpiPendingCollectRequests();
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetPendingCollectRequests, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }

        /// <summary>
        /// Runs UpiJson.GetJson first, then posts the caller's reply to ResponseUpiCollect. An
        /// exception at either step returns "".
        /// </summary>
        public async Task<string> ConfirmTransactionRequest(UpiMainRequest request)
        {
            string Value = "";
            try
            {
                UpiJson.GetJson(request);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ResponseUpiCollect, request, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// The blocking user is identified by FinUPIData's virtual id and mobile number, and
        /// BlockId becomes VirtualIdToBlock unchanged.
        /// </summary>
        public async Task<string> BlockPendingRequest(string BlockId)
        {
            string Value = "";
            try
            {
                UpiBlockVPARequest upiValidateAddress = new UpiBlockVPARequest();

                upiValidateAddress.VirtualId = FinUPIData.VirtualId;
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;
                upiValidateAddress.VirtualIdToBlock = BlockId;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestBlockCollectFromVirtualId, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return Value;
        }

        /// <summary>
        /// Posts the caller's details to UpiUrls.GetFavoriteBeneficiary; no local JSON step comes
        /// first, unlike AddFavBenef.
        /// </summary>
        public async Task<string> FavBenefeciaryAdd(UpiFavoriteBeneficiaryDetails upiFavoriteBeneficiaryDetails)
        {
            string Value = "";
            try
            {
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetFavoriteBeneficiary, upiFavoriteBeneficiaryDetails, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// Get User Profile
        /// </summary>
        /// <param name="virtualId"></param>
        /// <param name="mobileno"></param>
        /// <returns></returns>
        public async Task<string> selectProfile(string virtualId,string mobileno)
        {
            string Value = "";
            try
            {
                // MobileNumber comes from FinUPIData. VirtualId follows the same fallback as
                // ResetPspPin: stored number minus its first two characters plus BankDomainName. A
                // null or short stored value throws and gives "".
                UpiLoginRequest upiValidateAddress = new UpiLoginRequest();
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;
                if (!String.IsNullOrEmpty(FinUPIData.VirtualId))
                {
                    upiValidateAddress.VirtualId = FinUPIData.VirtualId;
                }
                else
                {
                    var mobileVal = CrossSecureStorage.Current.GetValue("MobileNoSetting", null);
                    var Mobile_un = mobileVal.Substring(2);
                    upiValidateAddress.VirtualId = Mobile_un + FinUPIData.BankDomainName;
                }
                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetUserProfile, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }

        /// <summary>
        /// Serializes first, then waits 3000 ms before the post, so a successful call takes at
        /// least three seconds. A serialization failure returns "" at once, without the wait.
        /// </summary>
        public async Task<string> SelectProfile(UpiLoginRequest profValue)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(profValue);
                await Task.Delay(3000);
                var Req = await restclient.withtokenPostAsync<string>(UpiUrls.GetUserProfile, profValue, false);
                Value = Req.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return Value;
        }

        /// <summary>
        /// Same request type as RegisterUser but posted to UpdateUserProfile. The caller decides
        /// which fields carry changes.
        /// </summary>
        public async Task<string> updateProfile(UpiRegisterUserRequest profValue)
        {
            string Value = "";
            try
            {
                string body = JsonConvert.SerializeObject(profValue);

                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.UpdateUserProfile, profValue, false)).ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return Value;
        }

        public async Task<string> AddFavBenef(UpiAddFavoriteBeneficiaryRequest upiFavoriteBeneficiaryDetails)
        {
            string Value = "";
            try
            {
                // UpiJson.GetJson's result is held in JsonString, but the post sends the request
                // object itself. An exception from GetJson skips the post.
                var JsonString = UpiJson.GetJson(upiFavoriteBeneficiaryDetails);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.AddFavoriteBeneficiary, upiFavoriteBeneficiaryDetails, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// To Register New Complaint
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<string> Reqcomplaint(UpiTransactionHistory data)
        {
            string Value = "";
            try
            {
                // Sends the whole history entry to RegisterComplaint. Requestcomplaint takes the
                // same type but targets ReqComplaint.
                string Request = JsonConvert.SerializeObject(data);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RegisterComplaint, data, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// To Delink Virtual Id
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<string> DelinkVirtualId(UpiSetDefaultAccountRequest data)
        {
            string Value = "";
            try
            {
                // Posts to DeRegisterUserByVirtualId. DeRegisterAccount below takes the same
                // request type but goes to the by-account endpoint.
                string Request = JsonConvert.SerializeObject(data);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.DeRegisterUserByVirtualId, data, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// To Dellink Account
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<string> DeRegisterAccount(UpiSetDefaultAccountRequest data)
        {
            string Value = "";
            try
            {
                // Same request type as DelinkVirtualId; only the endpoint differs,
                // DeRegisterUserByAccountNo.
                string Request = JsonConvert.SerializeObject(data);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.DeRegisterUserByAccountNo, data, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
        /// <summary>
        /// To Validate Device is already registered
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="deviceid"></param>
        /// <returns></returns>
        public async Task<string> ValidateDeviceRegistration(string imei, string deviceid)
        {
            string Value = "";
            try
            {
                // Uses the same request type as GetMobileNumber but fills Imei and DeviceId
                // instead of DeviceBindingGuid.
                UpiGetMobileNumberRequest upiValidateAddress = new UpiGetMobileNumberRequest();
                upiValidateAddress.Imei = imei;
                upiValidateAddress.DeviceId = deviceid;


                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ValidateDeviceRegistration, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// Request mandate Collect
        /// </summary>
        /// <param name="_Objectrequest"></param>
        /// <returns></returns>
        public async Task<string> RequestMandateCollect(UpiMainRequest _Objectrequest)
        {
            string Value = "";
            try
            {
                // Mandate counterpart of RequestUpiCollect: GetJson first, then a post to
                // RequestUpiCollectMandate.
                UpiJson.GetJson(_Objectrequest);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestUpiCollectMandate, _Objectrequest, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Confirm pending Request
        /// </summary>
        /// <returns></returns>
        public async Task<string> ConfirmMandateRequest() 
        {
            string Value = "";
            try
            {
                // Mandate counterpart of ConfirmPendingRequest: the same mobile-only body sent to
                // the pending-mandate endpoint.
                UpiPendingCollectRequests upiValidateAddress = new UpiPendingCollectRequests();
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.GetPendingCollectMandateRequests, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }

        /// <summary>
        /// Mandate counterpart of ConfirmTransactionRequest, posting to ResponseUpiCollectMandate
        /// after the GetJson step.
        /// </summary>
        public async Task<string> ConfirmMandateTransactionRequest(UpiMainRequest request)
        {
            string Value = "";
            try
            {
                UpiJson.GetJson(request);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ResponseUpiCollectMandate, request, false)).ToString();
            }
            catch (Exception ex)
            {
            }

            return Value;
        }
        /// <summary>
        /// Block Mandate Pending Request
        /// </summary>
        /// <param name="BlockId"></param>
        /// <returns></returns>
        public async Task<string> BlockMandatePendingRequest(string BlockId) 
        {
            string Value = "";
            try
            {
                // Same body as BlockPendingRequest. It goes to the mandate blocking endpoint, so
                // the block applies to mandate collect requests from BlockId.
                UpiBlockVPARequest upiValidateAddress = new UpiBlockVPARequest();

                upiValidateAddress.VirtualId = FinUPIData.VirtualId;
                upiValidateAddress.MobileNumber = FinUPIData.mobileNo;
                upiValidateAddress.VirtualIdToBlock = BlockId;

                string body = JsonConvert.SerializeObject(upiValidateAddress);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.RequestBlockCollectMandateFromVirtualId, upiValidateAddress, false)).ToString();
            }
            catch (Exception ex)
            {

            }

            return Value;
        }
        /// <summary>
        /// Request complaint
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<string> Requestcomplaint(UpiTransactionHistory data)
        {
            string Value = "";
            try
            {
                // Serializes and posts the entry to UpiUrls.ReqComplaint. It mirrors Reqcomplaint
                // except for the endpoint.
                string Request = JsonConvert.SerializeObject(data);
                Value = (await restclient.withtokenPostAsync<string>(UpiUrls.ReqComplaint, data, false)).ToString();
            }
            catch (Exception ex)
            {
            }
            return Value;
        }
    }
}
