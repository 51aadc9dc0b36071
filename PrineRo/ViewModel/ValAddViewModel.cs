/*
 * View model for validating a UPI virtual address. One overload of reqValAdd fills a ReqValAdd
 * from the address and FinUPIData values and returns a message string. The other builds a
 * UpiMainRequest with device, payer, account and payee details, sends it through DataServices and
 * returns the parsed UpiMainResponse, or a code "100" fallback. The response fields are instance
 * state and are overwritten by each call, so one instance should not run overlapping calls.
 * checkamountlimit fills a CommonReq and returns false.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PrineRo.ViewModel
{
    public class ValAddViewModel : PropertyNotifier
    {
        /// <summary>
        /// Created in the constructor and used only by the two-argument reqValAdd overload.
        /// </summary>
        DataServices service;
        /// <summary>
        /// Holds the last result of the two-argument overload; it is set to null when that call
        /// fails.
        /// </summary>
        UpiMainResponse _upiresponse = new UpiMainResponse();
        /// <summary>
        /// Reused by the one-argument overload, which writes into this same instance on its catch
        /// path.
        /// </summary>
        UPIValueResponse upivalueResponse = new UPIValueResponse();

        public ValAddViewModel()
        {
            service = new DataServices(new RestClient());
        }
        /// <summary>
        /// PAY-UPI-024: Validate Virtual Address Service
        /// </summary>
        public async Task<string> reqValAdd(string virtualAdd)
        {
            // The text before the first '@' becomes the payee name, e.g. "alice@bank" gives
            // "alice"; without '@' the whole string is used. This runs outside any try, so a null
            // address throws to the caller.
            string[] VirtualAddSplit = virtualAdd.Split('@');
            ReqValAdd valAdd = new ReqValAdd();
            valAdd.mobileNo = FinUPIData.mobileNo;
            valAdd.payerAddr = FinUPIData.VirtualId;
            valAdd.payerName = "Testing";
            valAdd.payeeName = VirtualAddSplit[0];
            valAdd.payeeAddr = virtualAdd;
            // A new reference id is generated on every call.
            valAdd.txnRefId = MainUtility.GenerateUUID();
            valAdd.txnRefUrl = FinUPIData.txnRefUrl;
            valAdd.payerType = FinUPIData.PERSON;
            valAdd.payerSeqNum = "1";
            valAdd.payerCode = "0000";
            valAdd.txnType = "ValAdd";
            valAdd.accNum = null;

            var abc = " ";
            try
            {
                // Both this line and the catch below leave msgId and msg set, so the returned msg
                // is never null from these paths.
                upivalueResponse = JsonConvert.DeserializeObject<UPIValueResponse>(abc) ?? new UPIValueResponse { msgId = "Object reference not set to an instance of an object", msg = FINUPIMSG.COMMON_ERROR };
            }
            catch (Exception)
            {
                upivalueResponse.msgId = "Object reference not set to an instance of an object";
                upivalueResponse.msg = FINUPIMSG.COMMON_ERROR;
            }

            upivalueResponse.msgId.Equals("000");
            // Only the message text is returned; the caller gets no success flag from this
            // overload.
            return upivalueResponse.msg;
        }

        public async Task<UpiMainResponse> reqValAdd(UpiRegisteredAccounts _accdetails, string virtualAdd)
        {
            try
            {
                // Inside the outer try, so a null address here is caught and ends in the fallback
                // response.
                string[] VirtualAddSplit = virtualAdd.Split('@');
                UpiMainRequest _request = new UpiMainRequest();
                UpiPayerAccountDetails Payercacc_details = new UpiPayerAccountDetails();
                UpiPayeeAccountDetails Payeeacc_details = new UpiPayeeAccountDetails();
                UpiPayerDetails payerdetail = new UpiPayerDetails();
                UpiDeviceDetails deviceDetails = new UpiDeviceDetails();
                List<UpiPayeeDetails> PayeeDetailsList = new List<UpiPayeeDetails>();
                deviceDetails.APP = FinUPIData.applicationid;  //Device - Application ID
                deviceDetails.CAPABILITY = FinUPIData.CAPABILITY;
                deviceDetails.MOBILE = FinUPIData.mobileNo;     // Mobile No
                deviceDetails.IP = FinUPIData.ip;   // IP Address
                deviceDetails.LOCATION = FinUPIData.location;  //Geo Location
                deviceDetails.OS = FinUPIData.appOs;
                deviceDetails.TYPE = FinUPIData.deviceType;    //Mobile or Tablet
                deviceDetails.GEOCODE = FinUPIData.geoCode;      //Geo Location Code
                deviceDetails.ID = FinUPIData.deviceId;    // Device ID
                payerdetail.Address = _accdetails.VirtualId;      // User virtual address
                payerdetail.SequenceNumber = FinUPIData.payerSeqNum;
                payerdetail.Type = FinUPIData.PERSON;
                payerdetail.Code = FinUPIData.payerCode;
                payerdetail.Name = FinUPIData.payermame;  // Name of User
                Payercacc_details.AccountNumber = _accdetails.AccountNumber;   // Account Number of User
                Payercacc_details.AccountType = _accdetails.AccountType;
                Payercacc_details.AddressType = UpiAddressType.ACCOUNT;
                Payercacc_details.Ifsc = _accdetails.Ifsc;
                Payeeacc_details.AccountNumber = _accdetails.AccountNumber;   // Account Number of User
                Payeeacc_details.AccountType = _accdetails.AccountType;
                Payeeacc_details.AddressType = UpiAddressType.ACCOUNT;
                Payeeacc_details.Ifsc = _accdetails.Ifsc;
                // Exactly one payee entry is sent, named by the part of the address before '@'.
                PayeeDetailsList.Add(new UpiPayeeDetails
                {
                    Address = virtualAdd,
                    Type = FinUPIData.PERSON,
                    SequenceNumber = FinUPIData.payerSeqNum,
                    Code = FinUPIData.payerCode,
                    Name = VirtualAddSplit[0],
                });
                // The transaction id comes from shared FinUPIData rather than being generated per
                // call.
                _request.TransactionId = FinUPIData.transactionId;
                _request.TransactionType = "ValAdd";
                _request.Note = "Validate Address";
                _request.PayerDetails = payerdetail;
                _request.PayerDeviceDetails = deviceDetails;
                _request.PayerAccountDetails = Payercacc_details;
                _request.PayeeDetails = PayeeDetailsList;
                // Returns the raw response text, which is parsed below.
                var result = await service.RequestUpiValidateAddress(_request);
                try
                {
                    // A parse error is rethrown to the outer catch, so both send and parse
                    // failures go through the same null-and-fallback handling.
                    _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(result);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            catch (Exception)
            {
                _upiresponse = null;
            }
            // A null response, from an exception or from the parser returning null, becomes code
            // "100" with the common error text in both message fields.
            return _upiresponse ?? new UpiMainResponse { ResponseCode = "100", ResponseMessage = FINUPIMSG.COMMON_ERROR, Response = FINUPIMSG.COMMON_ERROR };
        }
        /// <summary>
        /// PAY-UPI-039: Check Amount Limit Service
        /// </summary>
        public async Task<bool> checkamountlimit(string useramount, string acc_num)
        {
            // The request is filled from the user amount, the account number and the stored mobile
            // number and update flag.
            CommonReq commonreq = new CommonReq();
            commonreq.mobileNo = FinUPIData.mobileNo;
            commonreq.limitAmount = useramount;
            commonreq.accNum = acc_num;
            commonreq.flag = FinUPIData.UPDATE_FLAG;
            // The result is false for every input.
            return false;
        }
    }
}
