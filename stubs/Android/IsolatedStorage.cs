// Stand-in: the app's isolated storage, one folder per app in the device's data (Telefono.CarpetaFicheros); compiled into the app project, where it takes the place of mscorlib's (CS0436).
using System.IO;

namespace System.IO.IsolatedStorage
{
	public class IsolatedStorageFile : IDisposable
	{
		public static IsolatedStorageFile GetUserStoreForApplication() { return new IsolatedStorageFile(); }

		internal static string Ruta(string fichero) { return Path.Combine(Android.App.Telefono.CarpetaFicheros, fichero); }

		public bool FileExists(string fichero) { return File.Exists(Ruta(fichero)); }
		public void DeleteFile(string fichero) { File.Delete(Ruta(fichero)); }
		public void Dispose() { }
	}

	public class IsolatedStorageFileStream : FileStream
	{
		public IsolatedStorageFileStream(string fichero, FileMode modo) : base(IsolatedStorageFile.Ruta(fichero), modo) { }
	}
}
