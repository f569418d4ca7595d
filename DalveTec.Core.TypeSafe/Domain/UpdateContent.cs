/*
 * Holds an UPDATE's table name and the fields to set, as PropertyDTO items, starting empty.
 */
using System;
using System.Collections.Generic;
using DalveTec.Core.Extensions;

namespace DalveTec.Core.TypeSafe.Domain
{
    class UpdateContent
    {
        public UpdateContent()
        {
            this.Fields = new List<PropertyDTO>();
        }
        public List<PropertyDTO> Fields { get; set; }
        public String TableName { get; set; }
    }
}
