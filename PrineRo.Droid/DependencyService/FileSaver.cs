using System.IO;
using PrineRo.Interface;

namespace PrineRo.Droid.DependencyService
{
    // Saves a text (request/account details) as <name>.txt in the app's documents folder and returns its path.
    public class FileSaver : ISaveFile
    {
        public string SaveFile(string filename, string text)
        {
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename + ".txt");
            File.WriteAllText(path, text);
            return path;
        }
    }
}
