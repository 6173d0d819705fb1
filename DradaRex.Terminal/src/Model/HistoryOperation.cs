/*
 * Turns one stored history record (an OperationInfo) into display text for a history list. Id and
 * Time pass straight through from the record. Type and Description each test the record's runtime
 * type in turn and use the first match. Description hands each record kind to its own private
 * formatter, which fills a localized format string with positional arguments and shows enum values
 * through their CustomEnumTypeConverter descriptions. An unmatched record kind gives empty
 * strings, and a record without a result or position data gives GEN_Error.
 */
using DradaRex.Core;
using DradaRex.Terminal.Localization;
using System;

namespace DradaRex.Terminal.Model
{
    public class HistoryOperation
    {
        #region Fields

        /// <summary>
        /// The only state; every property reads from it on each access, and nothing here reassigns
        /// it after construction.
        /// </summary>
        private OperationInfo _operationInfo;

        #endregion

        #region Constructors

        public HistoryOperation(OperationInfo operationInfo)
        {
            _operationInfo = operationInfo;
        }

        #endregion

        #region Properties

        public long Id { get { return _operationInfo.Id; } }

        public DateTime Time { get { return _operationInfo.Time; } }

        /// <summary>
        /// Maps the record's runtime type to a localized label, and the first matching test wins.
        /// All three binary-option record types share HIS_BinaryOption. Any other type, client log
        /// entries included, gives an empty string.
        /// </summary>
        public string Type
        {
            get
            {
                if (_operationInfo is OperationDepositInfo)
                    return Strings.HIS_Deposit;

                if (_operationInfo is OperationOpenOrderInfo)
                    return Strings.HIS_OpenOrder;

                if (_operationInfo is OperationCloseOrderInfo)
                    return Strings.HIS_CloseOrder;

                if (_operationInfo is OperationPendingOrderInfo)
                    return Strings.HIS_PendingOrder;

                if (_operationInfo is OperationUpdateOrderInfo)
                    return Strings.HIS_UpdateOrder;

                if (_operationInfo is OperationBinaryOptionInfo)
                    return Strings.HIS_BinaryOption;

                if (_operationInfo is OperationOpenBinaryPositionInfo)
                    return Strings.HIS_BinaryOption;

                if (_operationInfo is OperationCloseBinaryPositionInfo)
                    return Strings.HIS_BinaryOption;

                return String.Empty;
            }
        }

        /// <summary>
        /// Tests the same runtime types as Type, plus client log entries. Client log entries and
        /// OperationBinaryOptionInfo records return their LogEntry text unchanged. Every other
        /// matched kind goes to a formatter below, and an unmatched type gives an empty string.
        /// </summary>
        public string Description
        {
            get
            {
                if (_operationInfo is OperationClientLogEntryInfo)
                    return (_operationInfo as OperationClientLogEntryInfo).LogEntry;

                if (_operationInfo is OperationDepositInfo)
                    return DescribeOperationDeposit(_operationInfo as OperationDepositInfo);

                if (_operationInfo is OperationOpenOrderInfo)
                    return DescribeOperationOpenOrder(_operationInfo as OperationOpenOrderInfo);

                if (_operationInfo is OperationCloseOrderInfo)
                    return DescribeOperationCloseOrder(_operationInfo as OperationCloseOrderInfo);

                if (_operationInfo is OperationPendingOrderInfo)
                    return DescribeOperationPendingOrder(_operationInfo as OperationPendingOrderInfo);

                if (_operationInfo is OperationUpdateOrderInfo)
                    return DescribeOperationUpdateOrder(_operationInfo as OperationUpdateOrderInfo);

                if (_operationInfo is OperationBinaryOptionInfo)
                    return (_operationInfo as OperationBinaryOptionInfo).LogEntry;

                if (_operationInfo is OperationOpenBinaryPositionInfo)
                    return DescribeOperationOpenBinaryPosition(_operationInfo as OperationOpenBinaryPositionInfo);

                if (_operationInfo is OperationCloseBinaryPositionInfo)
                    return DescribeOperationCloseBinaryPosition(_operationInfo as OperationCloseBinaryPositionInfo);

                return String.Empty;
            }
        }

        #endregion

        #region Private Methods

        private string DescribeOperationDeposit(OperationDepositInfo operation)
        {
            // Formats with two decimal places and the current culture's decimal separator. For
            // example, a deposit of 1500.5 becomes "1500.50" under a culture that uses a dot.
            return String.Format("{0:F2}", operation.Deposit);
        }

