using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valreren.Utilities.Serialization
{
	/// <summary>
	/// Writes one object into a binary stream and reads it back: a null flag, then the length and
	/// bytes of its binary serialization.
	/// </summary>
	public static class SerializationHelper
	{
		public static void Write(object obj, BinaryWriter writer)
		{
			writer.Write(obj != null);
			if (obj == null)
				return;
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, obj);
				writer.Write((int)ms.Length);
				writer.Write(ms.GetBuffer(), 0, (int)ms.Length);
			}
		}

		public static object Read(BinaryReader reader)
		{
			if (!reader.ReadBoolean())
				return null;
			byte[] bytes = reader.ReadBytes(reader.ReadInt32());
			using (MemoryStream ms = new MemoryStream(bytes))
				return new BinaryFormatter().Deserialize(ms);
		}
	}
}
