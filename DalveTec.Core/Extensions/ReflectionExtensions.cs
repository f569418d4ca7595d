/*
 * Turns an object's public properties into PropertyDTO records for database storage and answers
 * the type questions this needs. Properties reads each value once and unwraps Nullable<X>. It then
 * adjusts interfaces, strings and DateTime.MinValue, and flags primitive types through
 * IsDotNetPirimitive. CorrectForDatabase then rewrites enum values in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DalveTec.Core.Extensions;

namespace DalveTec.Core.Extensions
{
	public static class ReflectionExtensions
	{
		/// <summary>
		/// Convert entity into PropertyDTO list
		/// </summary>
		public static IEnumerable<PropertyDTO> Properties<T>(this T entity)
		{
			// Because the method uses yield return, this check and everything below it run only
			// when the result is first enumerated, not at the call itself.
			if (entity == null)
				throw new ArgumentNullException("entity");

			PropertyInfo[] properties = entity.GetType().GetProperties();
			foreach (PropertyInfo property in properties)
			{
				// Only types named exactly List`1 are skipped; arrays and other collections are
				// still returned.
				if (property.PropertyType.Name == "List`1")
				{
					continue;
				}
				PropertyDTO entityProperty = new PropertyDTO();
				entityProperty.Name = property.Name;

				// avoid Nullable Exception
				try
				{
					// A getter that throws, or an indexed property read without index arguments,
					// leaves the value null instead of ending the enumeration.
					entityProperty.Value = property.GetValue(entity,null);
				}
				catch
				{
					entityProperty.Value = null;
				}

				entityProperty.ValueType = property.PropertyType.Name;
				entityProperty.ValueTypeOf = property.PropertyType;
				entityProperty.Nullable = false;

				//From the DB nullables will always show as Generic, set in code, so need to check for it specifically
				if (IsNullable(property))
				{
					// Example: an int? property reports ValueType "Int32", ValueTypeOf int and
					// Nullable true, so the DateTime check below also covers DateTime?.
					entityProperty.ValueType = Nullable.GetUnderlyingType(property.PropertyType).Name;
					entityProperty.ValueTypeOf = Nullable.GetUnderlyingType(property.PropertyType);
					entityProperty.Nullable = true;
				}


				if (property.PropertyType.IsInterface)
				{
					// Name and value are replaced, but ValueTypeOf keeps the interface type, so
					// the string rule below does not fire and IsPrimitive is computed from the
					// interface.
					entityProperty.ValueType = "String";
					entityProperty.Value = "";
					entityProperty.Nullable = true;
				}

				// this is a bit iffy, but doing it at this stage so that I don't have ugly reflection here
				if (entityProperty.Value != null && entityProperty.ValueTypeOf == typeof(DateTime) && (DateTime)entityProperty.Value == DateTime.MinValue)
				{
					// A DateTime equal to DateTime.MinValue is treated as unset and stored as
					// null.
					entityProperty.Value = null;
					entityProperty.Nullable = true;
				}

				// string type always can be null
				if (entityProperty.ValueTypeOf == typeof(String))
				{
					entityProperty.Nullable = true;
				}

				entityProperty.IsPrimitive = entityProperty.ValueTypeOf.IsDotNetPirimitive();

				yield return entityProperty;
			}
		}

		/// <summary>
		/// Determines whether a Type is a anonymous type
		/// </summary>
		public static bool IsAnonymousType(this Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			// All four conditions must hold: compiler-generated, generic, a name containing
			// AnonymousType with the "<>" or "VB$" prefix, and not public.
			return Attribute.IsDefined(type, typeof(CompilerGeneratedAttribute), false)
				   && type.IsGenericType && type.Name.Contains("AnonymousType")
				   && (type.Name.StartsWith("<>") || type.Name.StartsWith("VB$"))
				   && (type.Attributes & TypeAttributes.NotPublic) == TypeAttributes.NotPublic;
		}

		/// <summary>
		/// Determines whether a Type is a DotNet primative Type.
		/// </summary>
		public static bool IsDotNetPirimitive(this System.Type systemType)
		{
			if (systemType == typeof(string) || systemType == typeof(int) || systemType == typeof(long) ||
				systemType == typeof(short) || systemType == typeof(float) || systemType == typeof(decimal)
				|| systemType == typeof(DateTime) || systemType == typeof(bool) || systemType == typeof(Guid)
				|| systemType == typeof(System.Enum) || ObjectExtension.IsEnumOrIsBaseEnum(systemType))
				return true;
			else
				return false;

		}

		/// <summary>
		/// Determines a supported name for a Type. It is left the same unless it is an anonymous type 
		/// in which case all the reserved anonymous chars will be removed.
		/// </summary>        
		public static string AnonymousSupportedTypeName(this System.Type type)
		{
			string typeName = type.Name;
			if (type.IsAnonymousType())
			{
				// Example: "<>f__AnonymousType0`2" becomes "f__AnonymousType02".
				typeName = typeName.Replace("<>", "").Replace("VB$", "").Replace("`", "");
			}
			return typeName;
		}

		/// <summary>
		/// Determines whether a property is nullable
		/// </summary>
		public static bool IsNullable(this PropertyInfo property)
		{
			// Only Nullable<X> counts, not reference types, which is why Properties marks strings
			// as nullable separately.
			return property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
		}

		/// <summary>
		/// Format the value in an PropertyDTO for storing the database
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		public static PropertyDTO CorrectForDatabase(this PropertyDTO property)
		{
			Object valueOrNull = property.Value;

			if (valueOrNull != null)
			{
				// Always store the Integer for Enum Value
				if (property.ValueTypeOf.IsEnum)
				{
					// This also covers nullable enums, because Properties stored the unwrapped
					// type. The same instance is changed and then returned.
					valueOrNull =  Convert.ToInt32(property.Value);
				}
			}

			property.Value = valueOrNull;

			return property;
		}

	}
}
