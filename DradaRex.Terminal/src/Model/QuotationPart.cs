namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// The value of a price bar that QuotationModel.Get returns.
    /// </summary>
    public enum QuotationPart
    {
        Open,
        High,
        Low,
        Close,
        Volume
    }
}
