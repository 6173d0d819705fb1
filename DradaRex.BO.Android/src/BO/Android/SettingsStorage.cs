/*
 * Stores each setting as a separate file in the ApplicationData folder, using the key as the file
 * name and the value as the whole file text. Errors are swallowed: GetValue returns null for a
 * missing or unreadable file, and SetValue and DeleteValue fail silently.
 */
using System;
using System.IO;

namespace DradaRex.BO.Android
{
    public class SettingsStorage : ISettingsStorage
    {
        public string GetValue(string key)
        {
            try
            {
                var filepath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), key);
                return File.ReadAllText(filepath);
            }
            catch
            {
                return null;
            }
        }
        public void SetValue(string key, string value)
        {
            try
            {
                var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                var filepath = System.IO.Path.Combine(folder, key);
                // WriteAllText does not create missing directories, so the folder is made first on
                // a fresh install.
                if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
                File.WriteAllText(filepath, value);
            }
            catch { }
        }
        public void DeleteValue(string key)
        {
            try
            {
                var filepath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), key);
                // A missing file is simply left alone, so deleting the same key twice is harmless.
                if (File.Exists(filepath)) { File.Delete(filepath); }
            }
            catch { }
        }
    }
}
