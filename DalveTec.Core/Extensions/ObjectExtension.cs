/*
 * Guard helpers check values, strings, list elements and lists, and TryConvertTo converts a
 * loosely typed value to a requested type. The NotNull overloads feed into each other. The
 * parameterless form and NotNullOrEmpty<T> both end in NotNull<T>, which builds its exception by
 * reflection. The message-and-handle form, IsTrue and NotEmpty throw ValidationException directly.
 * Where a handle is accepted, calling it replaces the throw, and it receives the null value.
 * TryConvertTo runs IsNumeric before each numeric conversion and falls back to the supplied
 * default when a conversion fails.
 */
using DalveTec.Core.Exceptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DalveTec.Core.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Checks whether the supplied object is null. If it is, then the handle
        /// action will be executed. If no handle is provided, then an exception of type T
        /// will be thrown by default.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="theObj"></param>
        /// <param name="msg"></param>
        /// <param name="handle"></param>
        public static void NotNull<T>(this object theObj, string msg = "", Action<object> handle = null) where T : Exception, new()
        {
            if (theObj == null)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "A object instance can't be null";
                }
                // Activator passes msg as the only constructor argument, so T must have a public
                // constructor taking one string; ArgumentNullException, whose one string is the
                // parameter name, gets msg as its message. The exception is created even when a
                // handle will be used instead of throwing.
                T e = (T)Activator.CreateInstance(typeof(T), typeof(T) == typeof(ArgumentNullException) ? new object[] { null, msg } : new object[] { msg });

                // When a handle is given, nothing is thrown: the handle gets the null object and
                // control then returns to the caller.
                if (handle == null)
                    throw e;
                else
                    handle.Invoke(theObj);

            }
        }
        /// <summary>
        /// Validates that an object should not be null
        /// </summary>
        public static void NotNull<T>(this object theObj, string msg, params object[] args) where T : Exception, new()
        {
            // The message is formatted before the null check, so msg and args must form a valid
            // format string on every call, not only when theObj is null.
            NotNull<T>(theObj, string.Format(msg,args));
        }
        /// <summary>
        /// Validates that an object should not be null
        /// </summary>
        public static void NotNull(this object theObj, string msg, Action<object> handle = null, params object[] args)
        {
            if (theObj == null)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "A object instance can't be null";
                }
                // Formatting happens only on the throw path, so args are ignored when a handle is
                // supplied.
                if (handle == null)
                    throw new ValidationException(string.Format(msg, args));
                else
                    handle.Invoke(theObj);
            }
        }

        /// <summary>
        /// Checks to see if an object is null. If it is then an ArgumentNullException will
        /// be thrown. You may optionally supply a handle function which will then
        /// be called passing in the object
        /// </summary>
        /// <param name="theObj"></param>        
        public static void NotNull(this object theObj, Action<object> handle = null)
        {
            // A null message makes NotNull<T> fall back to its default text, and the exception
            // type is fixed to ArgumentNullException.
            NotNull<ArgumentNullException>(theObj, null, handle);
        }

        /// <summary>
        /// Validates that a string should not be null or empty
        /// </summary>        
        public static void NotNullOrEmpty<T>(this string theObj, string msg, params object[] args)
            where T : Exception, new()
        {
            if (String.IsNullOrEmpty(theObj))
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "A String instance can't be null or empty";
                }
                // Passing null as the object forces NotNull<T> onto its throw path, so the string
                // test above alone decides the outcome and T carries the formatted message.
                NotNull<T>(null, string.Format(msg,args));
            }
        }

        /// <summary>
        /// Validates that a string should not be null or empty
        /// </summary>        
        public static void NotNullOrEmpty(this string theObj, string message, params object[] args)
        {
            NotNullOrEmpty<ArgumentNullException>(theObj, message, args);
        }

        /// <summary>
        /// Determines whether a string is null or a zero-length string
        /// </summary>
        public static bool IsStringNullOrEmpty(this string theObj)
        {
            return String.IsNullOrEmpty(theObj);
        }

        /// <summary>
        /// Determines is a string is not null or a zero-length string
        /// </summary>
        public static bool IsNotNullOrEmpty(this string theObj)
        {
            return !String.IsNullOrEmpty(theObj);
        }

        /// <summary>
        /// Validates a boolean condition
        /// </summary>
        public static void IsTrue(this bool isTrue, string msg, params object[] args)
        {
            // msg is formatted only when the condition is false, so a bad format string goes
            // unnoticed while the condition holds.
            if (isTrue == false)
            {
                throw new ValidationException(String.Format(msg, args));
            }
        }
        /// <summary>
        /// Does not allow null elements within the list
        /// </summary>
        public static void NoNullElements(this object[] objects)
        {
            foreach (object i in objects)
            {
                // Throws the ArgumentNullException from NotNull() at the first null element, and
                // elements after it are not checked.
                i.NotNull();
            }

        }
        /// <summary>
        /// Does not allow null elements within the list
        /// </summary>
        public static void NoNullElements<T>(this IList<T> objects)
        {
            foreach (T i in objects)
            {
                // Boxing lets one null check serve every T: a value-type element is never null,
                // while a null reference or an empty Nullable<T> boxes to null and throws.
                i.NotNull();
            }

        }

        /// <summary>
        /// Does not allow an empty List
        /// </summary>
        public static void NotEmpty<T>(this IList<T> objects)
        {
            // A null list is treated the same as an empty one.
            if (objects == null || objects.Count == 0)
            {
                throw new ValidationException("The list can't be empty");
            }
        }
        /// <summary>
        /// Does not allow an empty List
        /// </summary>
        public static void NotEmpty<T>(this IList<T> objects, string msg)
        {
            if (objects == null || objects.Count == 0)
            {

                if (String.IsNullOrEmpty(msg))
                {
                    msg = "The list can't be empty";
                }
                throw new ValidationException(msg);
            }
        }

        /// <summary>
        /// Determines whether a Type is an enum, or System.Enum itself
        /// </summary>
        public static bool IsEnumOrIsBaseEnum(this Type type)
        {
            return type.IsEnum || type == typeof(Enum);
        }

        public static Boolean IsNumeric(this object Expression)
        {
            double retNum;

            // Convert.ToString turns null into an empty string, which fails to parse, so null is
            // not numeric. NumberStyles.Any with the invariant culture accepts signs, thousands
            // separators, exponents and parentheses, so "1,234.5", "1e3" and "(7)" all count as
            // numeric.
            bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// To Convert
        /// </summary>
        /// <typeparam name="T">Convert Type</typeparam>
        /// <param name="Expression">Convert Value</param>
        /// <param name="defaultValue">Convert Fail Return DefaultValue</param>
        /// <returns></returns>
        public static T TryConvertTo<T>(this object Expression, T defaultValue)
        {
            // Null input returns the default before any type is examined.
            if (Expression == null)
                return defaultValue;

            //T Default
            string nullable = "Nullable`1";
            // The target is recognised by type name. For Nullable<X> the Name is "Nullable`1" and
            // the FullName contains X, so int? is handled by the Int32 branch exactly like int.
            string fullName = typeof(T).FullName;
            string tTypeName = typeof(T).Name;


            // Any T not listed below keeps defaultValue, even when Expression already has type T.
            object returnObj = defaultValue;

            try
            {

                if ((tTypeName == "Decimal") || ((tTypeName == nullable) && fullName.Contains("System.Decimal")))
                {
                    // The value is written and read with the invariant culture, like the IsNumeric
                    // gate, but Convert.ToDecimal takes fewer number styles than the gate, so a
                    // value that passes it, such as "1e3", can still throw and end in the catch below.
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToDecimal(Convert.ToString(Expression, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                }

                else if ((tTypeName == "Double") || ((tTypeName == nullable) && fullName.Contains("System.Double")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToDouble(Convert.ToString(Expression, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                }

                else if ((tTypeName == "Int16") || ((tTypeName == nullable) && fullName.Contains("System.Int16")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToInt16(Expression.ToString());
                    }

                }

                else if ((tTypeName == "Int32") || ((tTypeName == nullable) && fullName.Contains("System.Int32")))
                {
                    if (IsNumeric(Expression))
                    {
                        // Example: "42" gives 42. "12.5" passes IsNumeric, but Convert.ToInt32
                        // rejects the fraction with a FormatException, and "3000000000" overflows;
                        // both return defaultValue through the catch.
                        returnObj = Convert.ToInt32(Expression.ToString());
                    }
                }

                else if ((tTypeName == "Int64") || ((tTypeName == nullable) && fullName.Contains("System.Int64")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToInt64(Expression.ToString());
                    }
                }

                else if ((tTypeName == "UInt16") || ((tTypeName == nullable) && fullName.Contains("System.UInt16")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToUInt16(Expression.ToString());
                    }
                }

                else if ((tTypeName == "UInt32") || ((tTypeName == nullable) && fullName.Contains("System.UInt32")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToUInt32(Expression.ToString());
                    }
                }

                else if ((tTypeName == "UInt64") || ((tTypeName == nullable) && fullName.Contains("System.UInt64")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToUInt64(Expression.ToString());
                    }
                }

                else if ((tTypeName == "Single") || ((tTypeName == nullable) && fullName.Contains("System.Single")))
                {
                    if (IsNumeric(Expression))
                    {
                        returnObj = Convert.ToSingle(Convert.ToString(Expression, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                }


                else if ((tTypeName == "Byte") || ((tTypeName == nullable) && fullName.Contains("System.Byte")))
                {
                    byte temp;
                    // Unparsable input keeps defaultValue, here and in the DateTime and Boolean branches.
                    if (byte.TryParse(Expression.ToString(), out temp))
                        returnObj = temp;
                }

                else if ((tTypeName == "DateTime") || ((tTypeName == nullable) && fullName.Contains("System.DateTime,")))
                {
                    DateTime temp;
                    if (DateTime.TryParse(Expression.ToString(), out temp))
                        returnObj = temp;
                }

                else if ((tTypeName == "Boolean") || ((tTypeName == nullable) && fullName.Contains("System.Boolean")))
                {
                    Boolean temp;
                    // Boolean.TryParse accepts only "true" or "false" in any letter case, so "1"
                    // or "yes" keep defaultValue.
                    if (Boolean.TryParse(Expression.ToString(), out temp))
                        returnObj = temp;
                }

                else if ((tTypeName == "String") || ((tTypeName == nullable) && fullName.Contains("System.String")))
                {
                    string temp = Convert.ToString(Expression);
                    // An empty string keeps defaultValue instead of returning "".
                    if (!string.IsNullOrEmpty(temp)) returnObj = temp;
                }
            }
            catch
            {
                // Any conversion exception, including format and overflow errors, is replaced by
                // the default.
                returnObj = defaultValue;
            }

            // A boxed X also unboxes directly to Nullable<X>, so the branches never need to build
            // nullable values themselves.
            return (T)returnObj;
        }

    }
}
