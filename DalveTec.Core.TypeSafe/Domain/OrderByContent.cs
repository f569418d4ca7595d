/*
 * Pairs an ORDER BY fragment with its Asc or Desc direction.
 */
using System;

namespace DalveTec.Core.TypeSafe.Domain
{
    class OrderByContent
    {
        public String Content { get; set; }
        public OrderByDirections Direction { get; set; }
    }
}
