/*
 * Treats two server rows as equal when their server names match exactly, so Distinct keeps only
 * the first row for each name.
 */
using System.Collections.Generic;

namespace DradaRex.BO
{
    public class ServerDataItemComparer : IEqualityComparer<ServerDataItem>
    {
        public bool Equals(ServerDataItem item1, ServerDataItem item2)
        {
            return item1.ServerName.Equals(item2.ServerName);
        }

        public int GetHashCode(ServerDataItem item)
        {
            return item.ServerName.GetHashCode();
        }
    }
}
