// Stand-in: Java.Lang, Java.IO and the small Android namespaces (Util, OS, Runtime, Net, Provider, Preferences, Telephony, Text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;

namespace Java.Lang
{
	public interface ICharSequence { }

	/// <summary>
	/// Base of every Java peer; also boxes an int or a string for view tags, as the code casts.
	/// </summary>
	public class Object : IDisposable
	{
		internal object valor;

		public Object() { }

		public virtual void Dispose() { }

		public static implicit operator Object(int v) { return new Object { valor = v }; }
		public static implicit operator Object(string v) { return v == null ? null : new Object { valor = v }; }
		public static explicit operator int(Object o) { return (int)o.valor; }
		public static explicit operator string(Object o) { return o == null ? null : o.valor != null ? o.valor.ToString() : o.ToString(); }

		public override string ToString() { return valor != null ? valor.ToString() : base.ToString(); }
	}

	public class Thread
	{
		public static void Sleep(long ms) { System.Threading.Thread.Sleep((int)ms); }
	}
}

namespace Java.IO
{
	public interface ICloseable { }
}

namespace Android.Media
{
	// Only so the app's "using Android.Media" resolves.
	public interface IAudioStandIn { }
}

namespace Android.Runtime
{
	public class RaiseThrowableEventArgs : EventArgs
	{
		public Exception Exception { get; set; }
		public bool Handled { get; set; }
	}

	public static class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		internal static void Lanza(Exception e)
		{
			var h = UnhandledExceptionRaiser;
			// The Handled flag a handler sets is never read here, while Xamarin.Android uses it to
			// decide whether the app keeps running.
			if (h != null) h(null, new RaiseThrowableEventArgs { Exception = e });
		}
	}

	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Util
{
	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
	public enum DisplayMetricsDensity { Default = 160 }
	public interface IAttributeSet { }

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// These are fixed numbers, unlike Android, which reports the device's real screen.
		/// </summary>
		public int WidthPixels = 480, HeightPixels = 800, DensityDpi = 240;
		public float Density = 1.5f, ScaledDensity = 1.5f;
	}

	public static class Log
	{
		/// <summary>
		/// This writes to standard error rather than logcat, and returns 0 where Android returns
		/// the count of bytes written.
		/// </summary>
		public static int Error(string tag, string msg) { Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
	}
}

namespace Android.OS
{
	public interface IBinder { }

	public class Bundle : Java.Lang.Object
	{
		internal Dictionary<string, object> datos = new Dictionary<string, object>();

		public bool ContainsKey(string k) { return datos.ContainsKey(k); }
		public int GetInt(string k) { object v; return datos.TryGetValue(k, out v) && v is int ? (int)v : 0; }
		public bool GetBoolean(string k) { object v; return datos.TryGetValue(k, out v) && v is bool ? (bool)v : false; }
		public string GetString(string k) { object v; return datos.TryGetValue(k, out v) ? v as string : null; }
	}

	public static class Build
	{
		public static string Manufacturer { get { return Telefono.Ajuste("fabricante"); } }
		public static string Model { get { return Telefono.Ajuste("modelo"); } }

		public static class VERSION
		{
			public static string Release { get { return Telefono.Ajuste("version"); } }
		}
	}
}

namespace Android.Net
{
	/// <summary>
	/// Keeps the case of the host: "novasn://clave" gives scheme "novasn" and host "clave"; an
	/// opaque "nova:x" has no host, as on the phone.
	/// </summary>
	public class Uri : Java.Lang.Object
	{
		private string texto;

		public string Scheme { get; private set; }
		public string Host { get; private set; }

		public static Uri Parse(string s)
		{
			var u = new Uri { texto = s };
			int i = s.IndexOf(':');
			if (i > 0)
			{
				u.Scheme = s.Substring(0, i);
				string resto = s.Substring(i + 1);
				if (resto.StartsWith("//"))
				{
					resto = resto.Substring(2);
					int f = resto.IndexOfAny(new[] { '/', '?', '#', ':' });
					u.Host = f < 0 ? resto : resto.Substring(0, f);
				}
			}
			return u;
		}

		public override string ToString() { return texto; }
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class System
		{
			/// <summary>
			/// The resolver is ignored, and the value comes from dispositivo.txt through
			/// Telefono.Ajuste, whereas Android queries the settings provider.
			/// </summary>
			public static string GetString(Android.Content.ContentResolver resolver, string nombre) { return Telefono.Ajuste(nombre); }
		}

