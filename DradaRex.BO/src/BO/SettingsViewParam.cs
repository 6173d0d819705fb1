/*
 * Models one row of a settings view: a type fixed at construction, plus a logo, name, value and
 * description that raise property-change notifications when they change.
 */
using DradaRex.Trade.Models;
using System;

namespace DradaRex.BO
{
    public class SettingsViewParam : ModelBase
    {
        private string _logo;
        string _name;
        object _value;
        string _description;

        public SettingsViewParam(SettingsViewParamType type,
                                 string logo,
                                 string name,
                                 object value,
                                 string description)
        {
            Type = type;
            // Assignments go through the setters, so each initial value that differs from the
            // field's default raises its notification during construction.
            Logo = logo;
            Name = name;
            Value = value;
            Description = description;
        }

        public SettingsViewParamType Type { get; private set; }

        public string Logo
        {
            get => _logo;
            set
            {
                // The string setters compare by content, so assigning the same text again raises
                // nothing.
                if (_logo != value)
                {
                    _logo = value;
                    OnPropertyChanged("Logo");
                }
            }
        }

        public string Name
        {
            get => _name;
            set
            {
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
                // Value compares by reference, so a new boxed copy of an equal number still counts
                // as a change and raises both Value and ValueText.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                    OnPropertyChanged("ValueText");
                }
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
    }
}
