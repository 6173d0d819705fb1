/*
 * Records a closed order as an OperationInfo entry: the CloseOrderResult, the PositionInfo
 * involved and the price at which it closed.
 */
using System;

namespace DradaRex.Core {
    public class OperationCloseOrderInfo : OperationInfo {
        private CloseOrderResult _closeOrderResult;
        private PositionInfo _positionInfo;
        private decimal _closePrice;

        /// <summary>
        /// Sets the inherited _id and _time fields directly; ClosePrice is kept apart from
        /// PositionInfo, whose own OpenPrice is the entry price.
        /// </summary>
        public OperationCloseOrderInfo(long id, DateTime time, CloseOrderResult closeOrderResult, PositionInfo positionInfo, decimal closePrice) {
            _id = id;
            _time = time;
            _closeOrderResult = closeOrderResult;
            _positionInfo = positionInfo;
            _closePrice = closePrice;
        }

        public CloseOrderResult CloseOrderResult { get { return _closeOrderResult; } }
        public PositionInfo PositionInfo { get { return _positionInfo; } }

        public decimal ClosePrice { get { return _closePrice; } }
    }
}
