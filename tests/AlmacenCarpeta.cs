/*
 * Implements INucleoStorage for the tests. Typed values live in an in-memory dictionary keyed by
 * name. File streams go to a fresh folder under the system temp path, which the constructor
 * creates so WriteStream can create files at once. Values are stored as object and cast back on
 * read, so a key must be read with the same type it was written with, or the cast throws.
 */
using System.Collections.Generic;
using System.IO;
using IxlaNex;

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// Almacenamiento de pruebas: los ficheros en una carpeta temporal, los valores en memoria.
	/// </summary>
	public class AlmacenCarpeta : INucleoStorage
	{
		/// <summary>
		/// Path.GetRandomFileName gives each instance its own folder, so two stores never see each
		/// other's files.
		/// </summary>
		public readonly string Carpeta = Path.Combine(Path.GetTempPath(), "nova-" + Path.GetRandomFileName());
		readonly Dictionary<string, object> Valores = new Dictionary<string, object>();

		public AlmacenCarpeta()
		{
			Directory.CreateDirectory(Carpeta);
		}

		public void Write(string Clave, int Valor) { Valores[Clave] = Valor; }
		public int Read(string Clave, int Defecto) { return Valores.TryGetValue(Clave, out var v) ? (int)v : Defecto; }
		public void Write(string Clave, string Valor) { Valores[Clave] = Valor; }
		public string Read(string Clave, string Defecto) { return Valores.TryGetValue(Clave, out var v) ? (string)v : Defecto; }
		public void Write(string Clave, bool Valor) { Valores[Clave] = Valor; }
		public bool Read(string Clave, bool Defecto) { return Valores.TryGetValue(Clave, out var v) ? (bool)v : Defecto; }
		public Stream WriteStream(string Fichero) { return File.Create(Path.Combine(Carpeta, Fichero)); }
		public Stream ReadStream(string Fichero) { return File.OpenRead(Path.Combine(Carpeta, Fichero)); }
		public bool FileExists(string Fichero) { return File.Exists(Path.Combine(Carpeta, Fichero)); }

		public bool DeleteFile(string Fichero)
		{
			// Existence is checked before deleting so the result says whether a file was there;
			// File.Delete itself does not throw when the file is absent.
			var Existe = FileExists(Fichero);
			File.Delete(Path.Combine(Carpeta, Fichero));
			return Existe;
		}
	}
}
