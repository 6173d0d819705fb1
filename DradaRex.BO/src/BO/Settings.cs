/*
 * Persists user preferences through the platform ISettingsStorage as XML strings under separate
 * keys. The constructor subscribes to each settings group's PropertyChanged, so any change is
 * saved at once: login changes to "logins", sound and common changes together to "uisettings", and
 * rates-view changes to a key built from the current login and server. The Load methods read those
 * strings back and hand the reader to each group's ReadXml, and rates-view changes are saved only
 * after SetCurrentLoginData has set a login. Every read and write swallows exceptions, so a
 * corrupt or failing store leaves the in-memory settings as they were or partly loaded.
 */
using System;
using System.Xml;
using Xamarin.Forms;


using System.Text;
using System.IO;
using System.ComponentModel;

namespace DradaRex.BO
{
    internal class Settings
    {
        public Settings()
        {
            LoginsSettings = new LoginsSettings();
            LoginsSettings.PropertyChanged += LoginsSettings_PropertyChanged;

            RatesViewSettings = new RatesViewSettings();
            RatesViewSettings.PropertyChanged += RatesViewSettings_PropertyChanged;

            SoundsSettings = new SoundsSettings();
            // Sounds and Common share one handler because both are written into the same
            // "uisettings" document; a change to either rewrites both.
            SoundsSettings.PropertyChanged += Settings_PropertyChanged;
            
            CommonSettings = new CommonSettings();
            CommonSettings.PropertyChanged += Settings_PropertyChanged;
        }

        /// <summary>
        /// Selects which per-login rates key is read and written; while it is null, rates-view
        /// changes are not persisted.
        /// </summary>
        public LoginData CurrentLoginData { get; private set; }

        public LoginsSettings LoginsSettings { get; private set; }
        public RatesViewSettings RatesViewSettings { get; private set; }

        public SoundsSettings SoundsSettings { get; private set; }

        public CommonSettings CommonSettings { get; private set; }

        private void LoginsSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveLoginsSettings();
        }

