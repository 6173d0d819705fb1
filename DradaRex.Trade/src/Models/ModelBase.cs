/*
 * Base for the observable models: subclasses call OnPropertyChanged with a property name, and
 * listeners are notified only if any are subscribed.
 */
using System.ComponentModel;

namespace DradaRex.Trade.Models
{
    [System.Serializable]
    public class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Keeps the subscriber list out of the serialized state of the class.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
