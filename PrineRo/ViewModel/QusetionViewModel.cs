/*
 * Fetches the security question stored for the current user and exposes its text and id as
 * bindable properties. The async call deserializes the service reply and, on success code "000",
 * copies the question into SecurityAnswer and its id into Id_Security, raising change
 * notifications through the setters. It returns whether a question was found, and any failure
 * gives false.
 */
using PrineRo.DataService;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PrineRo.ViewModel
{
    public class QusetionViewModel : PropertyNotifier
    {

        private DataServices service;
        private int SecurityId;
        private string _securityAnswer;
        /// <summary>
        /// Created up front so that the parse-failure branch has an object to mark as failed.
        /// </summary>
        UpiSecurityQuestionResponse _upiresponse = new UpiSecurityQuestionResponse();

        public QusetionViewModel()
        {
            service = new DataServices(new RestClient());
        }

        public int Id_Security
        {
            get { return SecurityId; }
            set { SecurityId = value; OnPropertyChanged("Id_Security"); }
        }

        public string SecurityAnswer
        {
            get { return _securityAnswer; }
            set { _securityAnswer = value; OnPropertyChanged("SecurityAnswer"); }
        }

        /// <summary>
        /// Gets the security question assigned to the user
        /// </summary>
        public async Task<bool> GetSecurityQuestionsForUser()
        {
            // Stays false unless the reply parses and carries code "000"; an exception from the
            // service call also ends with false.
            bool Value=false;
            try
            {
                var _getResponse = await service.GetSecurityQuestionsForUser();
                try
                {
                    _upiresponse = JsonConvert.DeserializeObject<UpiSecurityQuestionResponse>(_getResponse);
                }
                catch (Exception ex)
                {
                    // A reply that cannot be parsed is marked "100" / "Failure", which fails the
                    // "000" test below.
                    _upiresponse.ResponseCode = "100";
                    _upiresponse.ResponseMessage = "Failure";
                }
                if (_upiresponse.ResponseCode.Equals("000"))
                {
                    Value = true;
                    // Each item overwrites the two properties, so with several questions only the
                    // last one remains; for example, items with ids 3 and 7 leave Id_Security at
                    // 7.
                    foreach (var item in _upiresponse.Response)
                    {
                        SecurityAnswer = item.Question;
                        Id_Security = item.Id;
                    }

                }

            }
            catch(Exception e)
            {
                Value = false;
            }
            return Value;
        }


    }
}
