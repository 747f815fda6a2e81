using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Linq;

namespace SovietChallengeJavelin1980.Data
{
    /// <summary>
    /// Keeps each manager's document in the application's isolated storage, one file a name: the
    /// same files DataManager.RestoreToString and StateManager.RestoreToString read.
    /// </summary>
    public static class Storage
    {
        public static void Save(XDocument document, string name)
        {
            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream storageStream = storageFile.OpenFile(name, FileMode.Create))
            {
                document.Save(storageStream);
            }
        }

        /// <summary>
        /// Returns null when no file of that name has been saved.
        /// </summary>
        public static XDocument Load(string name)
        {
            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!storageFile.FileExists(name))
                {
                    return null;
                }
                using (IsolatedStorageFileStream storageStream = storageFile.OpenFile(name, FileMode.Open))
                {
                    return XDocument.Load(storageStream);
                }
            }
        }
    }
}
