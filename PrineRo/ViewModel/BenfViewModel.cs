/*
 * Loads a user's favourite beneficiaries from the data service and shapes them into lists a view
 * can bind to. collectfavBenefDeatils clears every list, fetches the favourites, and on response
 * code "000" keeps the raw list. Unless the favourite type converts to 5, it also splits the
 * entries into a display list chosen by transaction type and into send or collect lists chosen by
 * favourite type. Each ...Source property returns a new ObservableCollection copy, so a view
 * refreshes only after OnPropertyChanged is raised for that name. GetDetails reads the static
 * favbenList, and checkifBenExists refetches the favourites and overwrites FavFilterList.
 */
using PrineRo.DataService;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
   public class BenfViewModel :PropertyNotifier,IDisposable
    {
        DataServices service = new DataServices(new RestClient());
        /// <summary>
        /// This field is static, so a load in one instance is seen by GetDetails and
        /// favbenListSource on every other instance. On success it is reassigned to the response
        /// list itself.
        /// </summary>
        public static List<UpiFavoriteBeneficiaryDetails> favbenList = new List<UpiFavoriteBeneficiaryDetails>();
        /// <summary>
        /// Holds the raw favourites from the latest fetch. Both collectfavBenefDeatils and
        /// checkifBenExists write to it, and only the first raises notifications.
        /// </summary>
        List<UpiFavoriteBeneficiaryDetails> FavFilterList = new List<UpiFavoriteBeneficiaryDetails>();
        /// <summary>
        /// Holds one row per favourite whose transaction type is 0 to 4, each row pairing labels
        /// with values for a generic favourites view.
        /// </summary>
        List<FavModel> FavDispList = new List<FavModel>();
        /// <summary>
        /// FavcollectDispList gets the entries with favourite type 1 and FavsendList the entries
        /// with type 0; an entry with any other favourite type goes into neither list.
        /// </summary>
        List<FavModel> FavcollectDispList = new List<FavModel>();
        List<FavModel> FavsendList = new List<FavModel>();
        public ObservableCollection<UpiFavoriteBeneficiaryDetails> favbenListSource
        {
            get
            {
                return new ObservableCollection<UpiFavoriteBeneficiaryDetails>(favbenList);

            }
        }
        public ObservableCollection<FavModel> favbenListDispSource
        {
            get
            {
                return new ObservableCollection<FavModel>(FavDispList);

            }
        }
        public ObservableCollection<FavModel> favCollectListDispSource
        {
            get
            {
                return new ObservableCollection<FavModel>(FavcollectDispList);

            }
        }
        public ObservableCollection<FavModel> favSendListDispSource
        {
            get
            {
                return new ObservableCollection<FavModel>(FavsendList);

            }
        }
        public ObservableCollection<UpiFavoriteBeneficiaryDetails> allbenrfListsource
        {
            get
            {
                return new ObservableCollection<UpiFavoriteBeneficiaryDetails>(FavFilterList);

            }
        }
        /// <summary>
        /// Re-raises only three of the five list notifications, so favCollectListDispSource and
        /// favSendListDispSource are not refreshed by this call.
        /// </summary>
        public void notify()
        {
           
            OnPropertyChanged("allbenrfListsource");
            OnPropertyChanged("favbenListDispSource");
            OnPropertyChanged("favbenListSource");
        }
        /// <summary>
        /// Because favbenList is static, favbenListSource can already hold entries loaded by
        /// another instance when this constructor runs.
        /// </summary>
        public BenfViewModel()
        {
            OnPropertyChanged("allbenrfListsource");
            OnPropertyChanged("favbenListDispSource");
            OnPropertyChanged("favbenListSource");

        }

        public async Task<bool> collectfavBenefDeatils(UpiFavoriteBeneficiaryDetails CommonReq,FavoriteType type)
        {

            bool isdataExist = false;
            try
            {
                // The lists are cleared before the fetch. If the call then fails or returns a code
                // other than "000", all lists are left empty but no notification fires, so bound
                // views keep their last copies. Clearing the static favbenList also empties it for
                // every other instance.
                favbenList.Clear();
                FavDispList.Clear();
                FavFilterList.Clear();
                FavsendList.Clear();
                FavcollectDispList.Clear();
                var data2 = await service.FavBenefeciaryAdd(CommonReq);

                UpiFavoriteBeneficiary dataMw = JsonConvert.DeserializeObject<UpiFavoriteBeneficiary>(data2);
                if (dataMw.ResponseCode.Equals("000"))
                {
                    isdataExist = true;
                    // FavFilterList and favbenList now refer to the same response list, so a later
                    // change made through one is seen through the other.
                    FavFilterList = dataMw.Response;
                    favbenList = dataMw.Response;
                    // Convert.ToInt16 yields the enum's underlying value. For value 5 the display,
                    // send and collect lists stay empty, while the raw lists are still filled and
                    // the method still returns true.
                    if (Convert.ToInt16(type)!= 5)
                    {
                        foreach(UpiFavoriteBeneficiaryDetails det in FavFilterList)
                        {
                            // Transaction type 0 shows the virtual address, 1 the account number,
                            // 2 the beneficiary mobile number, and 3 and 4 both show the Aadhaar
                            // number; any other type adds no row. Example: an entry with
                            // TransactionType 1 and FavoriteType 0 appears in FavDispList with its
                            // account number and in FavsendList with its virtual address.
                            switch (det.TransactionType)
                            {
                                case 0:
                                    FavDispList.Add(new FavModel() { dispalaName1 = "Payee Name :", dispalaName2 = "Virtual ID :", dispalaName3 = "Amount :", Value1 = det.Name, Value2 = det.FavoriteVirtualAddress, Value3 = det.Amount,
                                    SerialNumber=det.SerialNumber});
                                    break;
                                case 1:
                                    FavDispList.Add(new FavModel()
                                    {
                                        dispalaName1 = "Payee Name :",
                                        dispalaName2 = "Account No :",
                                        dispalaName3 = "Amount :",
                                        Value1 = det.Name,
                                        Value2 = det.AccountNumber,
                                        Value3 = det.Amount,
                                        SerialNumber = det.SerialNumber
                                    }) ;
                                    break;
                                case 2:
                                    FavDispList.Add(new FavModel()
                                    {
                                        dispalaName1 = "Payee Name :",
                                        dispalaName2 = "Mobile No :",
                                        dispalaName3 = "Amount :",
                                        Value1 = det.Name,
                                        Value2 = det.BeneficiaryMobileNumber,
                                        Value3 = det.Amount,
                                        SerialNumber = det.SerialNumber
                                    });
                                    break;
                                case 3:
                                    FavDispList.Add(new FavModel()
                                    {
                                        dispalaName1 = "Payee Name :",
                                        dispalaName2 = "Aadhaar No :",
                                        dispalaName3 = "Amount :",
                                        Value1 = det.Name,
                                        Value2 = det.AadharNumber,
                                        Value3 = det.Amount,
                                        SerialNumber = det.SerialNumber
                                    });
                                    break;
                                case 4:
                                    FavDispList.Add(new FavModel()
                                    {
                                        dispalaName1 = "Payee Name :",
                                        dispalaName2 = "Aadhaar No :",
                                        dispalaName3 = "Amount :",
                                        Value1 = det.Name,
                                        Value2 = det.AadharNumber,
                                        Value3 = det.Amount,
                                        SerialNumber = det.SerialNumber
                                    });
                                    break;
                            }
                            switch (det.FavoriteType)
                            {
                                case 0:
                                    FavsendList.Add(new FavModel() { dispalaName1 = "Payee Name :", dispalaName2 = "Virtual ID :", dispalaName3 = "Amount :", Value1 = det.Name, Value2 = det.FavoriteVirtualAddress, Value3 = det.Amount,
                                        SerialNumber = det.SerialNumber });
                                    break;
                                case 1:
                                    FavcollectDispList.Add(new FavModel()
                                    {
                                        dispalaName1 = "Payee Name :",
                                        dispalaName2 = "Virtual ID :",
                                        dispalaName3 = "Amount :",
                                        Value1 = det.Name,
                                        Value2 = det.FavoriteVirtualAddress,
                                        Value3 = det.Amount,
                                        SerialNumber = det.SerialNumber
                                    });
                                    break;
                            }

                        }
                    }
                    // All five list notifications fire only on this success path, so bound views
                    // pick up fresh copies of every list.
                    OnPropertyChanged("favbenListSource");
                    OnPropertyChanged("allbenrfListsource");
                    OnPropertyChanged("favbenListDispSource");
                    OnPropertyChanged("favCollectListDispSource");
                    OnPropertyChanged("favSendListDispSource");
                }
                else
                {
                    var msg = dataMw.ResponseMessage;
                }
            }

            catch (Exception)
            {
                {
                    
                    // The method returns the flag as it stands. It is false if the exception came
                    // before the "000" check passed, and true if it came while the lists were
                    // being built, which leaves them partly filled.
                    return isdataExist;
                }
            }
           
            return isdataExist;


        }
        /// <summary>
        /// Searches the static list from the last successful load. It returns null when no entry
        /// has that serial number, and the first match if serial numbers repeat.
        /// </summary>
        public UpiFavoriteBeneficiaryDetails GetDetails(int srno)
        {
            return favbenList.FirstOrDefault(x => x.SerialNumber == srno);

        }

        /// <summary>
        /// Refetches the favourites using only the stored mobile number, then overwrites
        /// FavFilterList without raising notifications. A non-zero PaymentMode must match both the
        /// name and the transaction type; PaymentMode 0 ignores BenName and matches only the
        /// virtual address. Example: with PaymentMode 1, a name "A" stored only with
        /// TransactionType 2 gives false. Any response code other than "000" also gives false.
        /// </summary>
        public async Task<bool> checkifBenExists(string BenName,int PaymentMode,string virtualId)
        {
            UpiFavoriteBeneficiaryDetails CommonReq = new UpiFavoriteBeneficiaryDetails();
            CommonReq.MobileNumber = ObvaTro.FinUPIData.mobileNo;
            var data2 = await service.FavBenefeciaryAdd(CommonReq);

            UpiFavoriteBeneficiary dataMw = JsonConvert.DeserializeObject<UpiFavoriteBeneficiary>(data2);
            if (dataMw.ResponseCode == "000")
            {
                FavFilterList = dataMw.Response;

                if(PaymentMode != 0)
                {
                    for (int k = 0; k < FavFilterList.Count; k++)
                    {
                        if(FavFilterList[k].Name ==BenName && FavFilterList[k].TransactionType == PaymentMode)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                
                else
                {
                    for (int k = 0; k < FavFilterList.Count; k++)
                    {
                        if (FavFilterList[k].FavoriteVirtualAddress == virtualId )
                        {

                            return true;
                        }

                    }
                    return false;
                }
               
            }

            else
            {
                return false;
            }

            
        }

        /// <summary>
        /// Sends the add request and returns the parsed response unchanged. No list is refreshed
        /// here, so a caller that wants the new favourite shown has to reload the lists through
        /// collectfavBenefDeatils.
        /// </summary>
        public async Task<UpiMainResponse> AddFavoriteBeneficiary(UpiAddFavoriteBeneficiaryRequest CommonReq)
        {
            var data2 = await service.AddFavBenef(CommonReq);
            UpiMainResponse dataMw = JsonConvert.DeserializeObject<UpiMainResponse>(data2);

            return dataMw;

        }

        

        public void Dispose()
        {
            
        }
    }
}
