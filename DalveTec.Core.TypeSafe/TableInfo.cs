/*
 * Holds a table's name, its replacement name and its alias.
 */
using System;

namespace DalveTec.Core.TypeSafe
{
    class TableInfo
    {
        public String Name { get; set; }
        public String ChangeName { get; set; }
        public String Alias { get; set; }
    }
}
