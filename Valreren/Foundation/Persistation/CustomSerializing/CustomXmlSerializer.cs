using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;

namespace Valreren.Foundation.Persistation.CustomSerializing
{
	/// <summary>
	/// Writes an object graph as XML, field by field as the binary formatter would: a table of the
	/// types used, then the root value. Every value is an "f" element with the field name (n) and
	/// type (t); an object seen before is written as a reference (r) to its id (i). ISerializable
	/// objects are written with the entries of their GetObjectData; [NonSerialized] fields and
	/// delegates are left out. CustomXmlDeserializer reads it back.
	/// </summary>
	public static class CustomXmlSerializer
	{
		internal const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static XmlDocument Serialize(object graph, int version, string rootName)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(rootName);
			root.SetAttribute("version", version.ToString(CultureInfo.InvariantCulture));
			doc.AppendChild(root);
			XmlElement types = doc.CreateElement("types");
			root.AppendChild(types);
			new Writer(doc, types).Write(root, "root", graph);
			return doc;
		}

		/// <summary>
		/// Values written as text rather than as fields.
		/// </summary>
		internal static bool IsSimple(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
				|| type == typeof(TimeSpan) || type == typeof(Guid) || typeof(Type).IsAssignableFrom(type);
		}

		internal static IEnumerable<FieldInfo> SerializableFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(FieldFlags))
					if (!field.IsNotSerialized)
						yield return field;
		}

		internal static string FieldName(FieldInfo field, Type type)
		{
			return field.DeclaringType == type ? field.Name : field.DeclaringType.FullName + ":" + field.Name;
		}

		private class Writer
		{
			private readonly XmlDocument doc_;
			private readonly XmlElement types_;
			private readonly Dictionary<Type, int> typeIds_ = new Dictionary<Type, int>();
			private readonly Dictionary<object, int> objectIds_ = new Dictionary<object, int>(new ReferenceComparer());

			public Writer(XmlDocument doc, XmlElement types)
			{
				doc_ = doc;
				types_ = types;
			}

			private string TypeId(Type type)
			{
				int id;
				if (!typeIds_.TryGetValue(type, out id))
				{
					id = typeIds_.Count;
					typeIds_[type] = id;
					XmlElement t = doc_.CreateElement("type");
					t.SetAttribute("i", id.ToString(CultureInfo.InvariantCulture));
					t.SetAttribute("assembly", type.Assembly.FullName);
					t.SetAttribute("name", type.FullName);
					types_.AppendChild(t);
				}
				return id.ToString(CultureInfo.InvariantCulture);
			}

			public void Write(XmlElement parent, string name, object value)
			{
				XmlElement e = doc_.CreateElement("f");
				e.SetAttribute("n", name);
				parent.AppendChild(e);
				if (value == null || value is Delegate)
					return;

				Type type = value.GetType();
				e.SetAttribute("t", TypeId(type));
				if (IsSimple(type))
				{
					e.InnerText = ToText(value);
					return;
				}

				int id;
				if (!type.IsValueType)
				{
					if (objectIds_.TryGetValue(value, out id))
					{
						e.SetAttribute("r", id.ToString(CultureInfo.InvariantCulture));
						return;
					}
					id = objectIds_.Count;
					objectIds_[value] = id;
					e.SetAttribute("i", id.ToString(CultureInfo.InvariantCulture));
				}

				Array array = value as Array;
				ISerializable serializable = value as ISerializable;
				if (array != null)
				{
					foreach (object item in array)
						Write(e, "item", item);
				}
				else if (serializable != null)
				{
					SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
					serializable.GetObjectData(info, new StreamingContext(StreamingContextStates.Persistence));
					foreach (SerializationEntry entry in info)
						Write(e, entry.Name, entry.Value);
				}
				else
				{
					foreach (FieldInfo field in SerializableFields(type))
						Write(e, FieldName(field, type), field.GetValue(value));
				}
			}

			private static string ToText(object value)
			{
				if (value is Type)
					return ((Type)value).AssemblyQualifiedName;
				if (value is DateTime)
					return ((DateTime)value).ToBinary().ToString(CultureInfo.InvariantCulture);
				if (value is TimeSpan)
					return ((TimeSpan)value).Ticks.ToString(CultureInfo.InvariantCulture);
				if (value is Enum)
					return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				if (value is double)
					return ((double)value).ToString("R", CultureInfo.InvariantCulture);
				if (value is float)
					return ((float)value).ToString("R", CultureInfo.InvariantCulture);
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		private class ReferenceComparer : IEqualityComparer<object>
		{
			public new bool Equals(object x, object y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}
}
