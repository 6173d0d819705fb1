/*
 * A position row that belongs to a master Position. It reuses Position's live PositionInfo values
 * and price handling, relabels its type, and reports itself collapsed whenever its master row is
 * not expanded.
 */
using DradaRex.Core;
using DradaRex.Terminal.Localization;
using System;
using System.Windows;

namespace DradaRex.Terminal.Model
{
    public class SubPosition : Position
    {
        #region Fields

        private Position _masterPosition;

        #endregion

        #region Constructors

        public SubPosition(Position masterPosition, PositionInfo positionInfo, SymbolBase symbol) : base(positionInfo, symbol)
        {
            _masterPosition = masterPosition;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hides Position.Clone instead of overriding it, so through a Position reference Clone
        /// returns a plain Position. This copy keeps the same master, record and symbol, but starts
        /// with an empty SubPositions list and IsExpanded false.
        /// </summary>
        public new SubPosition Clone()
        {
            return new SubPosition(_masterPosition, _positionInfo, _symbol);
        }

        #endregion

        #region Properties

        public override string Type { get { return " " + Strings.GEN_SubPosition; } }

        public Position MasterPosition { get { return _masterPosition; } }

        /// <summary>
        /// Recomputed from the master's IsExpanded on every read.
        /// </summary>
        public Visibility Visibility
        {
            get 
            {
                if (!_masterPosition.IsExpanded)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        #endregion
    }
}
