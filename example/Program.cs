using System;
using DalveTec.Core.Attributes;
using DalveTec.Core.Enums;
using DalveTec.Core.Extensions;

namespace DalveTec.Example
{
    class Program
    {
        static void Main()
        {
            Console.WriteLine("ApplicationDataTypes in en-US:");
            foreach (var item in EnumManager<ApplicationDataTypes>.GetList("en-US"))
                Console.WriteLine("  {0} = {1}", item.Key, item.Value);

            try
            {
                "".NotNullOrEmpty("customerName");
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("Guard refused \"\": {0}", e.Message);
            }

            Console.WriteLine("\"42\".TryConvertTo<int>(-1) = {0}", "42".TryConvertTo<int>(-1));
            Console.WriteLine("\"abc\".TryConvertTo<int>(-1) = {0}", "abc".TryConvertTo<int>(-1));
        }
    }
}
