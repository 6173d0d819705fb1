/*
 * Base class for a chart indicator. It holds named parameters, an array of output buffers and a
 * reference to the chart context that supplies bars and prices. A subclass registers parameters in
 * its constructor, creates buffers in Init, and fills them in Start. Restart recomputes from
 * scratch. The context calls SetContext, then Init and Restart, then Start on each tick, and sets
 * BarsCounted after each of these runs so Start knows where to resume.
 */
using DradaRex.Core;
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.GO.Models.TradeIndicators
{
    public abstract class TradeIndicator : ModelBase
    {
        private List<IndicatorParameter> _parameters;
        private IndicatorBuffer[] _buffers;
        /// <summary>
        /// This stays null until SetContext is called, and every context-based property reads
        /// through it.
        /// </summary>
        private TradeChartContext _context;


        public TradeIndicator()
        {
            // An empty array keeps Buffers non-null before Init creates the real ones.
            _buffers = new IndicatorBuffer[0];
            _parameters = new List<IndicatorParameter>();
        }


        // ABSTRACT
        public abstract string Header { get; }
        public abstract int Precision { get; }
        public abstract bool SeparatePane { get; }


        // PUBLIC PROPERTIES
        public IndicatorParameter[] Parameters => _parameters.Select(p => p.Clone()).ToArray();
        public IndicatorBuffer[] Buffers => _buffers;

        public HistoryPeriod Period => _context.Period;
        public IEnumerable<QuotationInfo> Quotations => _context.Quotations;
        public int QuotationsPrecision => _context.QuotationsPrecision;
        public decimal Bid => _context.Bid;
        public decimal Ask => _context.Ask;

        /// <summary>
        /// Counts the context's quotations on every access.
        /// </summary>
        public int Bars => _context.Quotations.Count();
        /// <summary>
        /// The chart context sets this to the bar count after each Restart and Start. Indicators
        /// resume their computation from one bar before it.
        /// </summary>
        public int BarsCounted { get; set; }


        // ESSENTIALS
        public void SetContext(TradeChartContext context)
        {
            _context = context;
        }

        public virtual void Init() { }
        public virtual void Deinit() { }
        public virtual void Start(double Bid, double Ask) { }
        public virtual void Restart() { }


        // PROTECTED METHODS
        protected bool CreateIndicatorBuffers(int count)
        {
            if (count > 0)
            {
                _buffers = new IndicatorBuffer[count];

                for (int i = 0; i < count; ++i)
                    _buffers[i] = new IndicatorBuffer();

                return true;
            }

            return false;
        }
        protected void AddParameter(string name, string localizedNameId, string typeName, object value)
        {
            // The first registration of a name wins; a later call with the same name is ignored.
            if (_parameters.Any(p => p.Name == name))
                return;

            IndicatorParameter param = new IndicatorParameter()
            {
                Name            = name,
                LocalizedNameId = localizedNameId,
                TypeName        = typeName,
                Value           = value
            };

            _parameters.Add(param);
        }
        /// <summary>
        /// Same as the other overload, but also stores the extra values in Values.
        /// </summary>
        protected void AddParameter(string name, string localizedNameId, string typeName, object value, params object[] values)
        {
            if (_parameters.Any(p => p.Name == name))
                return;

            IndicatorParameter param = new IndicatorParameter()
            {
                Name = name,
                LocalizedNameId = localizedNameId,
                TypeName = typeName,
                Value = value,
                Values = values
            };

            _parameters.Add(param);
        }
        protected int GetParameterValueAsInt(string name)
        {
            var param = _parameters.FirstOrDefault(p => p.Name == name);

            // A missing name gives 0, while a value Convert.ToInt32 cannot convert throws.
            if (param != null)
                return Convert.ToInt32(param.Value);

            return 0;
        }
        protected double GetParameterValueAsDouble(string name)
        {
            var param = _parameters.FirstOrDefault(p => p.Name == name);

            if (param != null)
                return Convert.ToDouble(param.Value);

            return 0;
        }
        protected string GetParameterValueAsString(string name)
        {
            var param = _parameters.FirstOrDefault(p => p.Name == name);

            if (param != null)
                return Convert.ToString(param.Value);

            // A missing name gives an empty string.
            return string.Empty;
        }
        public void SetParameters(IndicatorParameter[] parameters)
        {
            foreach (IndicatorParameter inParameter in parameters)
            {
                // Only values of parameters already registered are copied. Unknown names are
                // ignored, and the stored parameter objects themselves are kept.
                var param = _parameters.FirstOrDefault(p => p.Name == inParameter.Name);

                if (param != null)
                    param.Value = inParameter.Value;
            }

            // Header is reported as changed because some headers, such as Alligator's, are built
            // from parameter values.
            OnPropertyChanged("Header");
        }
    }
}
