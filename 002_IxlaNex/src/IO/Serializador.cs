using System;
using System.IO;
using System.Xml.Serialization;

namespace IxlaNex.IO
{
	/// <summary>
	/// Lectura y grabación de objetos en XML sobre los streams del almacenamiento.
	/// </summary>
	public static class Serializador
	{
		public static object Leer(Stream Stream, Type Tipo)
		{
			return new XmlSerializer(Tipo).Deserialize(Stream);
		}

		public static void Grabar(Stream Stream, object Objeto)
		{
			new XmlSerializer(Objeto.GetType()).Serialize(Stream, Objeto);
		}
	}
}
