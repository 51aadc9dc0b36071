using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Newtonsoft.Json;
using PrineRo.Model.RequestModel;

namespace PrineRo.Droid.Utilities
{
    // CL result: "credBlocks" (JSON object keyed by subtype, each {type, subType, data}) or "error" -> the awaiting openUPILibray task.
    public partial class FinHandler
    {
        void onCommonLibraryBalanceEnquiryResponse(Bundle resultData)
        {
            var credDetails = new List<UpiCredDetails>();
            var credBlocks = resultData.GetString("credBlocks");
            if (string.IsNullOrEmpty(resultData.GetString("error")) && !string.IsNullOrEmpty(credBlocks))
                credDetails = JsonConvert.DeserializeObject<Dictionary<string, UpiCredDetails>>(credBlocks).Values.ToList();
            MainActivity.BalanceTaskCompletionSource?.TrySetResult(credDetails);
        }
    }
}
