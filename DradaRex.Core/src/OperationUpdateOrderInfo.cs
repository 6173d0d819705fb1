/*
 * Records an order update as an OperationInfo entry, keeping the PositionInfo as it stood together
 * with the inherited id and time.
 */
using System;

namespace DradaRex.Core {
    public class OperationUpdateOrderInfo : OperationInfo {
        private PositionInfo _positionInfo;

        /// <summary>
        /// Fills the inherited _id and _time fields directly.
        /// </summary>
        public OperationUpdateOrderInfo(long id, DateTime time, PositionInfo positionInfo) {
            _id = id;
            _time = time;
            _positionInfo = positionInfo;
        }

        public PositionInfo PositionInfo { get { return _positionInfo; } }
    }
}
