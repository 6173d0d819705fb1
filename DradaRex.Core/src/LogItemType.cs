using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradaRex.Core.Localization;

namespace DradaRex.Core
{
    /// <summary>
    /// Log item type
    /// </summary>
    [TypeConverter(typeof(CustomEnumTypeConverter<LogItemType>))]
    public enum LogItemType
    {
        /// <summary>
        /// Debug information
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Debug")]
        Debug = 0,

        /// <summary>
        /// Trade information
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Trade")]
        Trade, 
        
        /// <summary>
        /// Information
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Information")]
        Information,
        
        /// <summary>
        /// Extension message
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Extensions")]
        Extensions,

        /// <summary>
        /// Trade robot information
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_TradeRobot")]
        TradeRobot,

        /// <summary>
        /// Full weight error
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_Error")]
        Error
    }
}
