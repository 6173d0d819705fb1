/*
 * Keeps the array of saved logins and merges a new login into it by its Login and Server pair. The
 * array is stored as repeated Login child elements, and LoginData reads and writes their
 * attributes itself.
 */
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.BO
{
    class LoginsSettings : ModelBase, IXmlSerializable
    {
        LoginData[] _logins;

        public LoginData[] Logins
        {
            get => _logins;
            set
            {
                _logins = value;
                OnPropertyChanged("Logins");
            }
        }

        public void UpdateLoginData(LoginData loginData)
        {
            // A null array becomes a one-element array holding the given object. Otherwise an
            // entry with the same Login and Server is updated in place, and only a new pair is
            // appended.
            if (_logins != null)
            {
                LoginData loginDataPrevious = Array.Find(_logins, ld => (ld.Login == loginData.Login) && (ld.Server == loginData.Server));
                if (loginDataPrevious != null)
                {
                    // Only the password and the last login time are copied; the stored object, not
                    // the argument, stays in the array.
                    loginDataPrevious.Password = loginData.Password;
                    loginDataPrevious.LastLoginTime = loginData.LastLoginTime;
                }
                else
                {
                    List<LoginData> logins = new List<LoginData>(_logins);
                    logins.Add(loginData);
                    _logins = logins.ToArray();
                }
            }
            else
            {
                _logins = new LoginData[] { loginData };
            }

            // Raised on every path, including an in-place update where the array reference does
            // not change.
            OnPropertyChanged("Logins");
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var logins = new List<LoginData>();

            reader.Read();
            reader.MoveToContent();
            // LoginData.ReadXml advances past each Login element, which keeps this loop moving.
            // With no Login children the result is an empty array rather than null.
            if (reader.Name == "Login")
            {
                while (reader.Name == "Login")
                {
                    var loginData = new LoginData();
                    loginData.ReadXml(reader);
                    logins.Add(loginData);
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
            }

            _logins = logins.ToArray();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (_logins != null)
            {
                foreach (var loginData in _logins)
                {
                    writer.WriteStartElement("Login");
                    loginData.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
    }
}
