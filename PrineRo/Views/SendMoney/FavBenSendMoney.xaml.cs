/*
 * Shows a saved favourite beneficiary so money can be sent to them. The constructor stores the
 * given details, copies the name into the shared FinUPIData.BeneNameCL, creates the data service
 * and view models, and attaches the button handlers. setData fills the entry fields for one of
 * five modes from the stored details. Both back buttons return to the navigation root.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Views.SendMoney
{
    public partial class FavBenSendMoney : ContentPage
    {
        private PyaInfoData payinfo;

        private DBAccountDetails _dbViewModel;

        private ValAddViewModel _valViewModel;

        private FavbenefAddrViewModel _fav;

        private DataServices service;

        private UpiRegisteredAccounts _accdetails;

        private string payeeName;

        private List<string> sendmoneytype = new List<string>();

        private bool flag = true;

        public string[] cred = { "pay" };

        public int index;

        /// <summary>
        /// This is the beneficiary record passed to the constructor. setData reads every value it
        /// shows from here, so this must be set before setData runs.
        /// </summary>
        UpiFavoriteBeneficiaryDetails allData;

        bool RanOnlyOnce;

        public FavBenSendMoney(UpiFavoriteBeneficiaryDetails details)
        {
            InitializeComponent();
            allData = details; 

            // This writes to a static value, so the name stays readable by other code after this
            // page is gone.
            FinUPIData.BeneNameCL = allData.Name;
            RanOnlyOnce = true;
            service = new DataServices(new RestClient());
            _dbViewModel = new DBAccountDetails();
            _valViewModel = new ValAddViewModel();
            _fav = new FavbenefAddrViewModel();
            payinfo = new PyaInfoData();
            sendBtn.Clicked += SendBtn_Clicked;
            benMMIDEntry.FinIsPass = false;

            backbtn.Clicked += Backbtn_Clicked;
            backbtnAcc.Clicked += BackbtnAcc_Clicked;



        }
        /// <summary>
        /// This pops every page above the root, not only this one, so the whole send flow is left
        /// in one step.
        /// </summary>
        private async void BackbtnAcc_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }

        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// The mode chooses the fields: 0 is virtual address and name, 1 is account number and
        /// IFSC, 2 is mobile number and MMID, 3 is Aadhaar number with IIN, and 4 is Aadhaar number
        /// alone. Any other value changes nothing. Each case clears its note field.
        /// </summary>
        void setData(int mode)
        {
            switch (mode)
            {
                case 0:
                    {
                        ShowHideStack(mode);
                        virtualidEntry.FinEntryText = allData.FavoriteVirtualAddress;
                        nameEntry.FinEntryText = allData.Name;
                        noteEntry.FinEntryText = "";
                        break;
                    }
                case 1:
                    {
                        // If ShowHideStack or an assignment throws, the exception is swallowed and
                        // the break below ends the case, so the remaining fields keep their
                        // earlier values.
                        try
                        {
                            ShowHideStack(mode);
                            benAccountEntry.FinEntryText = allData.AccountNumber;
                            benIFSCEntry.FinEntryTextOther = allData.Ifsc;
                            accIfscNoteEntry.FinEntryText = "";
                            break;
                        }
                        catch (Exception)
                        {

                        }
                        break;
                       
                    }  
                case 2:
                    {
                        ShowHideStack(mode);
                        benMobileNoEntry.FinEntryText = allData.BeneficiaryMobileNumber;
                        benMMIDEntry.FinEntryText = allData.Mmid;
                        bymobileNoteEntry.FinEntryText = "";
                        break;
                    }
                case 3:
                    {
                        ShowHideStack(mode);
                        // Cases 3 and 4 both read AadharNumber but put it in different entries,
                        // and only case 3 also fills IIN.
                        benIINAdharNoEntry.FinEntryText = allData.AadharNumber;
                        IINEntery.FinEntryText = allData.Iin;
                        byAdharIINNoteEntry.FinEntryText = "";
                        break;
                    }
                case 4:
                    {
                        ShowHideStack(mode);
                        benAdharNoEntry.FinEntryText = allData.AadharNumber;
                        byAdharNoteWordEntry.FinEntryText = "";

                        break;
                    }
            }
        }
    }
}
