namespace DradaRex.Terminal.Controllers
{
	using DradaRex.Terminal.Model;

	/// <summary>
	/// Result of a news feed check: the feed read from the address, or null and the error text.
	/// </summary>
	public delegate void ValidateNewsFeedHandler(NewsFeed feed, string error);
}
