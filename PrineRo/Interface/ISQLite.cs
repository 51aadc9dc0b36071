/*
 * Returns an SQLite connection, either by default or for a given dpath.
 */
using SQLite;

namespace PrineRo.Interface
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
        SQLiteConnection GetConnection(string dpath);
    }
}
