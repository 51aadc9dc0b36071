/*
 * Holds a beneficiary list for data binding. The list lives in a private field, and beneListSource
 * wraps it in a new ObservableCollection on every read, so a view sees changes only when the
 * beneListSource notification is raised. The constructor, notify and selectBenf all raise it.
 * selectBenf builds a select request for the stored mobile number, parses a response, and updates
 * the list and BeneficiaryNumber from it.
 */
using PrineRo.DataService;
using PrineRo.Model;
using PrineRo.Model.PublicService.Request;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    public class BenefManageViewModel : PropertyNotifier
    {
        DataServices service;
        List<BeneDetail> benefList;
        public BenefManageViewModel()
        {
            service = new DataServices(new RestClient());
            benefList = new List<BeneDetail>();
            OnPropertyChanged("beneListSource");

        }
        public ObservableCollection<BeneDetail> beneListSource
        {
            get
            {
                // The list items are copied into a new collection on each read, so edits made to
                // the returned collection never reach benefList.
                return new ObservableCollection<BeneDetail>(benefList);
            }
        }
        int _benefno;
        public int BeneficiaryNumber
        {
            get
            {
                return _benefno;
            }
            set
            {
                _benefno = value;
                OnPropertyChanged("BeneficiaryNumber");
            }
        }
        public void notify()
        {
            OnPropertyChanged("beneListSource");

        }
        public async Task selectBenf()
        {
            BenefReq CommonReq = new BenefReq();
            CommonReq.flag = "Select";
            CommonReq.mobileNo = ObvaTro.FinUPIData.mobileNo;
            string data2 = null;

            UPIValueResponse dataMw = Newtonsoft.Json.JsonConvert.DeserializeObject<UPIValueResponse>(data2);

            // Only message id "0" replaces the list and sets the count; for any other id the
            // previous list and count stay, but both notifications below still fire.
            if (dataMw.msgId.Equals("0"))
            {
                benefList = dataMw.beneDetails;
                   BeneficiaryNumber = benefList.Count;
               
                
            }
            OnPropertyChanged("BeneficiaryNumber");
            OnPropertyChanged("beneListSource");


        }
    }
}
