/*
 * The kinds of order: Buy and Sell, pending limit and stop orders, and further kinds.
 */
namespace DradaRex.TradeRobots.Api
{
    public enum OrderType
    {
        Buy,
        Sell,
        BuyLimit,
        SellLimit,
        BuyStop,
        SellStop,
        BinaryCall,
        BinaryPut,
        Balance,
        Credit
    }
}
