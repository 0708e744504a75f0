// Stand-in: Android.Content (intents, preferences, packages), Android.App (activities, dialogs, toasts).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Views;

namespace Android.Content
{
	public class ContentResolver : Java.Lang.Object { }

	public class Context : Java.Lang.Object
	{
		public const string TelephonyService = "phone";
		public const string InputMethodService = "input_method";

		public virtual Context ApplicationContext { get { return Telefono.Aplicacion; } }
		public ContentResolver ContentResolver { get { return new ContentResolver(); } }
		public PM.PackageManager PackageManager { get { return new PM.PackageManager(); } }
		public string PackageName { get { return Telefono.Paquete.PackageName; } }
		public Res.Resources Resources { get { return new Res.Resources(); } }

		public Java.Lang.Object GetSystemService(string nombre)
		{
			if (nombre == TelephonyService) return new Android.Telephony.TelephonyManager();
			if (nombre == InputMethodService) return new Android.Views.InputMethods.InputMethodManager();
			// Only the telephony and input method names give a service here; any other name gives
			// null, unlike Android, which returns a manager for each service name it defines.
			return null;
		}

		public virtual void StartActivity(Intent intent) { Telefono.Lanzar(null, intent, -1); }
	}

	public interface ISharedPreferences
	{
		ISharedPreferencesEditor Edit();
		int GetInt(string clave, int defecto);
		string GetString(string clave, string defecto);
		bool GetBoolean(string clave, bool defecto);
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutInt(string clave, int valor);
		ISharedPreferencesEditor PutString(string clave, string valor);
		ISharedPreferencesEditor PutBoolean(string clave, bool valor);
		bool Commit();
	}

	[Flags]
	public enum ActivityFlags { ClearTop = 0x4000000, NewTask = 0x10000000, ResetTaskIfNeeded = 0x200000, ClearTask = 0x8000 }

	public class ComponentName : Java.Lang.Object
	{
		public string PackageName { get; private set; }
		public string ClassName { get; private set; }
		public ComponentName(string paquete, string clase) { PackageName = paquete; ClassName = clase; }
		public override string ToString() { return PackageName + "/" + ClassName; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		private Bundle extras = new Bundle();

		/// <summary>The activity class inside the app, or null for an intent to another app.</summary>
		public Type Clase { get; internal set; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		public ComponentName Component { get; private set; }
		public ActivityFlags Flags { get; private set; }
		public List<string> Categorias = new List<string>();

		public Intent() { }
		/// <summary>
		/// The context is ignored and Component stays null, unlike Android, which sets the
		/// component to the app's package and the given class; here the class is kept in Clase
		/// instead.
		/// </summary>
		public Intent(Context contexto, Type clase) { Clase = clase; }
		public Intent(string accion) { Action = accion; }
		public Intent(string accion, Android.Net.Uri datos) { Action = accion; Data = datos; }

		public Bundle Extras { get { return extras.datos.Count == 0 ? null : extras; } }

		private Intent Pon(string k, object v) { extras.datos[k] = v; return this; }
		public Intent PutExtra(string k, int v) { return Pon(k, v); }
		public Intent PutExtra(string k, bool v) { return Pon(k, v); }
		public Intent PutExtra(string k, string v) { return Pon(k, v); }
		public Intent PutExtra(string k, string[] v) { return Pon(k, v); }
		public Intent PutExtra(string k, Intent v) { return Pon(k, v); }

		public bool GetBooleanExtra(string k, bool d) { return extras.ContainsKey(k) ? extras.GetBoolean(k) : d; }
		public int GetIntExtra(string k, int d) { return extras.ContainsKey(k) ? extras.GetInt(k) : d; }

		/// <summary>
		/// Data is left as it was, unlike Android, where setting the type clears any data set
		/// before.
		/// </summary>
		public Intent SetType(string tipo) { Type = tipo; return this; }
		public Intent AddCategory(string c) { Categorias.Add(c); return this; }
		public Intent SetFlags(ActivityFlags f) { Flags = f; return this; }
		public Intent AddFlags(ActivityFlags f) { Flags |= f; return this; }
		public Intent SetComponent(ComponentName c) { Component = c; return this; }

		public static Intent CreateChooser(Intent objetivo, string titulo)
		{
			return new Intent(ActionChooser).PutExtra(ExtraIntent, objetivo).PutExtra(ExtraTitle, titulo);
		}

		/// <summary>One line: action, data, type, component, then the extras.</summary>
		public override string ToString()
		{
			var p = new List<string> { Clase != null ? Clase.Name : Action };
			if (Data != null) p.Add(Data.ToString());
			if (Type != null) p.Add(Type);
			if (Component != null) p.Add(Component.ToString());
			foreach (var kv in extras.datos)
			{
				object v = kv.Value is string[] ? string.Join(",", (string[])kv.Value) : kv.Value;
				p.Add(kv.Key.Replace("android.intent.extra.", "") + "=" + (kv.Value is Intent ? "{" + v + "}" : "\"" + v + "\""));
			}
			return string.Join(" ", p);
		}
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { KeyboardHidden = 32, Orientation = 128, ScreenSize = 1024 }
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
	[Flags]
	public enum PackageInfoFlags { MetaData = 128 }

	public class ApplicationInfo : Java.Lang.Object { public string PackageName { get; set; } }
	public class ActivityInfo : Java.Lang.Object
	{
		public string Name { get; set; }
		public ApplicationInfo ApplicationInfo { get; set; }
	}
	public class ResolveInfo : Java.Lang.Object { public ActivityInfo ActivityInfo { get; set; } }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public int VersionCode { get; set; }
		public string VersionName { get; set; }
		internal string[] actividades = new string[0];
	}

	public class PackageManager : Java.Lang.Object
	{
		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string m) : base(m) { }
		}

