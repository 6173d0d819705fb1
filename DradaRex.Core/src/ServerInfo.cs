/*
 * Holds server details reported once: name, version, a time value and an integer time zone; all
 * four are set in the constructor and never change afterwards.
 */
using System;

namespace DradaRex.Core {
    public class ServerInfo {
        private string _name;
        private string _version;
        private DateTime _time;
        private int _timeZone;

        public ServerInfo(String name, String version, DateTime time, int timeZone) {
            _name = name;
            _version = version;
            _time = time;
            _timeZone = timeZone;
        }

        public String Name { get { return _name; } }
        public String Version { get { return _version; } }
        public DateTime Time { get { return _time; } }
        public int TimeZone { get { return _timeZone; } }
    }
}
