/*
 * Keeps an in-memory log shared by the whole process. Every Write overload builds a LogItem and
 * appends it to one static observable collection while holding a lock on that collection.
 * Overloads without a time argument stamp the item with DateTime.Now, and the two-argument
 * overload leaves Method empty. Reads of LogItems take no lock, and observers of the collection
 * are notified on whichever thread called Write.
 */
using System;
using System.Collections.ObjectModel;

namespace DradaRex.Core {
	public static class Logger {
		private static LogItemsCollection logItems = new LogItemsCollection();

		public static LogItemsCollection LogItems {
			get { return logItems; }
		}

		public static void Write(DateTime dt, LogItemType type, string method, string message) {
			// The lock serializes concurrent Write calls; any other code that touches LogItems
			// must lock the same object to be coordinated with them.
			lock (logItems) {
				logItems.Add(new LogItem(dt, type, method, message));
			}
		}
		public static void Write(LogItemType type, string method, string message) {
			lock (logItems) {
				logItems.Add(new LogItem(type, method, message));
			}
		}
		public static void Write(LogItemType type, string message) {
			lock (logItems) {
				logItems.Add(new LogItem(type, message));
			}
		}
	}

	/// <summary>
	/// Represents log items collection.
	/// </summary>
	public class LogItemsCollection : ObservableCollection<LogItem> {

	}

	/// <summary>
	/// Represents log item.
	/// </summary>
	public class LogItem {
		private DateTime _dt;

		private LogItemType _type;

		private string _method;
		private string _message;

		public LogItem(DateTime dt, LogItemType type, string method, string message) {
			_dt = dt;

			_type = type;

			_method = method;
			_message = message;
		}

		public LogItem(LogItemType type, string method, string message) : this(DateTime.Now, type, method, message) {
			
		}

		public LogItem(LogItemType type, string message) : this(DateTime.Now, type, string.Empty, message) {
			
		}

		public DateTime Time {
			get { return _dt; }
		}
		public LogItemType Type {
			get { return _type; }
		}
		public string Method {
			get { return _method; }
		}
		public string Message {
			get { return _message; }
		}
	}
}
