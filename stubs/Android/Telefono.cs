// Stand-in: the device itself — UI thread, activity stack, dialogs, toasts, intents sent out, settings, and the calls that drive it and print its screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	/// <summary>
	/// The phone the app runs on. Arrancar starts the launcher activity on a UI thread of its own;
	/// the other calls act as the user does and wait until the app is idle again.
	/// </summary>
	public static class Telefono
	{
		private class ContextoUI : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object estado) { Encola(() => d(estado)); }

			public override void Send(SendOrPostCallback d, object estado)
			{
				if (EsHiloUI) { d(estado); return; }
				Exception error = null;
				using (var hecho = new ManualResetEventSlim())
				{
					Encola(() => { try { d(estado); } catch (Exception e) { error = e; } finally { hecho.Set(); } });
					hecho.Wait();
				}
				if (error != null) throw new TargetInvocationException(error);
			}

			public override SynchronizationContext CreateCopy() { return this; }
			public override void OperationStarted() { Interlocked.Increment(ref operaciones); }
			public override void OperationCompleted() { Interlocked.Decrement(ref operaciones); }
		}

		private static BlockingCollection<Action> cola;
		private static Thread hiloUI;
		private static int pendientes, operaciones;
		private static DateTime ultimo = DateTime.Now;
		private static readonly List<Activity> pila = new List<Activity>();
		private static readonly List<Dialog> dialogos = new List<Dialog>();
		private static Assembly app;
		private static Type resource;
		private static Dictionary<string, string> ajustes;
		private static int vistosToasts, vistosIntents, vistosErrores;

		public static readonly List<string> Toasts = new List<string>();
		/// <summary>Intents to other apps: store, share chooser, mail, browser. Not run.</summary>
		public static readonly List<Intent> Intents = new List<Intent>();
		/// <summary>Exceptions the UI thread caught; on a phone each would end the app.</summary>
		public static readonly List<Exception> Errores = new List<Exception>();
		public static readonly List<PackageInfo> Instalados = new List<PackageInfo>();

		/// <summary>The app's folder, with Resources/layout and Properties/AndroidManifest.xml.</summary>
		public static string CarpetaAplicacion { get; private set; }
		/// <summary>The device's folder: NOVA_DISPOSITIVO, or ~/.nova-dispositivo.</summary>
		public static string CarpetaDispositivo { get; private set; }
		/// <summary>The app's data on the device: preferences and files.</summary>
		public static string CarpetaDatosApp { get { return Path.Combine(CarpetaDispositivo, "datos", Paquete.PackageName); } }
		public static string CarpetaFicheros { get { string f = Path.Combine(CarpetaDatosApp, "files"); Directory.CreateDirectory(f); return f; } }
		public static PackageInfo Paquete { get; private set; }
		public static Application Aplicacion { get; } = new Application();
		public static bool EsHiloUI { get { return Thread.CurrentThread == hiloUI; } }

		#region Arranque

		/// <summary>
		/// Starts the app at its launcher, or at the activity that takes the link when one is given.
		/// </summary>
		public static void Arrancar(Type lanzador, string enlace = null)
		{
			Apagar();
			app = lanzador.Assembly;
			resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
			CarpetaAplicacion = Environment.GetEnvironmentVariable("NOVA_APP") ?? BuscaCarpetaApp();
			CarpetaDispositivo = Environment.GetEnvironmentVariable("NOVA_DISPOSITIVO")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nova-dispositivo");
			LeeAjustes();
			var m = XDocument.Load(Path.Combine(CarpetaAplicacion, "Properties", "AndroidManifest.xml")).Root;
			XNamespace a = "http://schemas.android.com/apk/res/android";
			Paquete = new PackageInfo { PackageName = (string)m.Attribute("package"), VersionCode = (int?)m.Attribute(a + "versionCode") ?? 1, VersionName = (string)m.Attribute(a + "versionName") };
			Android.Preferences.PreferenceManager.Olvida();

			cola = new BlockingCollection<Action>();
			hiloUI = new Thread(Bucle) { IsBackground = true, Name = "UI" };
			hiloUI.Start();
			if (enlace == null)
				Lanzar(null, new Intent(Aplicacion, lanzador) { Action = Intent.ActionMain }, -1);
			else
				AbrirEnlace(enlace);
			Esperar();
		}

		/// <summary>Closes every activity and stops the UI thread.</summary>
		public static void Apagar()
		{
			if (hiloUI == null) return;
			Ejecuta(() => { foreach (var a in pila.ToArray().Reverse()) Cierra(a, false); });
			cola.CompleteAdding();
			hiloUI.Join(5000);
			hiloUI = null;
			lock (dialogos) dialogos.Clear();
			lock (Toasts) { Toasts.Clear(); Intents.Clear(); Errores.Clear(); vistosToasts = vistosIntents = vistosErrores = 0; }
		}

		private static string BuscaCarpetaApp()
		{
			foreach (string inicio in new[] { AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
				for (var d = new DirectoryInfo(inicio); d != null; d = d.Parent)
				{
					if (Directory.Exists(Path.Combine(d.FullName, "Resources", "layout"))) return d.FullName;
					string s = Path.Combine(d.FullName, "001_NovaSmartPhoneAndroid");
					if (Directory.Exists(s)) return s;
				}
			throw new DirectoryNotFoundException("No encuentro la carpeta de la app; pon NOVA_APP");
		}

		/// <summary>
		/// dispositivo.txt in the device's folder: clave=valor lines (android_id, fabricante,
		/// modelo, version, imei). Written with a new random android_id on first start.
		/// </summary>
		private static void LeeAjustes()
		{
			string f = Path.Combine(CarpetaDispositivo, "dispositivo.txt");
			if (!File.Exists(f))
			{
				Directory.CreateDirectory(CarpetaDispositivo);
				File.WriteAllText(f, "android_id=" + Guid.NewGuid().ToString("N").Substring(0, 16)
					+ "\nfabricante=StandIn\nmodelo=Telefono de pruebas\nversion=4.4.2\n");
			}
			ajustes = File.ReadAllLines(f).Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
		}

		public static string Ajuste(string clave)
		{
			string v;
			return ajustes != null && ajustes.TryGetValue(clave, out v) ? v : null;
		}

		/// <summary>As a store purchase would: the package shows among the installed ones.</summary>
		public static void InstalarPaquete(string paquete, params string[] actividades)
		{
			lock (Instalados) Instalados.Add(new PackageInfo { PackageName = paquete, VersionCode = 1, VersionName = "1.0", actividades = actividades });
		}

		#endregion

		#region Hilo UI

		private static void Bucle()
		{
			SynchronizationContext.SetSynchronizationContext(new ContextoUI());
			foreach (var accion in cola.GetConsumingEnumerable())
			{
				try { accion(); }
				catch (Exception e) { Falla(e); }
				finally { ultimo = DateTime.Now; Interlocked.Decrement(ref pendientes); }
			}
		}

		private static void Falla(Exception e)
		{
			lock (Toasts) Errores.Add(e);
			Console.Error.WriteLine("EXCEPCION en el hilo UI: " + e);
			try { Android.Runtime.AndroidEnvironment.Lanza(e); } catch { }
		}

		private static void Encola(Action a)
		{
			Interlocked.Increment(ref pendientes);
			try { cola.Add(a); }
			catch (InvalidOperationException) { Interlocked.Decrement(ref pendientes); }
		}

		/// <summary>Runs at once on the UI thread, else posts to it.</summary>
		public static void EnHiloUI(Action a)
		{
			if (EsHiloUI) a(); else Encola(a);
		}

		/// <summary>Runs on the UI thread and waits for it.</summary>
		public static T Ejecuta<T>(Func<T> f)
		{
			if (EsHiloUI) return f();
			T r = default(T);
			new ContextoUI().Send(_ => r = f(), null);
			return r;
		}

		public static void Ejecuta(Action a) { Ejecuta(() => { a(); return 0; }); }

		private static int trabajos;

		/// <summary>Background work the device waits for, as a page load.</summary>
		internal static void Trabajo(Action a)
		{
			Interlocked.Increment(ref trabajos);
			ThreadPool.QueueUserWorkItem(_ => { try { a(); } finally { Interlocked.Decrement(ref trabajos); } });
		}

		/// <summary>
		/// Waits until nothing is queued or running, no call is pending, no wait dialog is open and
		/// the UI thread has been quiet for 400 ms. False when MaxMs passed first.
		/// </summary>
		public static bool Esperar(int MaxMs = 20000)
		{
			var fin = DateTime.Now.AddMilliseconds(MaxMs);
			while (DateTime.Now < fin)
			{
				bool espera;
				lock (dialogos) espera = dialogos.Any(d => d is ProgressDialog);
				if (pendientes == 0 && operaciones <= 0 && trabajos == 0 && !espera && (DateTime.Now - ultimo).TotalMilliseconds > 400)
					return true;
				Thread.Sleep(50);
			}
			return false;
		}

		/// <summary>Waits until Condicion holds on the UI thread; false after MaxMs.</summary>
		public static bool EsperarHasta(Func<bool> Condicion, int MaxMs = 20000)
		{
			var fin = DateTime.Now.AddMilliseconds(MaxMs);
			while (!Ejecuta(Condicion))
			{
				if (DateTime.Now > fin) return false;
				Thread.Sleep(50);
			}
			return true;
		}

		#endregion

		#region Actividades

		public static Activity Actividad { get { lock (pila) return pila.LastOrDefault(); } }
		public static string[] Pila { get { lock (pila) return pila.Select(a => a.GetType().Name).ToArray(); } }

		internal static void Lanzar(Activity origen, Intent intent, int codigo)
		{
			if (intent.Clase == null)
			{
				lock (Toasts) Intents.Add(intent);
				return;
			}
			Encola(() =>
			{
				if ((intent.Flags & ActivityFlags.ClearTask) != 0)
					foreach (var v in pila.ToArray().Reverse()) Cierra(v, false);
				var a = (Activity)Activator.CreateInstance(intent.Clase);
				var atr = intent.Clase.GetCustomAttribute<ActivityAttribute>();
				a.Intent = intent;
				a.llamante = origen;
				a.codigoPeticion = codigo;
				a.sinHistoria = atr != null && atr.NoHistory;
				var anterior = Actividad;
				if (anterior != null && anterior.reanudada)
				{
					anterior.reanudada = false;
					anterior.OnPause();
				}
				lock (pila) pila.Add(a);
				a.OnCreate(null);
				if (!a.finalizando && Actividad == a)
				{
					a.reanudada = true;
					a.OnResume();
				}
				if (anterior != null && anterior.sinHistoria && !anterior.finalizando)
					Terminar(anterior);
			});
		}

		internal static void Terminar(Activity a) { Encola(() => Cierra(a, true)); }

		internal static void TerminarTodas() { Encola(() => { foreach (var a in pila.ToArray().Reverse()) Cierra(a, false); }); }

		/// <summary>
		/// Pause, off the stack, the result kept for the caller, the one below resumed (getting
		/// its results first), then destroy.
		/// </summary>
		private static void Cierra(Activity a, bool reanudar)
		{
			if (a.destruida) return;
			a.finalizando = true;
			bool cima = Actividad == a;
			if (a.reanudada)
			{
				a.reanudada = false;
				a.OnPause();
			}
			lock (pila) pila.Remove(a);
			if (a.llamante != null && a.codigoPeticion >= 0)
				a.llamante.resultados.Add(Tuple.Create(a.codigoPeticion, a.resultado, a.datosResultado));
			var b = Actividad;
			if (cima && reanudar && b != null && !b.reanudada && !b.finalizando)
			{
				var r = b.resultados.ToList();
				b.resultados.Clear();
				foreach (var x in r) b.OnActivityResult(x.Item1, x.Item2, x.Item3);
				if (!b.finalizando && Actividad == b)
				{
					b.reanudada = true;
					b.OnResume();
				}
			}
			a.destruida = true;
			a.OnDestroy();
			// Las ventanas de una actividad destruida se cierran con ella.
			foreach (var d in Dialogos.Where(x => x.Context == a)) d.Dismiss();
		}

		#endregion

		#region Dialogos, toasts, recursos

		public static Dialog[] Dialogos { get { lock (dialogos) return dialogos.ToArray(); } }

		internal static void Dialogo(Dialog d, bool abierto)
		{
			lock (dialogos)
			{
				dialogos.Remove(d);
				if (abierto) dialogos.Add(d);
			}
		}

		internal static void Tostada(string texto) { lock (Toasts) Toasts.Add(texto); }

		/// <summary>The texts of the visible text views under V, joined by " / ".</summary>
		public static string Textos(View v)
		{
			return string.Join(" / ", Visibles(v).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));
		}

		internal static string NombreRecurso(string clase, int valor)
		{
			var t = resource == null ? null : resource.GetNestedType(clase);
			var f = t == null ? null : t.GetFields().FirstOrDefault(x => x.IsLiteral && (int)x.GetRawConstantValue() == valor);
			return f == null ? null : f.Name;
		}

		internal static int ValorRecurso(string clase, string nombre)
		{
			var t = resource == null ? null : resource.GetNestedType(clase);
			var f = t == null ? null : t.GetField(nombre);
			return f == null ? 0 : (int)f.GetRawConstantValue();
		}

		/// <summary>A layout element's class: a full name from any loaded assembly, else Android.Widget, Views or Webkit.</summary>
		internal static Type ClaseVista(string elemento)
		{
			var propio = typeof(Telefono).Assembly;
			if (!elemento.Contains("."))
				return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(p => propio.GetType(p + elemento)).FirstOrDefault(t => t != null);
			return AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(elemento, false, true)).FirstOrDefault(t => t != null);
		}

		private static IEnumerable<View> Visibles(View v)
		{
			if (v == null || v.Visibility != ViewStates.Visible) yield break;
			yield return v;
			var g = v as ViewGroup;
			if (g != null)
				foreach (var h in g.hijos.ToArray())
					foreach (var x in Visibles(h)) yield return x;
		}

		#endregion

		#region Usuario

		/// <summary>Taps the view with that id name or text (exact, else contained), or a dialog button.</summary>
		public static string Pulsar(string que) { return Accion(() => Toca(que, false)); }

		public static string PulsarLargo(string que) { return Accion(() => Toca(que, true)); }

		/// <summary>Taps row N (from 0) of the first list on screen.</summary>
		public static string Fila(int n)
		{
			return Accion(() =>
			{
				var l = Visibles(Raiz()).OfType<ListView>().FirstOrDefault();
				if (l == null) throw new InvalidOperationException("No hay lista");
				var filas = l.Filas();
				if (n < 0 || n >= filas.Count) throw new InvalidOperationException("La lista tiene " + filas.Count + " filas");
				l.PerformItemClick(filas[n], n, n);
				return "fila " + n;
			});
		}

		/// <summary>Types into the edit box of the open dialog, else of the screen.</summary>
		public static string Escribir(string texto)
		{
			return Accion(() =>
			{
				var e = Visibles(Raiz()).OfType<EditText>().FirstOrDefault();
				if (e == null) throw new InvalidOperationException("No hay campo de texto");
				e.Text = texto;
				return "escrito";
			});
		}

		/// <summary>Back: closes the top dialog if it can be cancelled, else goes to the activity.</summary>
		public static string Atras()
		{
			return Accion(() =>
			{
				var d = Dialogos.LastOrDefault();
				if (d != null)
				{
					if (d.Cancelable) d.Cancel();
					return "atras (dialogo)";
				}
				var a = Actividad;
				if (a != null) a.OnKeyDown(Keycode.Back, new KeyEvent());
				return "atras";
			});
		}

		/// <summary>
		/// A quick horizontal swipe: Down, Move, Up to the first visible view that takes touches,
		/// else to the activity's OnTouchEvent.
		/// </summary>
		public static string Deslizar(bool izquierda)
		{
			return Accion(() =>
			{
				var a = Actividad;
				var v = Visibles(a.contenido).FirstOrDefault(x => x.Toca);
				float x0 = izquierda ? 400 : 80, x1 = izquierda ? 80 : 400;
				var evs = new[]
				{
					MotionEvent.Obtain(0, 0, MotionEventActions.Down, x0, 300, 0),
					MotionEvent.Obtain(0, 50, MotionEventActions.Move, (x0 + x1) / 2, 300, 0),
					MotionEvent.Obtain(0, 100, MotionEventActions.Up, x1, 300, 0)
				};
				foreach (var e in evs)
					if (v != null) v.DispatchTouchEvent(e); else a.OnTouchEvent(e);
				return "deslizar " + (izquierda ? "izquierda" : "derecha");
			});
		}

		/// <summary>Opens a link as another app would: the activity whose filter takes its scheme.</summary>
		public static string AbrirEnlace(string enlace)
		{
			var uri = Android.Net.Uri.Parse(enlace);
			var t = app.GetTypes().FirstOrDefault(x => x.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.DataScheme == uri.Scheme));
			if (t == null) throw new InvalidOperationException("Ninguna actividad abre " + uri.Scheme + ":");
			Lanzar(Actividad, new Intent(Intent.ActionView, uri) { Clase = t }, -1);
			Esperar();
			return "enlace " + enlace;
		}

		private static string Accion(Func<string> f)
		{
			string r = Ejecuta(f);
			Esperar();
			return r;
		}

		private static View Raiz()
		{
			var d = Dialogos.LastOrDefault() as AlertDialog;
			if (d != null) return d.Vista;
			var a = Actividad;
			return a == null ? null : a.contenido;
		}

		private static string Toca(string que, bool largo)
		{
			var d = Dialogos.LastOrDefault();
			var ad = d as AlertDialog;
			if (ad != null && !largo && ad.Botones.Any(b => string.Equals(b.Item1, que, StringComparison.OrdinalIgnoreCase)))
			{
				ad.Pulsa(que);
				return "boton " + que;
			}
			View raiz = d != null ? ad == null ? null : ad.Vista : Actividad == null ? null : Actividad.contenido;
			var cand = new List<Tuple<View, ListView, int>>();
			foreach (var v in Visibles(raiz))
			{
				cand.Add(Tuple.Create(v, (ListView)null, -1));
				var l = v as ListView;
				if (l != null)
				{
					var filas = l.Filas();
					for (int i = 0; i < filas.Count; i++)
						foreach (var x in Visibles(filas[i])) cand.Add(Tuple.Create(x, l, i));
				}
			}
			Func<Tuple<View, ListView, int>, string> texto = c => c.Item1 is TextView ? ((TextView)c.Item1).Text ?? "" : "";
			var o = cand.FirstOrDefault(c => string.Equals(c.Item1.NombreId, que, StringComparison.OrdinalIgnoreCase))
				?? cand.FirstOrDefault(c => string.Equals(texto(c).Trim(), que, StringComparison.OrdinalIgnoreCase))
				?? cand.FirstOrDefault(c => texto(c).IndexOf(que, StringComparison.OrdinalIgnoreCase) >= 0);
			if (o == null && d != null && d.CanceladoAlTocarFuera)
			{
				d.Cancel();
				return "toque fuera: dialogo cerrado";
			}
			if (o == null) throw new InvalidOperationException("No encuentro \"" + que + "\"" + (d != null ? " en el dialogo" : ""));
			if (o.Item2 != null)
			{
				o.Item2.PerformItemClick(o.Item1, o.Item3, o.Item3);
				return "fila " + o.Item3;
			}
			for (var v = o.Item1; v != null; v = v.Parent)
				if (!v.Enabled) return "desactivado: " + que;
			for (var v = o.Item1; v != null; v = v.Parent)
			{
				if (largo ? v.PerformLongClick() : v.PerformClick()) return (largo ? "pulsado largo " : "pulsado ") + (v.NombreId ?? que);
				if (v is CompoundButton) return "marcado " + que;
			}
			return "no responde: " + que;
		}

		#endregion

		#region Pantalla

		/// <summary>
		/// The screen as text: the activity and the stack, its visible views (type, id, text,
		/// [off] when disabled, [x] when checked, {drawables}), list rows, dialogs, then the toasts,
		/// intents and errors since the last print.
		/// </summary>
		public static string Pantalla()
		{
			return Ejecuta(() =>
			{
				var sb = new StringBuilder();
				var a = Actividad;
				sb.AppendLine(a == null ? "== (aplicacion cerrada)" : "== " + a.GetType().Name + "   [" + string.Join(" > ", Pila) + "]");
				if (a != null) foreach (var v in Visibles(a.contenido)) Linea(sb, v, "  ");
				foreach (var d in Dialogos)
				{
					var ad = d as AlertDialog;
					sb.Append(d is ProgressDialog ? "-- espera: " : "-- dialogo: ").Append(Corta(d.Titulo)).Append(" | ").AppendLine(Corta(ad == null ? "" : ad.Mensaje));
					if (ad != null && ad.Vista != null) foreach (var v in Visibles(ad.Vista)) Linea(sb, v, "     ");
					if (ad != null && ad.Botones.Count > 0) sb.AppendLine("     botones: " + string.Join(", ", ad.Botones.Select(b => "[" + b.Item1 + "]")));
				}
				lock (Toasts)
				{
					foreach (var t in Toasts.Skip(vistosToasts)) sb.AppendLine("-- toast: " + Corta(t));
					foreach (var i in Intents.Skip(vistosIntents)) sb.AppendLine("-- intent: " + Corta(i.ToString()));
					foreach (var e in Errores.Skip(vistosErrores)) sb.AppendLine("-- error: " + e.GetType().Name + ": " + Corta(e.Message));
					vistosToasts = Toasts.Count; vistosIntents = Intents.Count; vistosErrores = Errores.Count;
				}
				return sb.ToString();
			});
		}

		private static void Linea(StringBuilder sb, View v, string sangria)
		{
			string id = v.NombreId, texto = v is TextView ? ((TextView)v).Text : null;
			string img = v is ImageView ? ((ImageView)v).Imagen : null;
			var w = v as Android.Webkit.WebView;
			if (w != null) texto = w.Url + " : " + Android.Text.Html.FromHtml(w.Contenido ?? "");
			bool mostrar = !string.IsNullOrEmpty(texto) || img != null || v.Fondo != null || v is ListView || v is EditText || (id != null && (v.Clicable || !(v is ViewGroup)));
			if (!mostrar) return;
			sb.Append(sangria).Append(v.GetType().Name);
			if (id != null) sb.Append(' ').Append(id);
			if (texto != null) sb.Append(" \"").Append(Corta(texto)).Append('"');
			if (!v.Enabled) sb.Append(" [off]");
			if (v is CompoundButton && ((CompoundButton)v).Checked) sb.Append(" [x]");
			foreach (string d in new[] { img, v.Fondo }.Where(x => x != null)) sb.Append(" {").Append(d).Append('}');
			sb.AppendLine();
			var l = v as ListView;
			if (l != null)
			{
				var filas = l.Filas();
				for (int i = 0; i < filas.Count; i++)
				{
					var partes = Visibles(filas[i]).Select(x => x is TextView && !string.IsNullOrEmpty(((TextView)x).Text) ? "\"" + Corta(((TextView)x).Text) + "\""
						: x is ImageView && ((ImageView)x).Imagen != null ? "{" + ((ImageView)x).Imagen + "}" : null)
						.Concat(Visibles(filas[i]).Where(x => x.Fondo != null).Select(x => "{" + x.Fondo + "}")).Where(x => x != null);
					sb.Append(sangria).Append("  [").Append(i).Append("] ").AppendLine(string.Join(" ", partes));
				}
			}
		}

		private static string Corta(string s)
		{
			s = (s ?? "").Replace("\r", "").Replace("\n", "\\n");
			return s.Length > 300 ? s.Substring(0, 300) + "..." : s;
		}

		#endregion
	}
}
