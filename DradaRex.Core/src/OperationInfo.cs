/*
 * Abstract base for operation records; it has no constructor, so subclasses assign the protected
 * id and time fields directly.
 */
using System;
namespace DradaRex.Core {
    public abstract class OperationInfo {
        protected long _id;
        protected DateTime _time;

        public long Id {
            get { return _id; }
        }
        public DateTime Time {
            get { return _time; }
        }
    }
}
