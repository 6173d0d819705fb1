using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradaRex.Core.Localization;

namespace DradaRex.Core
{
    /// <summary>
    /// Result of order closing request
    /// </summary>
    [TypeConverter(typeof(CustomEnumTypeConverter<CloseOrderResult>))]
    public enum CloseOrderResult
    {
        /// <summary>
        /// Error
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_Error")]
        Error = 0,

        /// <summary>
        /// Position has been closed normally
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_PositionClosed")]
        PositionClosed = 1,

        /// <summary>
        /// Position has been closed because of Stop Out
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_StopOut")]
        StopOut = 2,

        /// <summary>
        /// Position has been partially closed normally
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_PartialClose")]
        PartialClose = 3,

        /// <summary>
        /// Position has been closed by stop loss
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "POS_StopLoss")]
        StopLoss = 4,

        /// <summary>
        /// Position has been closed by take profit
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "POS_TakeProfit")]
        TakeProfit = 5,

        Undefined = -1,
    }
}
