/*
 * Holds a table's name, its alias and a built query fragment.
 */
using System;

namespace DalveTec.Core.TypeSafe.Domain
{
    class CreateContent
    {
        public String TableName { get; set; }
        public String TableAlias { get; set; }
        public String Content { get; set; }
    }
}
