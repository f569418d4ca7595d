/*
 * Reads StringValue attributes on enum members through reflection to turn members into display
 * text, builds text-to-number dictionaries for lists, and parses text or numbers back into
 * members. Every method is static and works on the type argument T. T is unconstrained, so a
 * non-enum T fails at run time inside the Enum calls. Descriptions can be chosen by language tag,
 * and the member name stands in where no attribute matches. The language-based and boolean lists
 * all funnel into GetList(predicate).
 */
using System;
using System.Collections.Generic;

namespace DalveTec.Core.Enums {
    public sealed class EnumManager<T> {
        /// <summary>
        /// Passes each member, parsed back from its name, to action in Enum.GetNames order; aliases
        /// sharing a value each cause a call with that value.
        /// </summary>
        public static void Foreach(Action<T> action)
        {
            string[] names = Enum.GetNames(typeof(T));
            foreach (string item in names)
            {
                T result = (T)Enum.Parse(typeof(T), item);
                action.Invoke(result);
            }
        }
        /// <summary>
        /// Looks up the field named by e, so e must be a named member; the first attribute
        /// reflection returns wins whatever its language, e.g. CurrencyCodes.USD gives "USD".
        /// </summary>
        public static string GetDescription(T e)
        {
            var attributes = typeof(T).GetField(e.ToString()).GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            if (attributes == null) throw new Exception("Attribute is null.");
            return attributes.Length > 0 ? attributes[0].Description : Enum.GetName(typeof(T), e);
        }
        /// <summary>
        /// Matches Language to lang exactly and case-sensitively, else returns the member name:
        /// ApplicationDataTypes.EF with "tr-TR" gives "EF", since its only attribute is tagged
        /// "en-US".
        /// </summary>
        public static string GetDescription(T e,string lang)
        {
            var attributes = typeof(T).GetField(e.ToString()).GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            if (attributes == null) throw new Exception("Attribute is null.");
            if (attributes.Length > 0)
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    if (attributes[i].Language == lang)
                        return attributes[i].Description;
                }
                return Enum.GetName(typeof(T), e);
            }
            return Enum.GetName(typeof(T), e);
        }
        /// <summary>
        /// Maps the number to a member name first, so a number with no member yields a null name
        /// and no field; 2 on ApplicationDataTypes gives "Entity Framework".
        /// </summary>
        public static string GetDescription(int value)
        {
            string valueName = Enum.GetName(typeof(T), value);
            var attributes = typeof(T).GetField(valueName).GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            if (attributes == null) throw new Exception("Attribute is null.");
            return attributes.Length > 0 ? attributes[0].Description : Enum.GetName(typeof(T), value);
        }
        public static string GetDescription(int value, string lang)
        {
            string valueName = Enum.GetName(typeof(T), value);
            var attributes = typeof(T).GetField(valueName).GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            if (attributes == null) throw new Exception("Attribute is null.");
            if (attributes.Length > 0)
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    if (attributes[i].Language == lang)
                        return attributes[i].Description;
                }
                return GetName(value);
            }
            return GetName(value);
        }
        /// <summary>
        /// Parses case-insensitively, so "dapper" finds Dapper and gives "Dapper"; unknown text
        /// throws from Parse.
        /// </summary>
        public static string GetDescription(string value)
        {
            return GetDescription(Parse(value));
        }
        public static string GetName(int value)
        {
            return Enum.GetName(typeof(T), value);
        }
        public static string GetName(T e)
        {
            return Enum.GetName(typeof(T), e);
        }
        /// <summary>
        /// Enum members are static fields, so GetValue ignores its argument and returns the boxed
        /// member; string is rejected before the unboxing cast.
        /// </summary>
        public static U GetValue<U>(T e)
        {
            if (typeof(U) == typeof(string))
            {
                throw new Exception("Dont use String as Type! Use GetValueAsString method instead!");
            }
            return (U)typeof(T).GetField(e.ToString()).GetValue(e);
        }
        /// <summary>
        /// Unboxes as int, so it suits int-backed enums: CurrencyCodes.USD gives "1".
        /// </summary>
        public static string GetValueAsString(T e)
        {
            var value = typeof(T).GetField(e.ToString()).GetValue(e);
            return Convert.ToString((int)value);
        }
        public static Dictionary<string,int> GetList(string language)
        {
            return GetList(language, false);
        }
        /// <summary>
        /// Keeps descriptions tagged with language and skips those marked Exclude unless
        /// hasExcluded is true; returning an empty string tells the core GetList to skip an
        /// attribute.
        /// </summary>
        public static Dictionary<string,int> GetList(string language,bool hasExcluded)
        {
            Dictionary<string,int> list = GetList(p =>
            {
                string returnString = string.Empty;
                if (p.Language == language && (hasExcluded || !p.Exclude))
                {
                    returnString = p.Description;
                }
                return returnString;
            });
            return list;
        }
        /// <summary>
        /// For each attribute, a non-empty predicate result becomes a key mapped to the member's
        /// int value; members without attributes are keyed by name and predicate is not called for
        /// them. A repeated key makes Add throw. CurrencyCodes with "en-US" gives TL=0, USD=1,
        /// EUR=2, and with "tr-TR" it gives an empty dictionary.
        /// </summary>
        public static Dictionary<string,int> GetList(Func<StringValueAttribute,string> predicate)
        {
            Dictionary<string, int> list = new Dictionary<string, int>();
            Type enumType = typeof(T);
            foreach (string item in Enum.GetNames(enumType))
            {
                var field = enumType.GetField(item);
                var attributes = field.GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
                if(attributes.Length > 0)
                {
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        var attribute =  attributes[i];
                        var description = predicate(attribute);
                        if (!string.IsNullOrEmpty(description))
                            list.Add(description, (int)field.GetRawConstantValue());
                    }
                }
                else
                {
                    list.Add(field.Name, (int)field.GetRawConstantValue());
                }
            }
            return list;
        }
        /// <summary>
        /// Defaults to "en-US", the tag StringValueAttribute assigns when none is given.
        /// </summary>
        public static Dictionary<string, int> GetList()
        {
            return GetList("en-US");
        }
        /// <summary>
        /// Maps each number to whether it is non-zero: for ApplicationDataTypes, "ADO.NET" maps to
        /// false and the rest to true.
        /// </summary>
        public static  Dictionary<string, bool> GetListWithBoolean(string language)
        {
            Dictionary<string, bool> list = new Dictionary<string, bool>();
            Dictionary<string, int> rawList = GetList(language);
            foreach (var item in rawList)
            {
                list.Add(item.Key,item.Value != 0);
            }
            return list;
        }
        public static Dictionary<string, bool> GetListWithBoolean()
        {
            return GetListWithBoolean("en-US");
        }
        /// <summary>
        /// Ignores case; Enum.Parse also accepts numeric text and throws on unknown names.
        /// </summary>
        public static T Parse(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
        /// <summary>
        /// Any failure, including null or unknown text, falls back to defaultValue.
        /// </summary>
        public static T TryParse(string value,T defaultValue)
        {
            T result = default(T);
            try
            {
                result = (T)Enum.Parse(typeof(T), value, true);
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }
        /// <summary>
        /// Goes through the number's text, so any int converts, even one with no member: Parse(7)
        /// on CurrencyCodes returns an unnamed 7.
        /// </summary>
        public static T Parse(int value)
        {
            return (T)Enum.Parse(typeof(T), Convert.ToString(value));
        }
    }
}