		public static class Secure
		{
			public const string AndroidId = "android_id";
			public static string GetString(Android.Content.ContentResolver resolver, string nombre) { return Telefono.Ajuste(nombre); }
		}
	}
}

namespace Android.Telephony
{
	public class TelephonyManager : Java.Lang.Object
	{
		/// <summary>
		/// There is no permission check. The value is the imei line of dispositivo.txt, or null
		/// when that line is absent, where Android needs READ_PHONE_STATE.
		/// </summary>
		public string DeviceId { get { return Telefono.Ajuste("imei"); } }
	}
}

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence { }

	public static class Html
	{
		private class Marcado : Java.Lang.Object, ISpanned
		{
			internal string texto;
			public override string ToString() { return texto; }
		}

		/// <summary>
		/// Keeps the visible text: line breaks for br and p, tags dropped, entities decoded.
		/// </summary>
		public static ISpanned FromHtml(string html)
		{
			// This returns plain text with all styling dropped, unlike Android, which keeps bold,
			// links and the like as spans.
			string t = Regex.Replace(html ?? "", @"<\s*(br|/p|/div|/li|/h\d|/tr)[^>]*>", "\n", RegexOptions.IgnoreCase);
			t = Regex.Replace(t, "<[^>]*>", "");
			return new Marcado { texto = System.Net.WebUtility.HtmlDecode(t) };
		}
	}
}

namespace Android.Preferences
{
	using Android.Content;

	public static class PreferenceManager
	{
		private static Preferencias actuales;

		public static ISharedPreferences GetDefaultSharedPreferences(Context contexto)
		{
			string f = Path.Combine(Telefono.CarpetaDatosApp, "preferencias.txt");
			lock (typeof(PreferenceManager))
			{
				if (actuales == null || actuales.fichero != f) actuales = new Preferencias(f);
				return actuales;
			}
		}

		internal static void Olvida() { actuales = null; }

		/// <summary>
		/// One line per key: type, key and value, tab separated, escaped. A typed getter on a key
		/// stored with another type throws, as on the phone.
		/// </summary>
		private class Preferencias : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
		{
			internal string fichero;
			private Dictionary<string, object> valores = new Dictionary<string, object>();

			public Preferencias(string fichero)
			{
				this.fichero = fichero;
				if (!File.Exists(fichero)) return;
				foreach (string l in File.ReadAllLines(fichero, Encoding.UTF8))
				{
					string[] p = l.Split('\t');
					if (p.Length != 3) continue;
					string v = Regex.Unescape(p[2]);
					valores[Regex.Unescape(p[1])] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "b" ? (object)bool.Parse(v) : v;
				}
			}

			private T Lee<T>(string k, T defecto)
			{
				lock (this)
				{
					object v;
					if (!valores.TryGetValue(k, out v)) return defecto;
					if (!(v is T)) throw new InvalidCastException(k + " no es " + typeof(T).Name);
					return (T)v;
				}
			}

			/// <summary>
			/// Edit returns the preferences themselves, so each Put changes what the getters return
			/// before Commit is called; on Android, edits stay in a separate editor until commit or
			/// apply.
			/// </summary>
			public ISharedPreferencesEditor Edit() { return this; }
			public int GetInt(string k, int d) { return Lee(k, d); }
			public string GetString(string k, string d) { return Lee(k, d); }
			public bool GetBoolean(string k, bool d) { return Lee(k, d); }

			private ISharedPreferencesEditor Pon(string k, object v) { lock (this) valores[k] = v; return this; }
			public ISharedPreferencesEditor PutInt(string k, int v) { return Pon(k, v); }
			public ISharedPreferencesEditor PutString(string k, string v) { return Pon(k, v); }
			public ISharedPreferencesEditor PutBoolean(string k, bool v) { return Pon(k, v); }

			public bool Commit()
			{
				lock (this)
				{
					var sb = new StringBuilder();
					foreach (var kv in valores)
					{
						if (kv.Value == null) continue;
						string tipo = kv.Value is int ? "i" : kv.Value is bool ? "b" : "s";
						sb.Append(tipo).Append('\t').Append(Escapa(kv.Key)).Append('\t').Append(Escapa(kv.Value.ToString())).Append('\n');
					}
					Directory.CreateDirectory(Path.GetDirectoryName(fichero));
					File.WriteAllText(fichero, sb.ToString(), Encoding.UTF8);
				}
				return true;
			}

			private static string Escapa(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		}
	}
}
