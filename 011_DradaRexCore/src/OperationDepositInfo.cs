using System;
namespace DradaRex.Core {
    public class OperationDepositInfo : OperationInfo {
        private decimal _deposit;

        /// <summary>
        /// Deposit is stored as passed, with no sign or range check.
        /// </summary>
        public OperationDepositInfo(long id, DateTime time, decimal deposit) {
            _id = id;
            _time = time;
            _deposit = deposit;
        }

        public decimal Deposit {
            get { return _deposit; }
        }
    }
}
