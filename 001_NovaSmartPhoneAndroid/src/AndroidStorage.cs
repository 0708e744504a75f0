/*
 * Persists app data: int, string and bool values go to the default SharedPreferences, each Write
 * committing synchronously, while named files live in the application's isolated storage.
 * WriteStream always starts a new file, and DeleteFile reports whether anything was removed.
 */
using System.Text;
using System.IO.IsolatedStorage;
using System.IO;
using Android.Views;
using Android.Preferences;
using Android.Content;
using Android.Widget;
using Android.App;

namespace NovaSmartPhone.Android
{
	public class AndroidStorage : IxlaNex.INucleoStorage
	{
		private ISharedPreferences preferenceManager;

		public AndroidStorage()
		{
			preferenceManager = PreferenceManager.GetDefaultSharedPreferences(NovaActivity.CurrentActivity.ApplicationContext);

		}

		public void Write(string Clave, int Valor)
		{
			ISharedPreferencesEditor editor = preferenceManager.Edit();
			editor.PutInt(Clave, Valor);
			editor.Commit();
		}

		public int Read(string Clave, int Defecto)
		{
			return preferenceManager.GetInt(Clave, Defecto);
		}

		public void Write(string Clave, string Valor)
		{
			ISharedPreferencesEditor editor = preferenceManager.Edit();
			editor.PutString(Clave, Valor);
			editor.Commit();
		}

		public string Read(string Clave, string Defecto)
		{			
			return preferenceManager.GetString(Clave, Defecto);
		}

		public void Write(string Clave, bool Valor)
		{
			ISharedPreferencesEditor editor = preferenceManager.Edit();
			editor.PutBoolean(Clave, Valor);
			editor.Commit();
		}

		public bool Read(string Clave, bool Defecto)
		{
			return preferenceManager.GetBoolean(Clave, Defecto);
		}		

		/// <summary>
		/// Removing the old file first means the returned stream starts empty; the caller owns and
		/// disposes it.
		/// </summary>
		public Stream WriteStream(string Fichero)
		{
			DeleteFile(Fichero);
			return new IsolatedStorageFileStream(Fichero, FileMode.Create);
		}

		public Stream ReadStream(string Fichero)
		{			
			// FileMode.Open throws if the file is absent, so check FileExists first.
			return new IsolatedStorageFileStream(Fichero, FileMode.Open);
		}

		public bool FileExists(string Fichero)
		{
			bool XRET = false;
            using (IsolatedStorageFile ISF = IsolatedStorageFile.GetUserStoreForApplication())
            {
                XRET = ISF.FileExists(Fichero);
            }

			return XRET;
		}

		/// <summary>
		/// Returns true only when the file existed and was deleted; a missing file returns false
		/// and nothing else happens.
		/// </summary>
		public bool DeleteFile(string Fichero)
        {
            bool XRET = FileExists(Fichero);

            if (XRET)
            {
                using (IsolatedStorageFile ISF = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    ISF.DeleteFile(Fichero);
                }
            }

            return XRET;
        }

	}
}
