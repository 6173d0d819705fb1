using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradaRex.Core.Localization;

namespace DradaRex.Core
{
    /// <summary>
    /// Result of order opening request
    /// </summary>
    [TypeConverter(typeof(CustomEnumTypeConverter<OpenOrderResult>))]
    public enum OpenOrderResult
    {
        /// <summary>
        /// Error
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description ="ERR_Error")]
        Error = 0,

        /// <summary>
        /// Position has been opened normally
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_PositionOpened")]
        PositionOpened = 1,

        /// <summary>
        /// Order has been rejected
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_Rejected")]
        Rejected = 2,

        /// <summary>
        /// Order has been rejected because of timeout
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_Timeout")]
        Timeout = 3,

        /// <summary>
        /// Order has been rejected because of forbidden
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_Forbidden")]
        Forbidden = 4,

        /// <summary>
        /// Order has been rejected because of margin call
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_MarginCall")]
        MarginCall = 5,

        /// <summary>
        /// Order has been rejected because of stop out
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_StopOut")]
        StopOut = 6,


        /// <summary>
        /// Order has been rejected because of not enough free margin
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_NotEnoughFreeMargin")]
        NotEnoughFreemargin = 7,

        Undefined = -1,
    }
}
