using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradaRex.Core.Localization;

namespace DradaRex.Core
{
    /// <summary>
    /// Trade command that could be applied to <see cref="ITrade"/>
    /// </summary>
    [TypeConverter(typeof(CustomEnumTypeConverter<TradeCommand>))]
    public enum TradeCommand
    {
        /// <summary>
        /// No trade command
        /// </summary>
        None = 0,

        /// <summary>
        /// Buy opened at ASK price
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Buy")]
        Buy = 1,

        /// <summary>
        /// Sell opened at BID prices
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_Sell")]
        Sell = 2,

        /// <summary>
        /// Buy limit order
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_BuyLimit")]
        BuyLimit = 3,

        /// <summary>
        /// Buy stop order
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_BuyStop")]
        BuyStop = 4,

        /// <summary>
        /// Buy stop limit order
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_BuyStopLimit")]
        BuyStopLimit = 5,

        /// <summary>
        /// Sell limit order
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_SellLimit")]
        SellLimit = 6,

        /// <summary>
        /// Sell stop order
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_SellStop")]
        SellStop = 7,

        /// <summary>
        /// Sell stop limit stop order
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_SellStopLimit")]
        SellStopLimit = 8,

        /// <summary>
        /// Up direction
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_UP")]
        UP = 9,

        /// <summary>
        /// Down direction
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_DOWN")]
        DOWN = 10,

        /// <summary>
        /// Big
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_BIG")]
        BIG = 11,

        /// <summary>
        /// Small
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_SMALL")]
        SMALL = 12,

        /// <summary>
        /// Even
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_EVEN")]
        EVEN = 13,

        /// <summary>
        /// Odd
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_ODD")]
        ODD = 14,

        /// <summary>
        /// Range
        /// </summary>
        [Display(ResourceType = typeof(Strings), Description = "GEN_RANGE")]
        RANGE = 15,

        /// <summary>
        /// Balance operation (deposit or withdrawal)
        /// </summary>
        Balance = 16
    }
}
