/*
 * Binary option game kinds, with None as the default zero value.
 */
namespace DradaRex.Trade.Models
{
    public enum BinaryGameType
    {
        None,
        UpDown,
        EvenOdd,
        BigSmall,
        Simple,
        Range
    }
}
