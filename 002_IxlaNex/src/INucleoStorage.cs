/*
 * Device storage in two halves: typed settings under a string key, each Read taking a fallback,
 * and named file streams, which BaseWS uses for serialized objects.
 */
using System.IO;

namespace IxlaNex
{
	/// <summary>
	/// Almacenamiento del dispositivo: valores de configuración y ficheros.
	/// </summary>
	public interface INucleoStorage
	{
		void Write(string Clave, int Valor);
		int Read(string Clave, int Defecto);
		void Write(string Clave, string Valor);
		string Read(string Clave, string Defecto);
		void Write(string Clave, bool Valor);
		bool Read(string Clave, bool Defecto);
		Stream WriteStream(string Fichero);
		Stream ReadStream(string Fichero);
		bool FileExists(string Fichero);
		bool DeleteFile(string Fichero);
	}
}
