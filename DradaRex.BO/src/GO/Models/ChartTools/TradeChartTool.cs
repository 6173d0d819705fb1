/*
 * Base for trading chart tools that adds to ChartTool a shared chart context supplying the period,
 * quotations, price precision and bar lookup. It also handles Header and Color editing through a
 * parameter list. Subclasses extend Parameters and SetParameters with their own fields and report
 * anchor edits back to the context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DradaRex.Core;
using DradaRex.BO.Controls;
using Xamarin.Forms;
using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.ChartTools
{
    public abstract class TradeChartTool : ChartTool, INotifyPropertyChanged
    {
        /// <summary>
        /// Null until SetContext is called; Period, Quotations, QuotationsPrecision,
        /// GetQuotationIndex and OnAnchorChanged all dereference it.
        /// </summary>
        private TradeChartContext _context;

        /// <summary>
        /// Built fresh on every read; subclasses copy this list and append to it, so Header and
        /// Color come first.
        /// </summary>
        public virtual ChartToolParameter[] Parameters
        {
            get
            {
                return new ChartToolParameter[]
                {
                    new ChartToolParameter()
                    {
                        Name = "Header",
                        LocalizedNameId = "TOOL_Header",
                        TypeName = "String",
                        Value = Header,
                    },
                    new ChartToolParameter()
                    {
                        Name = "Color",
                        LocalizedNameId = "TOOL_Color",
                        TypeName = "Color",
                        Value = Color.ToHex(),
                    },
                };
            }
        }

        public HistoryPeriod Period => _context.Period;

        public int PeriodMinutes => DradaRex.BO.Utils.GetPeriodMinutes(Period);

        public IEnumerable<QuotationInfo> Quotations => _context.Quotations;

        public int QuotationsPrecision => _context.QuotationsPrecision;

        public event PropertyChangedEventHandler PropertyChanged;

        public TradeChartTool() : base()
        {
        }

        public void SetContext(TradeChartContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The tools treat a negative result as meaning the time is not in the series.
        /// </summary>
        public int GetQuotationIndex(DateTime time)
        {
            return _context.GetQuotationIndex(time);
        }

        public virtual void Init(int firstQuotation, int lastQuotation)
        {
        }

        /// <summary>
        /// Matches entries by Name and raises PropertyChanged for each Header or Color entry it
        /// applies; other names are left to subclasses.
        /// </summary>
        public virtual void SetParameters(ChartToolParameter[] parameters)
        {
            foreach (ChartToolParameter p in parameters)
            {
                if (p.Name == "Header")
                {
                    Header = Convert.ToString(p.Value);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Header"));
                }
                else if (p.Name == "Color")
                {
                    Color = Xamarin.Forms.Color.FromHex(Convert.ToString(p.Value));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Color"));
                }
            }
        }

        /// <summary>
        /// Lets the context react to an interactive anchor edit.
        /// </summary>
        protected void OnAnchorChanged()
        {
            _context.ProcessToolChanged(this);
        }
    }
}
