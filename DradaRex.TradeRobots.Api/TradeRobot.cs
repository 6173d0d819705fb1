namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// Base of every trade robot. The terminal sets Terminal and SelectedChart by reflection
    /// before Init, then calls Start with the newest tick of the chart symbol.
    /// </summary>
    public abstract class TradeRobot
    {
        protected ITerminal Terminal { get; private set; }

        protected IChart SelectedChart { get; private set; }

        public virtual void Init()
        {
        }

        public virtual void Deinit()
        {
        }

        public virtual void Start(double Bid, double Ask)
        {
        }
    }
}
