/*
 * Loads the list of selectable security questions and maps a chosen question's text back to its
 * id. collectQuest fills a distinct list of question texts for binding and keeps the full records,
 * which GetQuedtionId later searches. GetQuedtionId therefore relies on a successful collectQuest
 * having run first.
 */
using PrineRo.DataService;
using PrineRo.ObvaTro;
using PrineRo.Model.PublicService.Request;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    public class SecurityQuesModel:PropertyNotifier
    {
        private DataServices service;

        /// <summary>
        /// Quselist holds distinct question texts for display; QuseMainlist keeps the full records
        /// with their ids for lookup.
        /// </summary>
        private List<string> Quselist = new List<string>();
        private List<UpiSecurityQuestions> QuseMainlist = new List<UpiSecurityQuestions>(); 

        public SecurityQuesModel()
        {
            service = new DataServices(new RestClient());
        }
        public ObservableCollection<string> QuestSource
        {
            get { return new ObservableCollection<string>(Quselist); }
        }

        public void notify()
        {
            OnPropertyChanged("QuestSource");
        }

        public async Task<bool> collectQuest()
        {
            // Cleared before the call, so if the reply is not "000" the view is notified with an
            // empty list and false is returned.
            Quselist.Clear();
            bool Isdata = false;
            var content = await service.getSecurityQues();
            UpiSecurityQuestionResponse _upiresponse = JsonConvert.DeserializeObject<UpiSecurityQuestionResponse>(content);
            if (_upiresponse.ResponseCode.Equals("000"))
            {
                Isdata = true;
                QuseMainlist = _upiresponse.Response;
                foreach (var item in _upiresponse.Response)
                {
                    // Duplicate texts are added once, so two records with the same question show
                    // one entry, and lookup returns the first record's id.
                    if (!Quselist.Contains(item.Question))
                    {
                        Quselist.Add(item.Question);
                    }
                }
            }
            OnPropertyChanged("QuestSource");

            return Isdata;
        }

        public int GetQuedtionId(string Ques)
        {
           // Expects Ques to be a text loaded by collectQuest; the id comes from the first record
           // whose question matches exactly.
           return QuseMainlist.FirstOrDefault(x => x.Question == Ques).Id;

        }
    }
}
