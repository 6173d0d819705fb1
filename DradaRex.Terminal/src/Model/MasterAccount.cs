/*
 * Extends Account with the master-account allocation settings carried by MatMasterAccountInfo: the
 * allowed allocation types, the current allocation and three flags. The constructor copies them
 * once. Update first lets the base class apply the general account fields, then copies each master
 * setting only when it differs. It raises PropertyChanged just for the settings that changed.
 */
using DradaRex.Core;
using System.Linq;

namespace DradaRex.Terminal.Model
{
    public class MasterAccount : Account
    {
        #region Fields
        private MatAllocationType[] _availableAllocations;
        private MatAllocationType _currentAllocation;
        private bool _preciseMode;
        private bool _enforceFullAllocation;
        private bool _prohibitSubAccountClosePositions;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every master setting at its default (null array, default allocation value, false
        /// flags) until Update receives a MatMasterAccountInfo.
        /// </summary>
        public MasterAccount()
        {

        }

        public MasterAccount(MatMasterAccountInfo accountInfo) : base(accountInfo)
        {
            // Stores the caller's array reference as is, so later changes to that array show
            // through AvailableAllocations.
            _availableAllocations = accountInfo.AvailableAllocations;
            _currentAllocation = accountInfo.CurrentAllocation;
            _preciseMode = accountInfo.PreciseMode;
            _enforceFullAllocation = accountInfo.EnforceFullAllocation;
            _prohibitSubAccountClosePositions = accountInfo.ProhibitSubAccountClosePositions;
        }

        #endregion

        #region Properties

        public MatAllocationType[] AvailableAllocations { get { return _availableAllocations; } }
        public MatAllocationType CurrentAllocation { get { return _currentAllocation; } }
        public bool PreciseMode { get { return _preciseMode; } }
        public bool EnforceFullAllocation { get { return _enforceFullAllocation; } }
        public bool ProhibitSubAccountClosePositions { get { return _prohibitSubAccountClosePositions; } }
        #endregion

        #region Public Methods

        public override void Update(AccountInfo accountInfo)
        {
            base.Update(accountInfo);

            // A plain AccountInfo updates only the base fields; the master settings keep their
            // last values.
            MatMasterAccountInfo masterAccountInfo = accountInfo as MatMasterAccountInfo;
            if (masterAccountInfo == null)
                return;

            // Compares element by element, because reference equality would report a change for
            // every new array. A null array on either side is compared by reference.
            if (_availableAllocations == null || masterAccountInfo.AvailableAllocations == null
                ? _availableAllocations != masterAccountInfo.AvailableAllocations
                : !_availableAllocations.SequenceEqual(masterAccountInfo.AvailableAllocations))
            {
                // An array with equal elements keeps the old reference, so a new reference is
                // stored only on a real change.
                _availableAllocations = masterAccountInfo.AvailableAllocations;
                OnPropertyChanged("AvailableAllocations");
            }

            // Each setting is compared and notified on its own, so one Update raises between zero
            // and five notifications. For example, if only PreciseMode flips from false to true,
            // only "PreciseMode" is raised.
            if (_currentAllocation != masterAccountInfo.CurrentAllocation)
            {
                _currentAllocation = masterAccountInfo.CurrentAllocation;
                OnPropertyChanged("CurrentAllocation");
            }

            if (_preciseMode != masterAccountInfo.PreciseMode)
            {
                _preciseMode = masterAccountInfo.PreciseMode;
                OnPropertyChanged("PreciseMode");
            }

            if (_enforceFullAllocation != masterAccountInfo.EnforceFullAllocation)
            {
                _enforceFullAllocation = masterAccountInfo.EnforceFullAllocation;
                OnPropertyChanged("EnforceFullAllocation");
            }

            if (_prohibitSubAccountClosePositions != masterAccountInfo.ProhibitSubAccountClosePositions)
            {
                _prohibitSubAccountClosePositions = masterAccountInfo.ProhibitSubAccountClosePositions;
                OnPropertyChanged("ProhibitSubAccountClosePositions");
            }
        }

        #endregion

    }
}
