/*
 * Static event hub: RaiseDataChanged notifies every subscriber with a null sender and does nothing
 * when there are none.
 */
using System;

namespace DB
{
    public static class DataEvents
    {
        public static event EventHandler DataChanged;

        public static void RaiseDataChanged()
        {
            DataChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
