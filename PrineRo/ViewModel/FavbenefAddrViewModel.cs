/*
 * Builds a favourite-beneficiary request from form values, posts it through a DataServices
 * instance and returns the reply's Response text or its ResponseMessage. Blank inputs become the
 * literal "NA" through setNA before sending. getTransactionType turns a display label into the
 * integer TransactionType that callers pass back in as tanstype.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    public class FavbenefAddrViewModel
    {
        DataServices service = new DataServices(new RestClient());

        /// <summary>
        /// Returns Response when ResponseCode is "000" and ResponseMessage otherwise, so callers
        /// get a displayable string either way. The payer's number comes from FinUPIData.mobileNo,
        /// while mobileno is the beneficiary's.
        /// </summary>
        public async Task<string> AdFavbeneficiary(int mode, string name, string _accountno, string _adharno, string ifsc, string iin, string mmid, string mobileno, string virtualadd, string amount, string adhariin, int tanstype)
        {
            string _result = null;

            UpiAddFavoriteBeneficiaryRequest AddFavoriteBeneficaryObject = new UpiAddFavoriteBeneficiaryRequest();
            AddFavoriteBeneficaryObject.Name = name;
            AddFavoriteBeneficaryObject.TransactionType = tanstype;
            AddFavoriteBeneficaryObject.AccountNumber = setNA(_accountno);
            // The Aadhaar field depends on iin: with no IIN, _adharno is sent; with any IIN,
            // adhariin is sent instead, even if _adharno is filled.
            AddFavoriteBeneficaryObject.AadharNumber = string.IsNullOrEmpty(iin) ? setNA(_adharno) : setNA(adhariin);
            AddFavoriteBeneficaryObject.Ifsc = setNA(ifsc);
            AddFavoriteBeneficaryObject.Iin = setNA(iin);
            AddFavoriteBeneficaryObject.Mmid = setNA(mmid);
            AddFavoriteBeneficaryObject.MobileNumber = FinUPIData.mobileNo;
            AddFavoriteBeneficaryObject.FavoriteVirtualAddress = setNA(virtualadd);
            // A mode of 5 stores a Collect favourite; every other mode, including 0, stores Pay.
            if (mode == 5)
            {
                AddFavoriteBeneficaryObject.FavoriteType = FavoriteType.Collect;
            }
            else
            {
                AddFavoriteBeneficaryObject.FavoriteType = FavoriteType.Pay;
            }
            // Amount is the one optional text field not passed through setNA, so an empty amount
            // is sent as given.
            AddFavoriteBeneficaryObject.Amount = amount;
            AddFavoriteBeneficaryObject.BeneficiaryMobileNumber = setNA(mobileno);

            UpiMainResponse _upiresponse = JsonConvert.DeserializeObject<UpiMainResponse>(await service.AddFavBenef(AddFavoriteBeneficaryObject));
            if (_upiresponse.ResponseCode.Equals("000"))
            {
                _result = _upiresponse.Response;
            }
            else
            {
                _result = _upiresponse.ResponseMessage;
            }
            return _result;
        }


        /// <summary>
        /// Null, empty and whitespace-only strings all become "NA"; e.g. "  " returns "NA", while "
        /// 12 " is returned untouched.
        /// </summary>
        public string setNA(string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return "NA";
            }
            return value;
        }

        /// <summary>
        /// Labels must match exactly, including case and spaces; any other label, or null, leaves
        /// the result at 0.
        /// </summary>
        public int getTransactionType(string type)
        {
            int transType = 0;
            switch (type)
            {
                case "VirtualID":
                    transType = (int)TransactionType.Vpa;
                    break;

                case "IFSC":
                    transType = (int)TransactionType.AccountIfsc;
                    break;

                case "MobileNo":
                    transType = (int)TransactionType.MobileMmid;
                    break;

                case "Aadhar and IIN":
                    transType = (int)TransactionType.AadhaarIin;
                    break;

                case "Aadhar":
                    transType = (int)TransactionType.OnlyAadhar;
                    break;
            }
            return transType;
        }
    }
}