		public PackageInfo GetPackageInfo(string paquete, PackageInfoFlags flags)
		{
			if (paquete == Telefono.Paquete.PackageName) return Telefono.Paquete;
			var p = GetInstalledPackages(0).FirstOrDefault(x => x.PackageName == paquete);
			if (p == null) throw new NameNotFoundException(paquete);
			return p;
		}

		/// <summary>The packages a test installed with Telefono.InstalarPaquete; none by default.</summary>
		public IList<PackageInfo> GetInstalledPackages(PackageInfoFlags flags)
		{
			lock (Telefono.Instalados) return Telefono.Instalados.ToList();
		}

		/// <summary>Every activity of an installed package is taken to accept any intent.</summary>
		public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
		{
			return GetInstalledPackages(0).SelectMany(p => p.actividades.Select(a => new ResolveInfo
			{
				ActivityInfo = new ActivityInfo { Name = a, ApplicationInfo = new ApplicationInfo { PackageName = p.PackageName } }
			})).ToList();
		}
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object { }

	public class Resources : Java.Lang.Object
	{
		public Android.Util.DisplayMetrics DisplayMetrics { get { return new Android.Util.DisplayMetrics(); } }
	}
}

namespace Android.App
{
	using Android.Content;
	using Android.App;
	using Android.Content.Res;

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] acciones) { Acciones = acciones; }
		public string[] Acciones { get; private set; }
		public string[] Categories { get; set; }
		public string DataScheme { get; set; }
	}

	public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

	public class Application : Context { }

	public class Activity : Context
	{
		internal View contenido;
		internal bool reanudada, finalizando, destruida, sinHistoria;
		internal Activity llamante;
		internal int codigoPeticion = -1;
		internal Result resultado = Result.Canceled;
		internal Intent datosResultado;
		internal List<Tuple<int, Result, Intent>> resultados = new List<Tuple<int, Result, Intent>>();

		public Activity() { Window = new Window(this); }

		public Intent Intent { get; set; }
		public Window Window { get; private set; }
		public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
		public bool IsFinishing { get { return finalizando; } }
		/// <summary>
		/// Always null in this stub, unlike Android, which returns the view that holds focus.
		/// </summary>
		public View CurrentFocus { get { return null; } }
		/// <summary>The content view, for the device's screen print.</summary>
		public View Contenido { get { return contenido; } }

		protected internal virtual void OnCreate(Bundle estado) { }
		protected internal virtual void OnResume() { }
		protected internal virtual void OnPause() { }
		protected internal virtual void OnDestroy() { }
		protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnConfigurationChanged(Configuration nueva) { }
		public virtual bool OnTouchEvent(MotionEvent e) { return false; }

		public virtual bool OnKeyDown(Keycode tecla, KeyEvent e)
		{
			if (tecla != Keycode.Back) return false;
			OnBackPressed();
			return true;
		}

		public virtual void OnBackPressed() { Finish(); }

		public void SetContentView(int layout) { SetContentView(LayoutInflater.Inflate(layout, null)); }
		public void SetContentView(View vista) { contenido = vista; }

		public View FindViewById(int id) { return contenido == null ? null : contenido.FindViewById(id); }
		public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

		public void RunOnUiThread(Action accion) { Telefono.EnHiloUI(accion); }

		public void StartActivity(Type clase) { StartActivity(new Intent(this, clase)); }
		public override void StartActivity(Intent intent) { Telefono.Lanzar(this, intent, -1); }
		public void StartActivityForResult(Intent intent, int codigo) { Telefono.Lanzar(this, intent, codigo); }

		public void SetResult(Result r) { SetResult(r, null); }
		public void SetResult(Result r, Intent datos) { resultado = r; datosResultado = datos; }

		public virtual void Finish() { Telefono.Terminar(this); }
		public void FinishAffinity() { Telefono.TerminarTodas(); }
		/// <summary>
		/// Finishes every activity, unlike Android, which only moves the task to the background and
		/// leaves its activities alive.
		/// </summary>
		public bool MoveTaskToBack(bool raiz) { Telefono.TerminarTodas(); return true; }
	}

	public class DialogClickEventArgs : EventArgs
	{
		public int Which { get; set; }
	}

	/// <summary>
	/// A shown dialog sits on the device above the activities until it is dismissed.
	/// </summary>
	public class Dialog : Java.Lang.Object
	{
		public string Titulo { get; protected set; }
		public bool Cancelable { get; private set; } = true;
		public bool IsShowing { get; private set; }
		public Context Context { get; private set; }

		public Dialog(Context contexto) { Context = contexto; }

		public void SetCancelable(bool v) { Cancelable = v; }
		public bool CanceladoAlTocarFuera { get; private set; }
		public void SetCanceledOnTouchOutside(bool v) { CanceladoAlTocarFuera = v; }
		public void SetTitle(string t) { Titulo = t; }
		/// <summary>
		/// The icon is ignored in this stub.
		/// </summary>
		public void SetIcon(int recurso) { }

		public virtual void Show() { IsShowing = true; Telefono.Dialogo(this, true); }
		public void Dismiss() { IsShowing = false; Telefono.Dialogo(this, false); }
		public void Cancel() { Dismiss(); }
	}

	public class AlertDialog : Dialog
	{
		public string Mensaje { get; private set; }
		public View Vista { get; private set; }
		/// <summary>Button texts and handlers: positive, negative, neutral.</summary>
		public readonly List<Tuple<string, EventHandler<DialogClickEventArgs>>> Botones = new List<Tuple<string, EventHandler<DialogClickEventArgs>>>();

		public AlertDialog(Context contexto) : base(contexto) { }

		public void SetMessage(string m) { Mensaje = m; }
		public void SetView(View v) { Vista = v; }
		public void SetButton(string texto, EventHandler<DialogClickEventArgs> h) { Boton(-1, texto, h); }
		public void SetButton2(string texto, EventHandler<DialogClickEventArgs> h) { Boton(-2, texto, h); }
		public void SetButton3(string texto, EventHandler<DialogClickEventArgs> h) { Boton(-3, texto, h); }

		private void Boton(int cual, string texto, EventHandler<DialogClickEventArgs> h)
		{
			// The slot number is ignored and buttons are keyed by their text, unlike Android,
			// which keeps one button per slot. Setting the positive button twice with two
			// different texts leaves two buttons here, and reusing a text in another slot replaces
			// the earlier one.
			Botones.RemoveAll(b => b.Item1 == texto);
			Botones.Add(Tuple.Create(texto, h));
		}

		/// <summary>Runs the button's handler, then closes the dialog, as a tap does.</summary>
		public void Pulsa(string texto)
		{
			var b = Botones.First(x => string.Equals(x.Item1, texto, StringComparison.OrdinalIgnoreCase));
			// Which comes from the button's place in the list, not from the setter that added it.
			// The first button added gets -1 and the second gets -2, even if the first was set
			// with SetButton3. Android gives -3 for the neutral button wherever it sits.
			if (b.Item2 != null) b.Item2(this, new DialogClickEventArgs { Which = -1 - Botones.IndexOf(b) });
			Dismiss();
		}

		public class Builder
		{
			private Context contexto;
			public Builder(Context contexto) { this.contexto = contexto; }
			public AlertDialog Create() { return new AlertDialog(contexto); }
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context contexto) : base(contexto) { }
	}
}

namespace Android.Widget
{
	using Android.Content;
	using Android.App;

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		public ToastLength Duration { get; set; }
		public View View { get; set; }

		public Toast(Context contexto) { }

		public void Show() { Telefono.Tostada(Telefono.Textos(View)); }
		/// <summary>
		/// Does nothing in this stub, so a shown toast is not withdrawn.
		/// </summary>
		public void Cancel() { }
	}
}
