/*
 * Stores configuration as one plain-text file per key inside a brand-named folder under the local
 * application data directory. A single instance is created eagerly, and creating it makes sure the
 * folder exists. Every read, write and clear rebuilds the path from the current brand at call
 * time. Read and write failures are swallowed: GetValue then returns null and SetValue returns
 * silently.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace DradaRex.Terminal.Controllers
{
    class ConfigurationController
    {
        #region Singleton

        private static ConfigurationController _instance = new ConfigurationController();

        public static ConfigurationController Instance { get { return _instance; } }

        private ConfigurationController()
        {
            Initialize();
        }

        #endregion

        private void Initialize()
        {
            string configPath = GetConfigPath();
            if (!Directory.Exists(configPath))
                Directory.CreateDirectory(configPath);
        }

        private string GetConfigPath()
        {
            string docPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return System.IO.Path.Combine(docPath, BrandingController.CurrentBrand.TerminalName);
        }

        public string ConfigFilesPath
        {
            get
            {
                return GetConfigPath();
            }
        }

        public void Clear()
        {
            var configPath = GetConfigPath();
            foreach (var fileName in Directory.GetFiles(configPath))
                File.Delete(fileName);
        }

        /// <summary>
        /// Deletes every file whose bare name is not in exceptkeys. The match is exact and
        /// case-sensitive, so "Logins" would not protect a file named "logins".
        /// </summary>
        public void Clear(string[] exceptkeys)
        {
            var configPath = GetConfigPath();
            foreach (var fileName in Directory.GetFiles(configPath))
                if (!exceptkeys.Contains<string>(System.IO.Path.GetFileName(fileName)))
                    File.Delete(fileName);
        }

        /// <summary>
        /// The key is used directly as the file name, e.g. key "logins" reads the file "logins" in
        /// the config folder. A missing file and a read error both yield null, so callers cannot
        /// tell them apart.
        /// </summary>
        public string GetValue(string key)
        {
            string fileName = Path.Combine(GetConfigPath(), key);
            if (File.Exists(fileName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fileName))
                        return sr.ReadToEnd();
                }
                catch
                {
                }
            }
            return null;
        }

        public bool LoginSaved
        {
            get
            {
                // True as soon as a "logins" file exists and can be read, even if it is empty,
                // because an empty file yields "" rather than null.
                return GetValue("logins") != null;
            }
        }

        public void SetValue(string key, string value)
        {
            string fileName = Path.Combine(GetConfigPath(), key);
            try
            {
                // Passing false for append truncates the file, so each write replaces the whole
                // value.
                using (StreamWriter sw = new StreamWriter(fileName, false))
                    sw.Write(value);
            }
            catch
            {
            }
        }
    }
}
