/*
 * Resolves file paths under the app's personal documents folder and opens SQLite connections
 * there. One GetConnection overload uses the configured database name from FinUPIData; the other
 * combines a caller-supplied name. Each call opens a new connection that the caller owns and
 * disposes. Native entry points for shutting down and initializing the bundled SQLite library are
 * also declared.
 */
using System;
using System.IO;
using Java.Lang;
using PrineRo.Droid.Dependency;
using PrineRo.ObvaTro;
using PrineRo.Interface;
using SQLite;
using Xamarin.Forms;

namespace PrineRo.Droid.Dependency
{
    public class FileHelper : IFileHelper, ISQLite
    {
		public string GetLocalFilePath(string filename)
		{
			string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
			return System.IO.Path.Combine(path, filename);
		}

        /// <summary>
        /// Bound directly to the native SQLite library's global shutdown and initialize functions
        /// by their exported names.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libsqlite3_xamarin.so", EntryPoint = "sqlite3_shutdown")]      
        internal static extern int sqlite3_shutdown();

        [System.Runtime.InteropServices.DllImport("libsqlite3_xamarin.so", EntryPoint = "sqlite3_initialize")]
        internal static extern int sqlite3_initialize();

		/// <summary>
		/// Opens the app's main database file in the documents folder.
		/// </summary>
		public SQLiteConnection GetConnection()
		{
			var sqliteFilename = FinUPIData.SQLLiteDBName;
			string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
			var dpath = System.IO.Path.Combine(path, sqliteFilename);
			// The second argument stores DateTime values as ticks, which must match how existing
			// data in the file was written.
			var conn = new SQLiteConnection(dpath, true);
			return conn;
		}

		/// <summary>
		/// Opens a database file named by the caller, relative to the documents folder.
		/// </summary>
		public SQLiteConnection GetConnection(string dpath)
		{
			
			var sqliteFilename = dpath;
			string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
			// Path.Combine returns the second argument unchanged when it is rooted, so an absolute
			// path is used as given.
			var dpath1 = System.IO.Path.Combine(path, sqliteFilename);
			var conn = new SQLiteConnection(dpath1, true);
			return conn;
		}
	}
}
