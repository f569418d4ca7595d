/*
 * Gathers an INSERT's table name, its fields as PropertyDTO items, and a scope-identity flag.
 */
using System;
using System.Collections.Generic;
using DalveTec.Core.Extensions;

namespace DalveTec.Core.TypeSafe.Domain
{
    class InsertContent
    {
        public InsertContent()
        {
            // Starts empty so fields can be added at once.
            this.Fields = new List<PropertyDTO>();
            
        }
        public List<PropertyDTO> Fields { get; set; }
        public String TableName { get; set; }
        public Boolean IsReturningScopeIdentity { get; set; }
    }
}
