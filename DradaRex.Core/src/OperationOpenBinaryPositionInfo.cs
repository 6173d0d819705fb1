/*
 * Records the opening of a binary position as an OperationInfo entry, holding the
 * BinaryPositionInfo alongside the inherited id and time.
 */
using System;

namespace DradaRex.Core {
    public class OperationOpenBinaryPositionInfo : OperationInfo {
        private BinaryPositionInfo _positionInfo;

        /// <summary>
        /// Assigns the inherited _id and _time fields directly after the base's parameterless
        /// constructor runs.
        /// </summary>
        public OperationOpenBinaryPositionInfo(long id, DateTime time, BinaryPositionInfo positionInfo) {
            _id = id;
            _time = time;
            _positionInfo = positionInfo;
        }

        public BinaryPositionInfo PositionInfo { get { return _positionInfo; } }
    }
}