        private void RatesViewSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveRatesViewSettings();
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveUISettings();
        }

        public void UpdateLoginData(LoginData loginData)
        {
            LoginsSettings.UpdateLoginData(loginData);
        }

        public void LoadUISettings()
        {
            // DependencyService returns null when no platform implementation is registered, in
            // which case nothing is loaded.
            ISettingsStorage settingsStorage = DependencyService.Get<ISettingsStorage>();
            if (settingsStorage != null)
            {
                string xml = settingsStorage.GetValue("uisettings");
                if (xml != null)
                {
                    try
                    {
                        using (StringReader sr = new StringReader(xml))
                        {
                            using (XmlReader r = XmlReader.Create(sr))
                            {
                                // Consumes the root start tag; MoveToContent then skips the
                                // indentation whitespace the writer adds, so r.Name is the next
                                // element's name.
                                r.ReadStartElement("UISettings");
                                r.MoveToContent();
                                // Both sections are optional but order matters: Common is only
                                // recognised before Sounds, matching the order SaveUISettings
                                // writes them.
                                if (r.Name == "Common")
                                {
                                    CommonSettings.ReadXml(r);
                                    r.MoveToContent();
                                }
                                if (r.Name == "Sounds")
                                {
                                    SoundsSettings.ReadXml(r);
                                    r.MoveToContent();
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Always writes both sections, even when only one group changed.
        /// </summary>
        private void SaveUISettings()
        {
            ISettingsStorage settingsStorage = DependencyService.Get<ISettingsStorage>();
            if (settingsStorage != null)
            {
                try
                {
                    StringBuilder xml = new StringBuilder();
                    var settings = new XmlWriterSettings { Indent = true };
                    using (var textWriter = new StringWriter(xml))
                    {
                        using (var w = XmlWriter.Create(textWriter, settings))
                        {
                            w.WriteStartElement("UISettings");
                            w.WriteStartElement("Common");
                            CommonSettings.WriteXml(w);
                            w.WriteEndElement();                            
                            w.WriteStartElement("Sounds");
                            SoundsSettings.WriteXml(w);
                            w.WriteEndElement();
                            w.WriteEndElement();
                        }
                    }
                    // Runs after both using blocks end, because disposing the XmlWriter flushes
                    // its buffered output into the StringBuilder; reading xml earlier could give a
                    // truncated document.
                    settingsStorage.SetValue("uisettings", xml.ToString());
                }
                catch { }
            }
        }

        public void LoadLoginsSettings()
        {
            ISettingsStorage settingsStorage = DependencyService.Get<ISettingsStorage>();
            if (settingsStorage != null)
            {
                // Load current login data
                string singleXml = settingsStorage.GetValue("login"); // Old format
                // Migrates the older single-login format: the one stored entry becomes the whole
                // Logins list, stamped with the current UTC time in the sortable "s" pattern
                // yyyy-MM-ddTHH:mm:ss.
                if (singleXml != null)
                {
                    try
                    {
                        using (StringReader sr = new StringReader(singleXml))
                        {
                            XmlLoginDataSerializer serializer = new XmlLoginDataSerializer();
                            var ld = serializer.Deserialize(sr);
                            ld.LastLoginTime = DateTime.UtcNow.ToString("s");
                            LoginsSettings.Logins = new LoginData[] { ld };
                            // Deleted only after deserialisation succeeds, so a failed migration
                            // leaves the old entry in place and it is tried again on the next
                            // load.
                            settingsStorage.DeleteValue("login");
                        }
                    }
                    catch { }
                }

                // Load LoginsSettings
                string groupXml = settingsStorage.GetValue("logins");
                // Read after the migration, so a stored "logins" document is applied on top of
                // whatever the old entry produced.
                if (groupXml != null)
                {
                    try
                    {
                        using (StringReader sr = new StringReader(groupXml))
                        {
                            using (XmlReader r = XmlReader.Create(sr))
                            {
                                r.ReadStartElement("Logins");
                                LoginsSettings.ReadXml(r);
                                r.MoveToContent();
                            }
                        }
                    }
                    catch { }
                }                
            }
        }

        /// <summary>
        /// Also runs on every LoginsSettings property change through the constructor's
        /// subscription.
        /// </summary>
        public void SaveLoginsSettings()
        {
            ISettingsStorage settingsStorage = DependencyService.Get<ISettingsStorage>();
            if (settingsStorage != null)
            {
                try
                {
                    StringBuilder xml = new StringBuilder();
                    var settings = new XmlWriterSettings { Indent = true };
                    using (var textWriter = new StringWriter(xml))
                    {
                        using (var w = XmlWriter.Create(textWriter, settings))
                        {
                            w.WriteStartElement("Logins");
                            LoginsSettings.WriteXml(w);
                            w.WriteEndElement();
                        }
                    }
                    settingsStorage.SetValue("logins", xml.ToString());
                }
                catch { }
            }
        }

        public void SetCurrentLoginData(LoginData loginData)
        {
            // Cleared before switching so rates from the previous login never carry over,
            // including when the new login is null or has nothing stored.
            RatesViewSettings.Clear();

            CurrentLoginData = loginData;
            if (CurrentLoginData == null)
                return;

            ISettingsStorage settingsStorage = DependencyService.Get<ISettingsStorage>();
            if (settingsStorage != null)
            {
                // Load RatesViewsettings
                string id = (loginData.Login + "-" + loginData.Server + "-Rates").Replace('/', '-').Replace('\\', '-');
                // Key example: Login "1001" on server "demo/eu" becomes "1001-demo-eu-Rates";
                // slashes and backslashes become dashes. SaveRatesViewSettings builds the same
                // string, and the two must stay identical or saved views are not found.
                string xml = settingsStorage.GetValue(id);
                if (xml != null)
                {
                    try
                    {
                        using (StringReader sr = new StringReader(xml))
                        {
                            using (XmlReader r = XmlReader.Create(sr))
                            {
                                r.ReadStartElement("RatesView");
                                RatesViewSettings.ReadXml(r);
                                r.MoveToContent();
                            }
                        }
                    }
                    catch { }
                }

            }
        }
        
        private void SaveRatesViewSettings()
        {
            // No login means no key to write under, so changes made before SetCurrentLoginData are
            // dropped.
            if (CurrentLoginData == null)
                return;

            ISettingsStorage settingsStorage = DependencyService.Get<ISettingsStorage>();
            if (settingsStorage != null)
            {
                try
                {
                    StringBuilder xml = new StringBuilder();
                    var settings = new XmlWriterSettings { Indent = true };
                    using (var textWriter = new StringWriter(xml))
                    {
                        using (var w = XmlWriter.Create(textWriter, settings))
                        {
                            w.WriteStartElement("RatesView");
                            RatesViewSettings.WriteXml(w);
                            w.WriteEndElement();
                        }
                    }
                    string id = (CurrentLoginData.Login + "-" + CurrentLoginData.Server + "-Rates").Replace('/', '-').Replace('\\', '-');
                    settingsStorage.SetValue(id, xml.ToString());
                }
                catch { }
            }
        }
    }    
}
