/*
 * Represents one named, typed parameter with an optional format string as a bindable model. Its
 * ValueText is produced on each read by PositionOpenParamValueToTextConverter, which receives the
 * whole object.
 */
using DradaRex.Trade.Models;
using System;
using System.Text;

namespace DradaRex.BO
{
    public class PositionOpenParam : ModelBase
    {
        string _name;
        object _value;
        string _valueFormat;
        PositionOpenParamValueToTextConverter _converter;

        public PositionOpenParam(PositionOpenParamType type, string name, object value, string valueFormat = null)
        {
            Type = type;
            Name = name;
            Value = value;
            ValueFormat = valueFormat;
            _converter = new PositionOpenParamValueToTextConverter();
        }

        public PositionOpenParamType Type { get; private set; }

        public string Name
        {
            get => _name;
            set
            {
                // String comparison is by content, so setting the same text again raises nothing.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public object Value
        {
            get => _value;
            set
            {
                // The comparison on object is by reference, so assigning a new boxed copy of an
                // equal number still notifies. ValueText is announced too because it is derived
                // from Value.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                    OnPropertyChanged("ValueText");
                }
            }
        }

        public string ValueText => (string)_converter.Convert(this, typeof(string), null, null);

        public string ValueFormat
        {
            get => _valueFormat;
            set
            {
                if (_valueFormat != value)
                {
                    _valueFormat = value;
                    OnPropertyChanged("ValueFormat");
                }
            }
        }
    }
}
