/*
 * Lists the four states of a binary position, each with a Display attribute whose Description
 * names a resource in the Strings class, and ties conversion of the type to
 * CustomEnumTypeConverter.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using DradaRex.Core.Localization;

namespace DradaRex.Core {
    [TypeConverter(typeof (CustomEnumTypeConverter<BinaryPositionStatus>))]
    public enum BinaryPositionStatus {
        [Display(ResourceType = typeof (Strings), Description = "POS_StatusLive")] LIVE,

        [Display(ResourceType = typeof (Strings), Description = "POS_StatusDraw")] DRAW,

        [Display(ResourceType = typeof (Strings), Description = "POS_StatusWin")] WIN,

        [Display(ResourceType = typeof (Strings), Description = "POS_StatusLoss")] LOSS
    }
}
