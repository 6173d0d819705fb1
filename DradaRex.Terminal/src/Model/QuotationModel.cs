/*
 * Holds one price bar (open, high, low, close, volume and time). Every property setter raises
 * PropertyChanged, even when the value is the same. Get picks one of the five numeric parts by a
 * QuotationPart value instead of by property name.
 */
using DradaRex.Core;
using System;

namespace DradaRex.Terminal.Model
{
    public class QuotationModel : ModelBase
    {
        private Double _open;
        private Double _high;
        private Double _low;
        private Double _close;
        private Int64 _volume;
        private DateTime _time;

        /// <summary>
        /// Writes the fields directly, so creating a bar raises no notifications. The values are
        /// stored as given, with no check that Low is at or below Open and Close, or that those are
        /// at or below High.
        /// </summary>
        public QuotationModel(double open, double high, double low, double close, Int64 volume, DateTime time)
        {
            this._open = open;
            this._high = high;
            this._low = low;
            this._close = close;
            this._volume = volume;
            this._time = time;
        }

        public Double Open
        {
            get { return _open; }
            set
            {
                _open = value;
                OnPropertyChanged("Open");
            }
        }

        public Double High
        {
            get { return _high; }
            set
            {
                _high = value;
                OnPropertyChanged("High");
            }
        }

        public Double Low
        {
            get { return _low; }
            set
            {
                _low = value;
                OnPropertyChanged("Low");
            }
        }

        public Double Close
        {
            get { return _close; }
            set
            {
                _close = value;
                OnPropertyChanged("Close");
            }
        }

        public Int64 Volume
        {
            get { return _volume; }
            set
            {
                _volume = value;
                OnPropertyChanged("Volume");
            }
        }

        public DateTime Time
        {
            get { return _time; }
            set
            {
                _time = value;
                OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// Volume is widened from Int64 to double, so a volume of 1200 returns 1200.0. Any
        /// QuotationPart other than the five handled ones, including an undefined cast integer,
        /// throws ArgumentException naming "part".
        /// </summary>
        public double Get(QuotationPart part)
        {
            switch (part)
            {
                case QuotationPart.Open:
                    return Open;
                case QuotationPart.High:
                    return High;
                case QuotationPart.Low:
                    return Low;
                case QuotationPart.Close:
                    return Close;
                case QuotationPart.Volume:
                    return Volume;
                default:
                    throw new ArgumentException("Unknown enum value.", "part");
            }
        }

    }
}
