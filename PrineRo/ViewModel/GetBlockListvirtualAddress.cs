/*
 * Fetches the blocked list as JSON through DataServices and stores the entries. BlockListSource
 * exposes them as a fresh ObservableCollection, and change notifications make bindings re-read it
 * after GetListOfBlockedVPA runs.
 */
using PrineRo.DataService;
using PrineRo.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PrineRo.ViewModel
{
    public class GetBlockListvirtualAddress : PropertyNotifier
    {
        static bool isAvail;
        /// <summary>
        /// Lets callers make bound views re-read BlockListSource.
        /// </summary>
        public void notify()
        {
            OnPropertyChanged(nameof(GetBlockListvirtualAddress.BlockListSource));
        }
        DataServices dataServices = new DataServices(new RestClient());
        List<MainResponseBlockList_Child> Blocklist = new List<MainResponseBlockList_Child>();
        public GetBlockListvirtualAddress()
        {
          
            OnPropertyChanged(nameof(GetBlockListvirtualAddress.BlockListSource));
        }
        public ObservableCollection<MainResponseBlockList_Child> BlockListSource
        {
            get
            {
                // Each get builds a new copy, so bindings see changes only after a
                // property-changed notification.
                return new ObservableCollection<MainResponseBlockList_Child>(Blocklist);

            }
        }
        public async Task<bool> GetListOfBlockedVPA()
        {
            bool IsData = false;
            try
            {
                // Because the list is cleared first, a failed or empty response leaves it empty,
                // but no notification is raised for that case.
                Blocklist.Clear();
                MainResponseBlockList responseData = JsonConvert.DeserializeObject<MainResponseBlockList>(await dataServices.GetBlockedVpaList());
                // Only response code "000" counts as success. Any other code returns false.
                if (responseData.ResponseCode.Equals("000"))
                {
                    if (responseData.Response.Count != 0)
                    {
                        IsData = true;
                        Blocklist = responseData.Response;
                        OnPropertyChanged(nameof(GetBlockListvirtualAddress.BlockListSource));
                    }
                }
            }
            catch (Exception e3)
            {

            }
            // This is true only for a success code with at least one entry. Network, JSON or
            // null-response exceptions are swallowed and give false.
            return IsData;
        }
    }
}
