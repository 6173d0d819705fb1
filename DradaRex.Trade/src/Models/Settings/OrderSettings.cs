/*
 * Last-used order entry values for one symbol; setters raise no change notifications.
 */
namespace DradaRex.Trade.Models.Settings
{
    public class OrderSettings : ModelBase
    {
        public string Symbol { get; set; }
        public BinaryGameType GameType { get; set; }
        public decimal Investment { get; set; }
        public long PeriodSeconds { get; set; }
    }
}
