/*
 * Manages RSS news feeds as a singleton: it stores the feed list under the "newsfeeds"
 * configuration key, downloads feeds asynchronously and merges their items into one observable
 * list. Start loads the stored feeds, or adds a default feed on first run, and then starts a
 * two-minute timer. Each tick downloads every feed again. A separate validation path downloads a
 * URL and hands the feed's title, or an error message, to a callback, without adding anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

using System.Windows.Threading;

using DradaRex.Core;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Model.Serialization;


namespace DradaRex.Terminal.Controllers
{
	internal class NewsController
	{
		private static NewsController _instance = new NewsController();
		private ObservableCollection<NewsFeed> _newsFeeds;
		private ObservableCollection<NewsItem> _newsItems;
		/// <summary>
		/// Fires every two minutes once Start has run, and downloads every feed again on each tick.
		/// </summary>
		private DispatcherTimer _refreshTimer;

		private NewsController()
		{
			_newsFeeds = new ObservableCollection<NewsFeed>();
			_newsItems = new ObservableCollection<NewsItem>();
			
			_refreshTimer = new DispatcherTimer();
			_refreshTimer.Interval = new TimeSpan(0, 2, 0);
			_refreshTimer.Tick += this.RefreshTimer_Tick;
		}

		#region Properties

		public static NewsController Instance
		{
			get { return _instance; }
		}

		public ObservableCollection<NewsFeed> NewsFeeds
		{
			get { return _newsFeeds; }
		}

		public ObservableCollection<NewsItem> NewsItems
		{
			get { return _newsItems; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Feeds restored from configuration are not downloaded here, so their first items arrive
		/// on the first timer tick, two minutes later. Only the default feed added on first run is
		/// fetched at once.
		/// </summary>
		public void Start()
		{
			this.LoadFeeds();
			_refreshTimer.Start();
		}

		/// <summary>
		/// The feed is saved before its download starts, so it stays stored even if the download
		/// fails.
		/// </summary>
		public void AddNewsFeed(NewsFeed newsFeed)
		{
			_newsFeeds.Add(newsFeed);
			this.SaveFeeds();
			this.UpdateNewsFeed(newsFeed);
		}

		/// <summary>
		/// Each call uses a new WebClient and passes the feed as user state, so the completion
		/// handler knows which feed the data belongs to. Exceptions thrown while starting the
		/// download, such as an invalid URL rejected by the Uri constructor, are ignored, and no
		/// log entry is written for them.
		/// </summary>
		public void UpdateNewsFeed(NewsFeed newsFeed)
		{
			try
			{
				WebClient client = new WebClient();
				client.DownloadStringCompleted += this.WebClient_DownloadStringCompleted;
				client.DownloadStringAsync(new Uri(newsFeed.Url), /*userState*/newsFeed);
			}
			catch (Exception)
			{
			}
		}

		public void RemoveNewsFeed(DradaRex.Terminal.Model.NewsFeed newsFeed)
		{
			NewsFeed _newsFeed = newsFeed;
			_newsFeeds.Remove(_newsFeed);
			this.SaveFeeds();

			// ToArray takes a snapshot, so removing items does not change the collection while it
			// is being enumerated. Items are matched to the feed by reference.
			foreach (NewsItem newsItem in _newsItems.Where(item => item.Feed == _newsFeed).ToArray())
			{
				_newsItems.Remove(newsItem);
			}
		}

		/// <summary>
		/// The callback receives either a feed and a null message, or a null feed and an error
		/// text. This includes synchronous failures such as a malformed URL, which are reported at
		/// once from the catch block.
		/// </summary>
		public void ValidateNewsFeed(string url, ValidateNewsFeedHandler callbackHandler)
		{
			try
			{
				WebClient client = new WebClient();
				client.DownloadStringCompleted += this.WebClientValidate_DownloadStringCompleted;
				client.DownloadStringAsync(new Uri(url), /*userState*/callbackHandler);
			}
			catch (Exception ex)
			{
				callbackHandler.Invoke(null, ex.Message);
			}
		}
		#endregion Methods

		#region Event Handlers

		private void RefreshTimer_Tick(object sender, EventArgs e)
		{
			foreach (DradaRex.Terminal.Model.NewsFeed feed in _newsFeeds)
			{
				this.UpdateNewsFeed(feed);
			}
		}

		/// <summary>
		/// Runs only from Start. When no stored value exists, AddNewsFeed adds, saves and fetches
		/// the default feed, so later starts find a stored value.
		/// </summary>
		private void LoadFeeds()
		{
			string newsFeedsString = ConfigurationController.Instance.GetValue("newsfeeds");
			if (newsFeedsString != null)
			{
				using (StringReader reader = new StringReader(newsFeedsString))
				{
					XmlNewsFeedSerializer serializer = new XmlNewsFeedSerializer();
					_newsFeeds.AddRange(serializer.Deserialize(reader));
				}
			}
			else
			{
				this.AddNewsFeed(new DradaRex.Terminal.Model.NewsFeed() { Name = "Bitcoin News", Url = "https://news.bitcoin.com/feed/" });
			}
		}

		private void SaveFeeds()
		{
			StringBuilder newsFeedsString = new StringBuilder();

			XmlNewsFeedSerializer serializer = new XmlNewsFeedSerializer();
			using (StringWriter writer = new StringWriter(newsFeedsString))
			{
				serializer.Serialize(writer, _newsFeeds);
			}

			ConfigurationController.Instance.SetValue("newsfeeds", newsFeedsString.ToString());
		}

		/// <summary>
		/// These settings let documents with a DTD be read. External resources are not fetched
		/// because XmlResolver is null, and entity expansion is capped at 10,000,000 characters.
		/// </summary>
		private static XmlReaderSettings CreateSafeReaderSettings()
		{
			return new XmlReaderSettings()
			{
				DtdProcessing = DtdProcessing.Parse,
				XmlResolver = null,
				MaxCharactersFromEntities = 10000000
			};
		}

		/// <summary>
		/// Runs when a download finishes. It unsubscribes from the client first, and then parses
		/// the RSS using rss/channel/item.
		/// </summary>
		private void WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			WebClient client = sender as WebClient;
			client.DownloadStringCompleted -= this.WebClient_DownloadStringCompleted;
			NewsFeed newsFeed = e.UserState as DradaRex.Terminal.Model.NewsFeed;
			if (e.Error == null)
			{
				try
				{
					using (StringReader reader = new StringReader(e.Result))
					using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeReaderSettings()))
					{
						XDocument document = System.Xml.Linq.XDocument.Load(xmlReader);
						// The description is cleaned in four steps: raw newlines are removed, each
						// br tag becomes a newline, all other tags are stripped, and four common
						// entities are decoded. For example, "a<br/>b<p>c</p>" becomes "a\nbc".
						Regex reBr = new Regex("<br.*?>", RegexOptions.IgnoreCase);
						Regex reTag = new Regex("<.*?>");
						var items = from item in document.ElementEx("rss").ElementEx("channel").Elements("item")
									select new NewsItem()
									{
										Feed = newsFeed,
										Time = DateTimeOffset.Parse(item.ElementEx("pubDate").Value).LocalDateTime,
										Title = item.ElementEx("title").Value.Trim(),
										Description = reTag.Replace(reBr.Replace(item.ElementEx("description").Value.Replace("\n", ""), "\n"), "")
															.Replace("&nbsp;", " ")
															.Replace("&#160;", " ")
															.Replace("&#8217;", "'")
															.Replace("&amp;", "&")
															.Trim(),
										Uri = new Uri(item.ElementEx("link").Value)
									};

						// The query runs lazily in this loop. An item is skipped if another item
						// with the same title is already listed, whichever feed it came from. If
						// parsing a later item fails, for example a pubDate that
						// DateTimeOffset.Parse rejects, the items added before it remain, and the
						// error is logged.
						foreach (NewsItem newsItem in items)
						{
							if (!_newsItems.Any(n => n.Title == newsItem.Title))
							{
								_newsItems.Add(newsItem);
							}
						}
					}
				}
				catch (XmlException)
				{
					Logger.Write(LogItemType.Error, "News feed \"" + newsFeed.Name + "\" contains invalid data.");
				}
				catch (Exception ex)
				{
					Logger.Write(LogItemType.Error, ex.Message);
				}
			}
			else
			{
				if (e.Error is System.Security.SecurityException)
				{
					Logger.Write(LogItemType.Error, "Get the data for news feed \"" + newsFeed.Name + "\" failed: Security error.");
				}
				else
				{
					Logger.Write(LogItemType.Error, e.Error.ToString());
				}
			}
		}
		
		/// <summary>
		/// Runs when a validation download finishes. It unsubscribes first and reads the callback
		/// from the user state. On success the callback receives a feed whose Name is the channel
		/// title and whose Url is empty, so the caller has to fill in the Url.
		/// </summary>
		private void WebClientValidate_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			WebClient client = sender as WebClient;
			client.DownloadStringCompleted -= this.WebClientValidate_DownloadStringCompleted;
			ValidateNewsFeedHandler callbackHandler = e.UserState as ValidateNewsFeedHandler;
			if (e.Error == null)
			{
				try
				{
					using (StringReader reader = new StringReader(e.Result))
					using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeReaderSettings()))
					{
						XDocument document = System.Xml.Linq.XDocument.Load(xmlReader);
						var items = from item in document.ElementEx("rss").ElementEx("channel").Elements("item")
									select new NewsItem()
									{
										Time = DateTimeOffset.Parse(item.ElementEx("pubDate").Value).LocalDateTime,
										Title = item.ElementEx("title").Value,
										Description = item.ElementEx("description").Value,
										Uri = new Uri(item.ElementEx("link").Value)
									};

						NewsFeed newsFeed = new NewsFeed()
						{
							Name = document.ElementEx("rss").ElementEx("channel").ElementEx("title").Value,
							Url = string.Empty
						};

						callbackHandler.Invoke(newsFeed, null);
					}
				}
				catch (XmlException)
				{
					callbackHandler.Invoke(null, Terminal.Localization.Strings.MSG_NewsFeedInvalidData);
				}
				catch (Exception ex)
				{
					callbackHandler.Invoke(null, ex.Message);
				}
			}
			else
			{
				if (e.Error is System.Security.SecurityException)
				{
					callbackHandler.Invoke(null, "Get the news data failed: Security error.");
				}
				else
				{
					callbackHandler.Invoke(null, e.Error.Message);
				}
			}
		}

		#endregion Event Handlers
	}
}
