using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradaRex.Core.Localization;

namespace DradaRex.Core
{
    /// <summary>
    /// Sub-account allocation type
    /// </summary>
    [TypeConverter(typeof(CustomEnumTypeConverter<MatAllocationType>))]
    public enum MatAllocationType
    {
        /// <summary>
        /// Allocation Unknown
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationUnknown")]
        Unknown = -1,

        /// <summary>
        /// Allocation Free Margin
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationFreeMargin")]
        FreeMargin = 0,

        /// <summary>
        /// Allocation Lots
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationLots")]
        Lots = 1,

        /// <summary>
        /// Allocation Balance
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationBalance")]
        Balance = 2,

        /// <summary>
        /// Allocation Equity
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationEquity")]
        Equity = 3,

        /// <summary>
        /// Percent
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationPercent")]
        Percent = 4,

        /// <summary>
        /// Lots P/L
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationLotsPL")]
        LotsPL = 5,

        /// <summary>
        /// Balance P/L
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationBalancePL")]
        BalancePL = 6,

        /// <summary>
        /// Mirror trading
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationMirrorTrading")]
        MirrorTrading = 8,

        /// <summary>
        /// Trade copying
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationTradeCopy")]
        TradeCopy = 10,

        /// <summary>
        /// Equity P/L
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationEquityPL")]
        EquityPL = 9,

        /// <summary>
        /// Balance Post Trade
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationBalancePostTrade")]
        BalancePostTrade = 11,

        /// <summary>
        /// Equity Post Trade
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "MAT_AllocationEquityPostTrade")]
        EquityPostTrade = 12,

        /// <summary>
        /// Leverage (terminal only, not on the wire)
        /// </summary>
        Leverage,

        /// <summary>
        /// Rebalance (terminal only, not on the wire)
        /// </summary>
        Rebalance,

        /// <summary>
        /// Distribution (terminal only, not on the wire)
        /// </summary>
        Distribution,

        /// <summary>
        /// Individual lots (terminal only, not on the wire)
        /// </summary>
        IndividualLots,
    }
}
