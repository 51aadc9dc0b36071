/*
 * Generic asynchronous table and item operations. SaveItemAsync takes a list and GetItemAsync an
 * int id; create, save and delete return an int.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineRo.Interface
{
    public interface ISQLiteAsyncConnection
    {
        Task<int> CreateTableAsync<T>();
        Task<T> GetItemsAsync<T>();
        Task<T> GetItemsNotDoneAsync<T>();
        Task<T> GetItemAsync<T>(int id);
        Task<int> SaveItemAsync<T>(List<T> item);
        Task<int> DeleteItemAsync<T>(object item);
    }
}
