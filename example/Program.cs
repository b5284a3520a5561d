/*
 * Drives OrderService over the in-memory orders DAO. A ServiceProvider is built on
 * MemoryDaoProvider and the program's base directory, initialized before any service is fetched,
 * and asked for "orderservice". Main then adds two orders, lists them, updates, reads, deletes and
 * counts, printing each result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORLELIO.Framework.Data;
using NORLELIO.Framework.DataService;

namespace NORLELIO.Framework.Example
{
    /// <summary>
    /// Plays the caller's part: a provider over this program's folder, and OrderService through it.
    /// </summary>
    public static class Program
    {
        private static Dictionary<string, object> Values(params object[] pairs)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            // Reads alternating names and values: Values("Id", 1, "Quantity", 5) gives {Id=1,
            // Quantity=5}. A repeated name keeps its last value, and an odd count throws
            // IndexOutOfRangeException.
            for (int i = 0; i < pairs.Length; i += 2) values[(string)pairs[i]] = pairs[i + 1];
            return values;
        }

        private static string Show(object result)
        {
            DataObject row = result as DataObject;
            // A row prints as its name=value pairs joined by ", ". Anything else goes through
            // string concatenation, so null prints as nothing and a boxed true as "True".
            return row != null ? string.Join(", ", row.Select(p => p.Key + "=" + p.Value)) : "" + result;
        }

        /// <summary>
        /// Entry point
        /// </summary>
        public static void Main()
        {
            ServiceProvider provider = new ServiceProvider(new MemoryDaoProvider(), AppContext.BaseDirectory, "example");
            provider.Initialize();
            IService orders = provider.GetService("orderservice");
            Console.WriteLine("add: " + Show(orders.ExecuteForObject("orders", "add", Values("Id", 1, "Item", "tea", "Quantity", 2))));
            Console.WriteLine("add: " + Show(orders.ExecuteForObject("orders", "add", Values("Id", 2, "Item", "rice", "Quantity", 1))));
            foreach (DataObject row in orders.ExecuteForList("orders", "listall", null)) Console.WriteLine("list: " + Show(row));
            Console.WriteLine("update: " + Show(orders.ExecuteForObject("orders", "update", Values("Id", 1, "Quantity", 5))));
            Console.WriteLine("get: " + Show(orders.ExecuteForObject("orders", "get", Values("Id", 1))));
            Console.WriteLine("delete: " + Show(orders.ExecuteForObject("orders", "delete", Values("Id", 2))));
            Console.WriteLine("count: " + Show(orders.ExecuteForObject("orders", "count", null)));
        }
    }
}
