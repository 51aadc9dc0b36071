/*
 * Hands out one shared SQLite async connection that is created on the first read of DAUtil and
 * then reused by every caller through the static field.
 */
using PrineRo.Model.PublicService.Response;
using PrineRo.Model.RequestModel;
using PrineRo.ViewModel;
using Newtonsoft.Json;

namespace PrineRo.Helpers
{
    public class DBAcces
    {
        static SQLiteAsyncConnection dbUtils;
        public static SQLiteAsyncConnection DAUtil
        {
            get
            {
                if (dbUtils == null)
                {
                    dbUtils = new SQLiteAsyncConnection(string.Empty);
                }

                return dbUtils;
            }
        }
    }
}