        private string DescribeOperationOpenOrder(OperationOpenOrderInfo operation)
        {
            // Only a successful open carries position details to format, so PositionInfo is read
            // only in this branch. Any other result is shown as its enum description alone.
            if (operation.OpenOrderResult == OpenOrderResult.PositionOpened)
            {
                // The arguments fill HIS_PositionOpened by position: {0} id, {1} command text, {2}
                // volume, {3} symbol, {4} open price, {5} stop loss, {6} take profit, {7} trailing
                // stop. The localized string must use these same indexes.
                return String.Format(Strings.HIS_PositionOpened, operation.PositionInfo.Id,
                    CustomEnumTypeConverter<TradeCommand>.GetDescription(operation.PositionInfo.Command),
                    operation.PositionInfo.Volume, operation.PositionInfo.Symbol, operation.PositionInfo.OpenPrice,
                    operation.PositionInfo.StopLoss, operation.PositionInfo.TakeProfit, operation.PositionInfo.TrailingStop);
            }
            else
                return CustomEnumTypeConverter<OpenOrderResult>.GetDescription(operation.OpenOrderResult);
        }

        private string DescribeOperationCloseOrder(OperationCloseOrderInfo operation)
        {
            // Undefined marks a record without a result, so it is shown as a generic error instead of
            // formatting position fields.
            if (operation.CloseOrderResult != CloseOrderResult.Undefined)
            {
                // Eleven positional arguments: {0} result text, {1} id, {2} command, {3} volume,
                // {4} symbol, {5} open price, {6} close price, {7} stop loss, {8} take profit, {9}
                // profit, {10} trailing stop.
                return String.Format(Strings.HIS_PositionOperation,
                    CustomEnumTypeConverter<CloseOrderResult>.GetDescription(operation.CloseOrderResult),
                    operation.PositionInfo.Id, 
                    CustomEnumTypeConverter<TradeCommand>.GetDescription(operation.PositionInfo.Command),
                    operation.PositionInfo.Volume, operation.PositionInfo.Symbol, operation.PositionInfo.OpenPrice,
                    operation.ClosePrice, operation.PositionInfo.StopLoss, operation.PositionInfo.TakeProfit,
                    operation.PositionInfo.Profit, operation.PositionInfo.TrailingStop);
            }
            else
                return Strings.GEN_Error;
        }

        private string DescribeOperationPendingOrder(OperationPendingOrderInfo operation)
        {
            // Same shape as the close-order case: Undefined gives GEN_Error. Otherwise {0} is the
            // result text and {1} to {8} are the order's id, command, volume, symbol, open price,
            // stop loss, take profit and trailing stop.
            if (operation.PendingOrderResult != PendingOrderResult.Undefined)
            {
                return String.Format(Strings.HIS_OrderOperation,
                    CustomEnumTypeConverter<PendingOrderResult>.GetDescription(operation.PendingOrderResult),
                    operation.PendingOrderInfo.Id,
                    CustomEnumTypeConverter<TradeCommand>.GetDescription(operation.PendingOrderInfo.Command),
                    operation.PendingOrderInfo.Volume, operation.PendingOrderInfo.Symbol, operation.PendingOrderInfo.OpenPrice,
                    operation.PendingOrderInfo.StopLoss, operation.PendingOrderInfo.TakeProfit,
                    operation.PendingOrderInfo.TrailingStop);
            }
            else
                return Strings.GEN_Error;
        }

        private string DescribeOperationUpdateOrder(OperationUpdateOrderInfo operation)
        {
            // A record without position data gives GEN_Error. Otherwise only the modifiable levels
            // are shown: {0} id, {1} stop loss, {2} take profit, {3} trailing stop.
            if (operation.PositionInfo != null)
            {
                return String.Format(Strings.HIS_PositionModified, operation.PositionInfo.Id,
                    operation.PositionInfo.StopLoss, operation.PositionInfo.TakeProfit,
                    operation.PositionInfo.TrailingStop);
            }
            else
                return Strings.GEN_Error;
        }

        private string DescribeOperationOpenBinaryPosition(OperationOpenBinaryPositionInfo operation)
        {
            if (operation.PositionInfo != null)
            {
                // The argument order differs from the other formats: {1} is the volume and {2} the
                // command text, followed by {3} symbol and {4} open price.
                return String.Format(Strings.HIS_BinaryPositionOpened, operation.PositionInfo.Id, 
                    operation.PositionInfo.Volume, CustomEnumTypeConverter<TradeCommand>.GetDescription(operation.PositionInfo.Command),
                    operation.PositionInfo.Symbol, operation.PositionInfo.OpenPrice);
            }
            else
                return Strings.GEN_Error;
        }

        private string DescribeOperationCloseBinaryPosition(OperationCloseBinaryPositionInfo operation)
        {
            if (operation.PositionInfo != null)
            {
                // {1} is the description of the BinaryPositionStatus value, {2} the close price
                // and {3} the payout. A missing PositionInfo gives GEN_Error instead.
                return String.Format(Strings.HIS_BinaryPositionClosed, operation.PositionInfo.Id,
                    CustomEnumTypeConverter<BinaryPositionStatus>.GetDescription(operation.PositionInfo.Status), operation.PositionInfo.ClosePrice,
                    operation.PositionInfo.Payout);
            }
            else
                return Strings.GEN_Error;
        }
        #endregion
    }
}
