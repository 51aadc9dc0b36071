/*
 * Abstracts HTTP calls by verb, each returning the caller's type T. POST and PUT also take a
 * payload, and every call accepts useAuthToken, which defaults to false.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace PrineRo.DataService
{
    public interface IRestClient
    {
        Task<T> GetAsync<T>(string url, bool useAuthToken = false);
        Task<T> PostAsync<T>(string url, object payload, bool useAuthToken = false);
        Task<T> PutAsync<T>(string url, object payload, bool useAuthToken = false);
        Task<T> DeleteAsync<T>(string url, bool useAuthToken = false);
    }
}
