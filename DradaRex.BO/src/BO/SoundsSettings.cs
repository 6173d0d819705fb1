/*
 * Holds three sound on/off flags that raise change notifications when set, and saves and loads
 * them as XML child elements. WriteXml writes one element per flag holding its boolean value.
 * ReadXml starts every flag at false, reads the consecutive elements whose names begin with
 * "Play", and then assigns the backing fields directly, so loading raises no change notifications.
 */
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DradaRex.BO
{
    class SoundsSettings : ModelBase, System.Xml.Serialization.IXmlSerializable
    {
        private bool _playTimer;
        private bool _playWin;
        private bool _playLoss;

        public bool PlayTimer
        {
            get
            {
                return _playTimer;
            }
            set
            {
                _playTimer = value;
                OnPropertyChanged(nameof(PlayTimer));
            }
        }

        public bool PlayWin
        {
            get
            {
                return _playWin;
            }
            set
            {
                _playWin = value;
                OnPropertyChanged(nameof(PlayWin));
            }
        }

        public bool PlayLoss
        {
            get
            {
                return _playLoss;
            }
            set
            {
                _playLoss = value;
                OnPropertyChanged(nameof(PlayLoss));
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Every flag defaults to false, so a flag whose element is absent loads as false.
            Dictionary<string, bool> dict = new Dictionary<string, bool>();

            dict.Add("PlayTimer", false);
            dict.Add("PlayWin", false);
            dict.Add("PlayLoss", false);

            // Read steps off the current node and MoveToContent skips whitespace, so the checks
            // below see the first child element's name.
            reader.Read();

            reader.MoveToContent();

            if (reader.Name.StartsWith("Play"))
            {
                while (reader.Name.StartsWith("Play"))
                {
                    string elemName = reader.Name;
                    reader.ReadStartElement();

                    // A "Play" name that matches no flag has its text read and dropped, keeping
                    // the reader positioned for the next element.
                    if (dict.ContainsKey(elemName))
                        dict[elemName] = reader.ReadContentAsBoolean();
                    else
                        reader.ReadContentAsString();

                    reader.ReadEndElement(); reader.MoveToContent();
                }
                // Consumes the enclosing end tag, which only happens when at least one "Play"
                // element was read.
                reader.ReadEndElement();
            }

            _playTimer = dict["PlayTimer"];
            _playWin = dict["PlayWin"];
            _playLoss = dict["PlayLoss"];
        }

        /// <summary>
        /// Writes only the child elements, for example &lt;PlayTimer&gt;true&lt;/PlayTimer&gt;, in
        /// the lowercase boolean form that ReadContentAsBoolean accepts.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            List<Tuple<string, bool>> properties = new List<Tuple<string, bool>>();

            properties.Add(Tuple.Create(nameof(PlayTimer), this.PlayTimer));
            properties.Add(Tuple.Create(nameof(PlayWin), this.PlayWin));
            properties.Add(Tuple.Create(nameof(PlayLoss), this.PlayLoss));

            foreach (var p in properties)
            {
                writer.WriteStartElement(p.Item1);
                writer.WriteValue(p.Item2);
                writer.WriteEndElement();
            }
        }
    }
}
