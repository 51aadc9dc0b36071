/*
 * Supplies the post-login header text and a carousel of image names. The carousel list is a static
 * field shared by every instance: the constructor seeds "add1.jpg", and getCarouselList replaces
 * that placeholder with URLs from InitializeApplication when the list holds at most one entry.
 */
using PrineRo.DataService;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Views;
using PrineRo.Model.RequestModel;
using PrineRo.Views.MasterViews;
using Xamarin.Forms;
using Plugin.Connectivity;
using Acr.UserDialogs;
namespace PrineRo.ViewModel
{
    public class LoginViewModel : PropertyNotifier
    {
        DataServices service;
        private string _loginname;
        private string _logintime;
        private RestClient dataService;
        int _position;
        List<String> _carouselList;
        /// <summary>
        /// Static, so entries loaded once persist across instances; CarouselList points at this
        /// same list object.
        /// </summary>
        public static List<String> imagelist = new List<string>();
        /// <summary>
        /// LonginName and LoginTime raise no change notification, so the view sees only the values
        /// set in the constructor.
        /// </summary>
        public string LonginName
        {
            get
            {
                return _loginname;
            }
            set
            {
                _loginname = value;
            }
        }
        public string LoginTime
        {
            get
            {
                return _logintime;
            }
            set
            {
                _logintime = value;
            }
        }

        public LoginViewModel()
        {
            try
            {
                if (!(imagelist.Contains("add1.jpg")))
                {
                    imagelist.Add("add1.jpg");
                }
                CarouselList = imagelist;
                service = new DataServices(new RestClient());
                dataService = new RestClient();
                // The login name falls back to secure storage under "loginNameSettings" when
                // FinUPIData.loginName is empty.
                if (string.IsNullOrEmpty(FinUPIData.loginName))
                {
                    LonginName =  Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("loginNameSettings");
                }
                else
                {
                    LonginName = FinUPIData.loginName;
                }
                LoginTime = FinUPIData.loginTime;
            }
            catch (Exception d)
            {
                
            }
        }
        public int Position { get { return _position; } set { _position = value; OnPropertyChanged(nameof(Position)); } }
        public List<String> CarouselList { get { return _carouselList; } set { _carouselList = value; OnPropertyChanged(nameof(CarouselList)); } }
        public async Task getCarouselList()
        {
            try
            {
                // Fetching happens only while the list holds at most the seeded placeholder. The
                // list is cleared first, so if the reply is not "000" or the call throws, the
                // carousel, which shares this list, is left empty without a change notification.
                if (imagelist.Count <= 1)
                {
                    imagelist.Clear();
                    UpiMainResponse responseData = JsonConvert.DeserializeObject<UpiMainResponse>(await service.InitializeApplication());
                    if (responseData.ResponseCode.Equals("000"))
                    {

                        foreach (var item in responseData.AddUrlList)
                        {
                            imagelist.Add(item.ToString());
                        }
                        CarouselList = imagelist;
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
        }
    }
}
