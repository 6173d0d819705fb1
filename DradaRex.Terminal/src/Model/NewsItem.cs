/*
 * Holds one news headline with its time, text and link; FeedName gives the owning feed's name, or
 * null when Feed is unset.
 */
namespace DradaRex.Terminal.Model
{
    using System;

    public class NewsItem : ModelBase
    {
        public NewsFeed Feed { get; set; }
        public string FeedName
        {
            get { return Feed != null ? Feed.Name : null; }
        }
        public DateTime Time { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Uri Uri { get; set; }
    }
}
