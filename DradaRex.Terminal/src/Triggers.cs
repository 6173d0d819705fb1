/*
 * Runs actions after a delay or repeatedly, a fixed number of times, from one shared WPF
 * dispatcher timer that ticks every 250 ms. Add activates a trigger and puts it in the active
 * list. On each tick every due trigger fires, and finished or removed ones are queued in a second
 * list and dropped at the end of that tick. Both lists are guarded by one lock taken on the active
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace DradaRex.Terminal
{
  static class Triggers
  {
    /// <summary>
    /// Created by the first Add, so ticks run on the dispatcher of the thread that made that first
    /// call.
    /// </summary>
    static DispatcherTimer _timer = null;
    static List<Trigger> _activeOperations = new List<Trigger>();
    /// <summary>
    /// Triggers waiting to be dropped; emptied at the end of every tick.
    /// </summary>
    static List<Trigger> _inactiveOperations = new List<Trigger>();

    public static void Add(Trigger operation)
    {
      // Create timer and start if it's the first call.
      if (_timer == null)
      {
        _timer = new DispatcherTimer();
        _timer.Interval = new TimeSpan(0, 0, 0, 0, 250);
        _timer.Tick += Timer_Tick;
        _timer.Start();
      }

      Monitor.Enter(_activeOperations);
      try
      {
        _activeOperations.Add(operation);
        // Activate resets the fire count and starts the interval from now.
        operation.Activate();
      }
      finally
      {
        Monitor.Exit(_activeOperations);
      }
    }

    public static void Add(int interval, int maxFireNumber, Action action)
    {
      Add(new Trigger(interval, maxFireNumber, action));
    }

    public static void Remove(Trigger operation)
    {
      Monitor.Enter(_activeOperations);
      try
      {
        // Removal is deferred: the trigger stays listed until the next tick, which skips firing it
        // and then drops it. Triggers not in the active list are ignored.
        if (_activeOperations.Contains(operation))
        {
          _inactiveOperations.Add(operation);
        }
      }
      finally
      {
        Monitor.Exit(_activeOperations);
      }
    }

    static void Timer_Tick(object sender, EventArgs e)
    {
      Monitor.Enter(_activeOperations);
      try
      {
        // Fire active operations.
        foreach (Trigger operation in _activeOperations.ToList())
        {
          if (operation.IsActive && !_inactiveOperations.Contains(operation))
          {
            operation.CheckAndFire();
          }

          // Only enabled triggers that used up their fires are dropped. One whose Enabled is set
          // to false stays listed but never fires.
          if (operation.Enabled && !operation.IsActive)
          {
            _inactiveOperations.Add(operation);
          }
        }

        // Remove inactive operations.
        if (_inactiveOperations.Count > 0)
        {
          foreach (Trigger operation in _inactiveOperations)
          {
            _activeOperations.Remove(operation);
          }
          _inactiveOperations.Clear();
        }
      }
      finally
      {
        Monitor.Exit(_activeOperations);
      }
    }
  }

  class Trigger
  {
    bool _enabled;
    int _interval;
    int _fireCount;
    int _maxFireNumber;
    DateTime _lastInvoke;
    Action _action;

    public Trigger(int interval, int maxFireNumber, Action action)
    {
      _interval = interval;
      _maxFireNumber = maxFireNumber;
      _action = action;
    }

    public bool IsActive
    {
      get
      {
        // A maximum of zero or less means the trigger never fires.
        return _enabled && _fireCount < _maxFireNumber;
      }
    }

    public bool Enabled
    {
      get { return _enabled; }
      set { _enabled = value; }
    }

    public void Activate()
    {
      _enabled = true;
      _fireCount = 0;
      _lastInvoke = DateTime.UtcNow;
    }

    public void CheckAndFire()
    {
      if (this.IsActive)
      {
        DateTime now = DateTime.UtcNow;
        // With interval 1000 the trigger fires on the first tick at least 1000 ms after the last
        // fire, so about 1000 ms plus up to one 250 ms tick.
        if ((now - _lastInvoke).TotalMilliseconds >= _interval)
        {
          try
          {
            _action();
          }
          catch (Exception ex)
          {
          }
          finally
          {
            // Exceptions from the action are discarded, and a failed call still counts as a fire.
            _lastInvoke = now;
            _fireCount++;
          }
        }
      }
    }
  }
}
