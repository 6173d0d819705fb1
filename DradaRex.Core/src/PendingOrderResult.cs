using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradaRex.Core.Localization;

namespace DradaRex.Core
{
    /// <summary>
    /// Pending order opening request result
    /// </summary>
    [TypeConverter(typeof(CustomEnumTypeConverter<PendingOrderResult>))]
    public enum PendingOrderResult
    {
        /// <summary>
        /// Error
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "ERR_Error")]
        Error = 0,

        /// <summary>
        /// Pending order created
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Created")]
        Created = 1,

        /// <summary>
        /// Pending order removed
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Removed")]
        Removed = 2,

        /// <summary>
        /// Pending order modified
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Modified")]
        Modified = 3,

        Undefined = -1
    }
}
