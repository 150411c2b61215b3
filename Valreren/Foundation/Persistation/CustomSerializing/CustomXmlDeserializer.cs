using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace Valreren.Foundation.Persistation.CustomSerializing
{
	/// <summary>
	/// Reads back what CustomXmlSerializer wrote. Each stored type name passes through the type
	/// converter first, so renamed types or assemblies can be mapped. IDeserializationCallback
	/// objects are called once the whole graph is read.
	/// </summary>
	public static class CustomXmlDeserializer
	{
		public interface ITypeConverter
		{
			void ProcessType(ref string assemblyFullName, ref string typeFullName);
		}

		public static object Deserialize(string xml, int version, ITypeConverter typeConverter)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			XmlElement root = doc.DocumentElement;

			Reader reader = new Reader();
			foreach (XmlElement t in root["types"].ChildNodes)
			{
				string assemblyName = t.GetAttribute("assembly");
				string typeName = t.GetAttribute("name");
				if (typeConverter != null)
					typeConverter.ProcessType(ref assemblyName, ref typeName);
				reader.Types[t.GetAttribute("i")] = Type.GetType(Assembly.CreateQualifiedName(assemblyName, typeName), true);
			}

			object result = reader.Read((XmlElement)root.SelectSingleNode("f"));
			foreach (IDeserializationCallback callback in reader.Callbacks)
				callback.OnDeserialization(null);
			return result;
		}

		private class Reader
		{
			public readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();
			public readonly List<IDeserializationCallback> Callbacks = new List<IDeserializationCallback>();
			private readonly Dictionary<string, object> objects_ = new Dictionary<string, object>();

			public object Read(XmlElement e)
			{
				if (e.HasAttribute("r"))
					return objects_[e.GetAttribute("r")];
				if (!e.HasAttribute("t"))
					return null;

				Type type = Types[e.GetAttribute("t")];
				if (CustomXmlSerializer.IsSimple(type))
					return FromText(type, e.InnerText);

				List<XmlElement> children = new List<XmlElement>();
				foreach (XmlNode node in e.ChildNodes)
					if (node is XmlElement)
						children.Add((XmlElement)node);

				object value;
				if (type.IsArray)
				{
					Array array = Array.CreateInstance(type.GetElementType(), children.Count);
					Register(e, array);
					for (int i = 0; i < children.Count; i++)
						array.SetValue(Read(children[i]), i);
					return array;
				}
				if (typeof(ISerializable).IsAssignableFrom(type))
				{
					SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
					foreach (XmlElement child in children)
					{
						object item = Read(child);
						info.AddValue(child.GetAttribute("n"), item, item == null ? typeof(object) : item.GetType());
					}
					ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
						new Type[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
					value = ctor.Invoke(new object[] { info, new StreamingContext(StreamingContextStates.Persistence) });
					Register(e, value);
				}
				else
				{
					value = FormatterServices.GetUninitializedObject(type);
					Register(e, value);
					Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
					foreach (FieldInfo field in CustomXmlSerializer.SerializableFields(type))
						fields[CustomXmlSerializer.FieldName(field, type)] = field;
					foreach (XmlElement child in children)
					{
						FieldInfo field;
						if (fields.TryGetValue(child.GetAttribute("n"), out field))
							field.SetValue(value, Read(child));
					}
				}
				if (value is IDeserializationCallback)
					Callbacks.Add((IDeserializationCallback)value);
				return value;
			}

			private void Register(XmlElement e, object value)
			{
				if (e.HasAttribute("i"))
					objects_[e.GetAttribute("i")] = value;
			}

			private static object FromText(Type type, string text)
			{
				if (typeof(Type).IsAssignableFrom(type))
					return Type.GetType(text, true);
				if (type == typeof(DateTime))
					return DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
				if (type == typeof(TimeSpan))
					return TimeSpan.FromTicks(long.Parse(text, CultureInfo.InvariantCulture));
				if (type == typeof(Guid))
					return new Guid(text);
				if (type.IsEnum)
					return Enum.ToObject(type, long.Parse(text, CultureInfo.InvariantCulture));
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			}
		}
	}
}
