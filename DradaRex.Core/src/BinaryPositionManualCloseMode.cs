/*
 * Three modes with underlying values 0, 1 and 2; a field of this type that is never assigned reads
 * as Disabled.
 */
namespace DradaRex.Core {
    public enum BinaryPositionManualCloseMode {
        Disabled, Static, Dynamic
    }
}
