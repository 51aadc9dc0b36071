/*
 * Wraps one SQLite connection from the platform dependency service and runs table creation, saves
 * and deletes on background tasks. Before any save or delete, every string property of the object
 * is replaced in place with its AES form under FinUPIData.FinKey, so callers' objects hold
 * ciphertext after the call. Saves follow update-then-insert keyed on the primary key. All methods
 * share the single connection field.
 */
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SQLiteNetExtensions.Extensions;
using Xamarin.Forms;

namespace PrineRo.ViewModel
{
    /// <summary>
    /// Database access point that encrypts string data before it reaches the table.
    /// </summary>
    public class SQLiteAsyncConnection
    {
        SQLiteConnection _connection;

        public SQLiteAsyncConnection(string dbPath)
        {
            // The connection comes from the platform's ISQLite implementation, not from the path
            // argument.
            _connection = DependencyService.Get<ISQLite>().GetConnection();
            // Creates each model table if it is not there yet, so later calls can assume all six
            // exist.
            _connection.CreateTable<UpiRegisteredAccounts>(CreateFlags.None);
            _connection.CreateTable<CredsAllowed>(CreateFlags.None);
            _connection.CreateTable<AccountProvider>(CreateFlags.None);
            _connection.CreateTable<BankdetailList>(CreateFlags.None);
            _connection.CreateTable<UpiTransactionHistory>(CreateFlags.None);
            _connection.CreateTable<DeviceInfo>(CreateFlags.None);
        }

        public async Task<int> CreateTableAsync<T>()
        {
            int result = -10;

            await Task.Run(() =>
            {
                // CreateTable reports whether it created or migrated the table, and that outcome
                // is returned as an int.
                result = (int)_connection.CreateTable<T>();
            });

            return result;
        }

        public async Task<int> DeleteItemAsync<T>(object item)
        {
            int result = -10;

            await Task.Run(() =>
            {
                // The item is encrypted in place as on save before Delete finds its row by primary
                // key.
                Encrypt(item, FinUPIData.FinKey);
                result = _connection.Delete(item);
            });

            return result;
        }

        public SQLiteConnection GetDBConnection()
        {
            return _connection;
        }

        public async Task<int> SaveItemAsync<T>(List<T> item)
        {
            int result = -10;

            await Task.Run(() =>
            {
                try
                {
                    // The whole list is encrypted before the transaction opens, so all rows are
                    // written or none are.
                    EncryptList(item, FinUPIData.FinKey);
                    _connection.RunInTransaction(() =>
                    {
                        foreach (T row in item)
                        {
                            // Update returns the number of rows changed. A result of 0 means no
                            // row has this primary key yet, so the row is inserted instead.
                            if (_connection.Update(row) == 0)
                            {
                                _connection.Insert(row);
                            }
                        }
                    });
                }
                catch (SQLiteException ex)
                {
                    return;
                }
            });

            return result;
        }

        public async Task<int> SaveItemAsync<T>(T item)
        {
            int result = -10;

            await Task.Run(() =>
            {
                try
                {
                    Encrypt(item, FinUPIData.FinKey);
                    if (_connection.Update(item) == 0)
                    {
                        _connection.Insert(item);
                    }
                }
                catch (SQLiteException ex)
                {
                    return;
                }
            });

            return result;
        }

        public async Task InsertWithChildAsync<T>(object item)
        {
            await Task.Run(() =>
            {
                try
                {
                    Encrypt(item, FinUPIData.FinKey);
                    // With recursion on, related objects are inserted too, but only the parent's
                    // own string properties were encrypted.
                    _connection.InsertWithChildren(item, true);
                }
                catch (SQLiteException ex)
                {
                    return;
                }
            });
        }

        public async Task UpdateWithChildAsync<T>(object item)
        {
            await Task.Run(() =>
            {
                try
                {
                    Encrypt(item, FinUPIData.FinKey);
                    // Updates the parent row and its relationship links, using the parent's
                    // freshly encrypted strings.
                    _connection.UpdateWithChildren(item);
                }
                catch (SQLiteException ex)
                {
                    return;
                }
            });
        }

        public async Task DeleteAllAsync<T>() => await Task.Run(() =>
        {
            try
            {
                // Removes every row of T; there is no item to encrypt.
                _connection.DeleteAll<T>();
            }
            catch (SQLiteException ex)
            {

            }
            
        });

        private void Encrypt(object model, string keySeed)
        {
            if (model == null)
            {
                return;
            }

            // Null strings are skipped, while an empty string is still encrypted.
            foreach (PropertyInfo pi in GetSecureProperties(model))
            {
                string value = (string)pi.GetValue(model);
                if (value != null)
                {
                    string encryptedValue = FinCryptography.EncryptAes(value, keySeed);
                    pi.SetValue(model, encryptedValue);
                }
            }

        }
        /// <summary>
        /// Uses the same property set as Encrypt, so applying both with one key restores the
        /// original strings.
        /// </summary>
        private void Decrypt(object model, string keySeed)
        {
            if (model == null)
            {
                return;
            }

            foreach (PropertyInfo pi in GetSecureProperties(model))
            {
                string value = (string)pi.GetValue(model);
                if (value != null)
                {
                    string decryptedValue = FinCryptography.DecryptAes(value, keySeed);
                    pi.SetValue(model, decryptedValue);
                }
            }
        }

        /// <summary>
        /// Selects by type alone: every runtime string property, including non-public and inherited
        /// ones, counts as secure.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetSecureProperties(object model) => model.GetType().GetRuntimeProperties().Where(pi => pi.PropertyType == typeof(string));

        /// <summary>
        /// Each element is encrypted in place, and null elements are left alone by Encrypt.
        /// </summary>
        private void EncryptList<T>(List<T> list, string keySeed)
        {
            foreach (T model in list)
            {
                Encrypt(model, keySeed);
            }
        }
        private void DecryptList<T>(List<T> list, string keySeed)
        {
            foreach (T model in list)
            {
                Decrypt(model, keySeed);
            }
        }
    }

}
