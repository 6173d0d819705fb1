/*
 * Extends AccountInfo with allocation settings: the allocation types on offer, the current one,
 * and three mode flags. The shorter constructor forwards with a money precision of 2. The full one
 * hands all account values to AccountInfo and keeps the rest in its own fields, which are
 * read-only afterwards.
 */
namespace DradaRex.Core {
    public class MatMasterAccountInfo : AccountInfo {
        private MatAllocationType[] _availableAllocations;
        private MatAllocationType _currentAllocation;

        private bool _preciseMode;

        private bool _enforceFullAllocation;

        private bool _prohibitSubAccountClosePositions;

        /// <summary>
        /// Assigns nothing itself; a new field must be set in the full constructor below so that
        /// both overloads fill it.
        /// </summary>
        public MatMasterAccountInfo(long id, bool isdemo, bool enabled, bool readOnly, bool enableTrailingStops, bool enableExpirationPendingOrders, string currency, string description, string paymentaddress, decimal leverage,
            decimal balance, decimal credit, decimal equity, decimal margin, decimal freemargin, decimal marginlevel,
            MatAllocationType[] availableAllocations, MatAllocationType currentAllocation, bool preciseMode, bool enforceFullAllocation, bool prohibitSubAccountClosePositions)
            : this(id, isdemo, enabled, readOnly, enableTrailingStops, enableExpirationPendingOrders, 2, currency, description, paymentaddress, leverage,
                balance, credit, equity, margin, freemargin, marginlevel, availableAllocations, currentAllocation, preciseMode, enforceFullAllocation, prohibitSubAccountClosePositions) {
        }

        /// <summary>
        /// Passes 0 as the base class's sub-account percent-or-lots value, so
        /// SubAccountPercentOrLots is always 0 for this type.
        /// </summary>
        public MatMasterAccountInfo(long id, bool isdemo, bool enabled, bool readOnly, bool enableTrailingStops, bool enableExpirationPendingOrders, long moneyPrecision, string currency, string description, string paymentaddress, decimal leverage,
decimal balance,
decimal credit,
decimal equity,
decimal margin,
decimal freemargin,
decimal marginlevel,
MatAllocationType[] availableAllocations, MatAllocationType currentAllocation, bool preciseMode,
bool enforceFullAllocation, bool prohibitSubAccountClosePositions)
            :
            base(id, isdemo, enabled, readOnly, enableTrailingStops, enableExpirationPendingOrders, moneyPrecision, currency, description, paymentaddress, leverage, balance, credit, equity, margin, freemargin, marginlevel, 
new decimal(0)) {
			
            // The allocation array is stored by reference and returned as that same instance by
            // AvailableAllocations. currentAllocation is not checked to be one of the array's
            // elements, and a null array is accepted.
            _availableAllocations=availableAllocations;
        _currentAllocation=currentAllocation;
        _preciseMode=preciseMode;

        _enforceFullAllocation=enforceFullAllocation;
        _prohibitSubAccountClosePositions=prohibitSubAccountClosePositions;
}

                    

        public MatAllocationType CurrentAllocation {
            get { return _currentAllocation; }
        }

        public MatAllocationType[] AvailableAllocations {
            get { return _availableAllocations; }
        }

        public bool PreciseMode {
            get { return _preciseMode; }
        }

        public bool EnforceFullAllocation {
            get { return _enforceFullAllocation; }
        }

        public bool ProhibitSubAccountClosePositions {
            get { return _prohibitSubAccountClosePositions; }
        }
    }
}
