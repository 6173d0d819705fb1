namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// What the terminal hands a robot: its terminal and its chart in one object.
    /// </summary>
    public interface ITradeRobotContext : ITerminal, IChart
    {
    }
}
