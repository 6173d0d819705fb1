using DradaRex.Core;

namespace DradaRex.GO.Models.TradeIndicators
{
    public static class Extensions
    {
        /// <summary>
        /// PRICE_MEDIAN | Median price, (high + low)/2
        /// </summary>
        public static decimal PriceMedian (this QuotationInfo quotation)
        {
            // High 1.2 and low 1.0 give 1.1.
            return (quotation.High + quotation.Low) / 2M;
        }

        /// <summary>
        /// PRICE_TYPICAL | Typical price, (high + low + close)/3
        /// </summary>
        public static decimal PriceTypical(this QuotationInfo quotation)
        {
            // High 3, low 1 and close 2 give 2.
            return (quotation.High + quotation.Low + quotation.Close) / 3M;
        }

        /// <summary>
        /// PRICE_WEIGHTED | Weighted close price, (high + low + close + close)/4
        /// </summary>
        public static decimal PriceWeighted(this QuotationInfo quotation)
        {
            // Close is counted twice; high 4, low 2 and close 3 give 3.
            return (quotation.High + quotation.Low + quotation.Close + quotation.Close) / 4M;
        }
    }
}
