/*
 * An OperationInfo pairing an open-order result with the related position; both are stored as
 * given, so PositionInfo is null if the caller passes null.
 */
using System;
namespace DradaRex.Core {
    public class OperationOpenOrderInfo : OperationInfo {
        private OpenOrderResult _openOrderResult;
        private PositionInfo _positionInfo;

        public OperationOpenOrderInfo(long id, DateTime time, OpenOrderResult openOrderResult, PositionInfo positionInfo) {
            _id = id;
            _time = time;

            _openOrderResult = openOrderResult;
            _positionInfo = positionInfo;
        }

        public OpenOrderResult OpenOrderResult {
            get { return _openOrderResult; }
        }
        public PositionInfo PositionInfo {
            get { return _positionInfo; }
        }
    }
}
