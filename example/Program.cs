/*
 * Runs the library end to end on the console. It prints the ApplicationDataTypes list for en-US,
 * shows a guard rejecting an empty string, and shows TryConvertTo falling back to its default. It
 * then builds a select with a join and paging, an insert and an Oracle update, and Print writes
 * each statement followed by its parameters by name.
 */
using System;
using System.Collections.Generic;
using DalveTec.Core.Attributes;
using DalveTec.Core.Enums;
using DalveTec.Core.Extensions;
using DalveTec.Core.TypeSafe;
using DalveTec.Core.TypeSafe.Domain;

namespace DalveTec.Example
{
    class Customer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        public bool IsActive { get; set; }
        public CurrencyCodes Currency { get; set; }
    }

    class Purchase
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
    }

    class Program
    {
        static void Main()
        {
            Console.WriteLine("ApplicationDataTypes in en-US:");
            foreach (var item in EnumManager<ApplicationDataTypes>.GetList("en-US"))
                Console.WriteLine("  {0} = {1}", item.Key, item.Value);

            // The guard throws ArgumentNullException for an empty string as well as for null, so
            // the catch below runs.
            try
            {
                "".NotNullOrEmpty("A customer name is required");
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("Guard refused \"\": {0}", e.Message);
            }

            Console.WriteLine("\"42\".TryConvertTo<int>(-1) = {0}", "42".TryConvertTo<int>(-1));
            // "abc" cannot become an int, so -1 comes back instead of an exception.
            Console.WriteLine("\"abc\".TryConvertTo<int>(-1) = {0}", "abc".TryConvertTo<int>(-1));

            var ids = new List<int> { 1, 2, 3 };
            // Parameters are numbered in call order: Where takes 18 and the three ids, then Page
            // adds 0 and 20.
            Print(new SqlQueryBuilder<Customer>()
                .Select(x => new { x.Id, x.Name })
                .Join<Purchase>((c, p) => c.Id == p.CustomerId, JoinTypes.Outer, JoinDirections.Left)
                .Where(x => x.IsActive && x.Age > 18 && !ids.Contains(x.Id))
                .OrderBy(x => x.Name, OrderByDirections.Desc)
                .Page(0, 20));
            var customer = new Customer { Id = 7, Name = "Ann", Age = 30, IsActive = true, Currency = CurrencyCodes.EUR };
            // Excluding Id leaves Name, Age, IsActive and Currency, and Currency is written as the
            // integer of EUR.
            Print(new SqlQueryBuilder<Customer>().Insert(customer, true, IncludeExclude.Exclude, x => new { x.Id }));
            Print(new SqlQueryBuilder<Customer>(DatabaseTypes.Oracle)
                .ChangeTableName("Customer", "TblCustomer")
                .Update(customer, IncludeExclude.Include, x => new { x.Name, x.Age })
                .Where(x => x.Id == 7));
        }

        static void Print<T>(SqlQueryBuilder<T> builder)
        {
            Console.WriteLine(builder);
            foreach (var parameter in builder.Parameters)
                Console.WriteLine("  {0} = {1}", parameter.Key, parameter.Value);
        }
    }
}
