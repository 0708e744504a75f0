// Stand-in: Android.Views, Android.Widget, Android.Graphics, Android.Webkit and the gesture detector: views as plain objects, layouts inflated from the app's .axml files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	[Flags]
	public enum WindowManagerFlags { Fullscreen = 1024 }
	[Flags]
	public enum GravityFlags { Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17, FillVertical = 112 }
	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
	[Flags]
	public enum MetaKeyStates { None = 0, AltOn = 2 }
	public enum Keycode { Back = 4 }

	public class KeyEvent : Java.Lang.Object { }

	public class MotionEvent : Java.Lang.Object
	{
		private float x, y;
		public MotionEventActions Action { get; private set; }
		public long DownTime { get; private set; }
		public long EventTime { get; private set; }

		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates meta)
		{
			return new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
		}

		public float GetX() { return x; }
		public float GetY() { return y; }
	}

	public class Window : Java.Lang.Object
	{
		private Activity actividad;
		internal Window(Activity actividad) { this.actividad = actividad; }
		public View DecorView { get { return actividad.contenido; } }
		/// <summary>
		/// Does nothing in this stub, whereas Android applies the masked flags to the window, so
		/// asking for Fullscreen changes nothing here.
		/// </summary>
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mascara) { }
	}

	public class View : Java.Lang.Object
	{
		internal ViewGroup padre;
		private View.IOnTouchListener escuchaToque;

		public Context Context { get; private set; }
		public int Id { get; set; }
		/// <summary>The name after @+id/ in the layout, or the Resource.Id name of Id.</summary>
		public string NombreId { get { return nombreId ?? Telefono.NombreRecurso("Id", Id); } set { nombreId = value; } }
		private string nombreId;
		public Java.Lang.Object Tag { get; set; }
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public ViewGroup Parent { get { return padre; } }
		/// <summary>Name of the background drawable, for the screen print.</summary>
		public string Fondo { get; set; }
		public int ScrollX { get; private set; }
		public int ScrollY { get; private set; }
		/// <summary>
		/// Always null in this stub, whereas on Android it is null only while the view is not
		/// attached to a window.
		/// </summary>
		public Android.OS.IBinder WindowToken { get { return null; } }

		public event EventHandler Click;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<TouchEventArgs> Touch;

		public View(Context contexto) { Context = contexto; }
		public View(Context contexto, Android.Util.IAttributeSet atributos) : this(contexto) { }
		public View(Context contexto, Android.Util.IAttributeSet atributos, int estilo) : this(contexto) { }

		public bool Clicable { get { return Click != null; } }
		public bool Toca { get { return Touch != null || escuchaToque != null; } }

		public virtual bool PerformClick()
		{
			var h = Click;
			if (h == null) return false;
			h(this, EventArgs.Empty);
			return true;
		}

		public bool PerformLongClick()
		{
			var h = LongClick;
			if (h == null) return false;
			var a = new LongClickEventArgs(true);
			h(this, a);
			return a.Handled;
		}

		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (escuchaToque != null && escuchaToque.OnTouch(this, e)) return true;
			var h = Touch;
			if (h == null) return false;
			var a = new TouchEventArgs(true, e);
			h(this, a);
			return a.Handled;
		}

		public void SetOnTouchListener(IOnTouchListener l) { escuchaToque = l; }
		public void SetBackgroundResource(int recurso) { Fondo = Telefono.NombreRecurso("Drawable", recurso); }
		/// <summary>
		/// Clears Fondo and drops the colour, whereas Android paints the colour as the view's
		/// background.
		/// </summary>
		public void SetBackgroundColor(Color c) { Fondo = null; }
		public void SetPadding(int izq, int arriba, int der, int abajo) { }

		public virtual void ScrollTo(int x, int y)
		{
			int ox = ScrollX, oy = ScrollY;
			ScrollX = x; ScrollY = y;
			if (ox != x || oy != y) OnScrollChanged(x, y, ox, oy);
		}

		protected virtual void OnScrollChanged(int x, int y, int oldx, int oldy) { }

		public virtual View FindViewById(int id) { return id != 0 && Id == id ? this : null; }
		public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; private set; }
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public interface IOnTouchListener
		{
			bool OnTouch(View v, MotionEvent e);
		}
	}

	public class ViewGroup : View
	{
		internal List<View> hijos = new List<View>();

		public ViewGroup(Context c) : base(c) { }
		public ViewGroup(Context c, Android.Util.IAttributeSet a) : base(c) { }
		public ViewGroup(Context c, Android.Util.IAttributeSet a, int e) : base(c) { }

		public int ChildCount { get { return hijos.Count; } }
		public View GetChildAt(int i) { return i >= 0 && i < hijos.Count ? hijos[i] : null; }

		public void AddView(View v) { AddView(v, v.LayoutParameters ?? GeneraParametros()); }
		public void AddView(View v, LayoutParams p)
		{
			// A null view is ignored here, and a view that already has a parent is added again
			// without leaving the old one; Android throws in both cases.
			if (v == null) return;
			v.LayoutParameters = p;
			v.padre = this;
			hijos.Add(v);
		}
		public void RemoveView(View v) { if (v != null && hijos.Remove(v)) v.padre = null; }
		public void RemoveAllViews() { foreach (var v in hijos) v.padre = null; hijos.Clear(); }

		internal virtual LayoutParams GeneraParametros() { return new MarginLayoutParams(-2, -2); }

		public override View FindViewById(int id)
		{
			if (id != 0 && Id == id) return this;
			foreach (var h in hijos)
			{
				var v = h.FindViewById(id);
				if (v != null) return v;
			}
			return null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1, WrapContent = -2;
			public LayoutParams(int ancho, int alto) { Width = ancho; Height = alto; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int ancho, int alto) : base(ancho, alto) { }
			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}

	/// <summary>
	/// Builds views from Resources/layout/NAME.axml, NAME being the Resource.Layout field of the
	/// id: one view per element by its class name, @+id/X mapped to Resource.Id.X.
	/// </summary>
	public class LayoutInflater : Java.Lang.Object
	{
		private static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		private Context contexto;

		public LayoutInflater(Context contexto) { this.contexto = contexto; }

		public View Inflate(int layout, ViewGroup raiz) { return Inflate(layout, raiz, raiz != null); }

		public View Inflate(int layout, ViewGroup raiz, bool unir)
		{
			string nombre = Telefono.NombreRecurso("Layout", layout);
			string dir = System.IO.Path.Combine(Telefono.CarpetaAplicacion, "Resources", "layout");
			string f = nombre == null ? null : Directory.GetFiles(dir).FirstOrDefault(x => string.Equals(System.IO.Path.GetFileNameWithoutExtension(x), nombre, StringComparison.OrdinalIgnoreCase));
			// A missing layout throws InvalidOperationException here, whereas Android's resources
			// throw Resources.NotFoundException.
			if (f == null) throw new InvalidOperationException("No hay layout " + (nombre ?? layout.ToString()) + " en " + dir);
			View v = Crea(XDocument.Load(f).Root, raiz);
			if (raiz == null || !unir) return v;
			raiz.AddView(v);
			return raiz;
		}

		private View Crea(XElement e, ViewGroup padre)
		{
			string n = e.Name.LocalName;
			// An element for which ClaseVista gives null becomes a FrameLayout if it has children
			// and a plain View otherwise, whereas Android's inflater throws InflateException for a
			// class it cannot find.
			Type t = Telefono.ClaseVista(n) ?? (e.HasElements ? typeof(FrameLayout) : typeof(View));
			var c2 = t.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
			View v = c2 != null ? (View)c2.Invoke(new object[] { contexto, null }) : (View)Activator.CreateInstance(t, contexto);
			v.LayoutParameters = padre != null ? padre.GeneraParametros() : new ViewGroup.MarginLayoutParams(-1, -1);
			v.LayoutParameters.Width = Medida((string)e.Attribute(A + "layout_width"));
			v.LayoutParameters.Height = Medida((string)e.Attribute(A + "layout_height"));
			foreach (var a in e.Attributes().Where(x => x.Name.Namespace == A))
			{
				string s = a.Value;
				switch (a.Name.LocalName)
				{
					case "id":
						v.NombreId = s.Substring(s.IndexOf('/') + 1);
						v.Id = Telefono.ValorRecurso("Id", v.NombreId);
						break;
					case "text": var tv = v as TextView; if (tv != null) tv.Text = s; break;
					case "tag": v.Tag = s; break;
					case "visibility": v.Visibility = s == "gone" ? ViewStates.Gone : s == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
					case "enabled": v.Enabled = s != "false"; break;
					case "checked": var cb = v as CompoundButton; if (cb != null) cb.Checked = s == "true"; break;
					case "background": if (s.StartsWith("@drawable/")) v.Fondo = s.Substring(10); break;
					case "src": var iv = v as ImageView; if (iv != null && s.StartsWith("@drawable/")) iv.Imagen = s.Substring(10); break;
				}
			}
			var g = v as ViewGroup;
			if (g != null)
				foreach (var h in e.Elements()) { var hv = Crea(h, g); g.AddView(hv, hv.LayoutParameters); }
			return v;
		}

		/// <summary>Fixed sizes in dp/px/sp keep their number; match_parent -1, wrap_content -2.</summary>
		private static int Medida(string s)
		{
			if (s == null || s == "wrap_content") return -2;
			if (s == "match_parent" || s == "fill_parent") return -1;
			int n;
			// Only the leading digits count and are kept as pixels, so "40dp" gives 40 and "1.5dp"
			// gives 1, whereas Android scales dp by the density and keeps fractions; a missing
			// width or height becomes wrap_content (-2), whereas Android's inflater throws.
			return int.TryParse(new string(s.TakeWhile(char.IsDigit).ToArray()), out n) ? n : -2;
		}
	}

	public class GestureDetector : Java.Lang.Object
	{
		public interface IOnGestureListener
		{
			bool OnDown(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress(MotionEvent e);
			bool OnSingleTapUp(MotionEvent e);
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0 }
	public enum ShowFlags { Implicit = 1 }

	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(Android.OS.IBinder ventana, HideSoftInputFlags flags) { return true; }
		public void ToggleSoftInput(ShowFlags mostrar, HideSoftInputFlags ocultar) { }
	}
}

namespace Android.Views.Animations
{
	public class Animation : Java.Lang.Object
	{
		public bool HasEnded { get { return true; } }
	}
}

namespace Android.Support.V4.View
{
	using Android.Views;

	/// <summary>
	/// Turns a Down, Move..., Up sequence into OnFling when the finger moved fast enough, with the
	/// velocity in pixels per second from the two events' times.
	/// </summary>
	public class GestureDetectorCompat : Java.Lang.Object
	{
		private GestureDetector.IOnGestureListener escucha;
		private MotionEvent abajo;

		public GestureDetectorCompat(Context contexto, GestureDetector.IOnGestureListener escucha) { this.escucha = escucha; }

		public bool OnTouchEvent(MotionEvent e)
		{
			switch (e.Action)
			{
				case MotionEventActions.Down:
					abajo = e;
					return escucha.OnDown(e);
				case MotionEventActions.Move:
					// Distances run from the Down event to this one, whereas Android passes the
					// distance since the previous OnScroll. OnShowPress and OnLongPress are never
					// called here, and a Cancel event leaves the Down event held.
					return abajo != null && escucha.OnScroll(abajo, e, abajo.GetX() - e.GetX(), abajo.GetY() - e.GetY());
				case MotionEventActions.Up:
					if (abajo == null) return false;
					var d = abajo;
					abajo = null;
					float s = Math.Max(1, e.EventTime - d.EventTime) / 1000f;
					float vx = (e.GetX() - d.GetX()) / s, vy = (e.GetY() - d.GetY()) / s;
					// Velocity comes only from the first and last events, checked against a fixed
					// 50 pixels per second rather than Android's tracked velocity and minimum. For
					// example, 120 px in 400 ms gives s = 0.4 and vx = 300, which is a fling,
					// while 10 px in 400 ms gives 25 and counts as a tap, even after a drag.
					if (Math.Abs(vx) > 50 || Math.Abs(vy) > 50) return escucha.OnFling(d, e, vx, vy);
					return escucha.OnSingleTapUp(e);
			}
			return false;
		}
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public int A, R, G, B;
		public static Color Argb(int a, int r, int g, int b) { return new Color { A = a, R = r, G = g, B = b }; }
		public static Color White { get { return Argb(255, 255, 255, 255); } }
		public static Color Red { get { return Argb(255, 255, 0, 0); } }
		public static Color Green { get { return Argb(255, 0, 255, 0); } }
		public static Color Gray { get { return Argb(255, 136, 136, 136); } }
	}

	public class Typeface : Java.Lang.Object
	{
		public static Typeface SansSerif { get; } = new Typeface();
	}

	public class Bitmap : Java.Lang.Object
	{
		public byte[] Datos { get; internal set; }
		public int Width { get; internal set; }
		public int Height { get; internal set; }
		public bool IsRecycled { get; private set; }
		public void Recycle() { IsRecycled = true; Datos = null; }
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InDither { get; set; }
			public bool InPurgeable { get; set; }
			public bool InInputShareable { get; set; }
		}

		/// <summary>Reads the size from a PNG header; other formats give 0 x 0.</summary>
		public static Bitmap DecodeByteArray(byte[] datos, int inicio, int largo, Options opciones = null)
		{
			if (datos == null || largo <= 0) return null;
			var b = new Bitmap { Datos = datos };
			if (largo > 24 && datos[inicio + 1] == 'P' && datos[inicio + 2] == 'N' && datos[inicio + 3] == 'G')
			{
				b.Width = (datos[inicio + 18] << 8) | datos[inicio + 19];
				b.Height = (datos[inicio + 22] << 8) | datos[inicio + 23];
			}
			return b;
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object { }
}

namespace Android.Widget
{
	using Android.Views;

	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public class TextView : View
	{
		public TextView(Context c) : base(c) { }
		public TextView(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public virtual string Text { get; set; } = "";
		public Color ColorTexto { get; private set; } = Color.White;
		public Typeface Typeface { get; set; }
		public GravityFlags Gravity { get; set; }

		public void SetText(Java.Lang.ICharSequence texto, BufferType tipo) { Text = texto == null ? "" : texto.ToString(); }
		public void SetText(string texto, BufferType tipo) { Text = texto ?? ""; }
		public void SetTextColor(Color c) { ColorTexto = c; }
		/// <summary>In pixels, as on the phone: dip and sp are scaled by the density (1.5).</summary>
		public float TextSize { get; private set; }
		/// <summary>
		/// Every unit but Px is multiplied by 1.5, so 12 sp gives 18, whereas Android converts pt,
		/// in and mm by their own factors.
		/// </summary>
		public void SetTextSize(Android.Util.ComplexUnitType unidad, float tamano) { TextSize = unidad == Android.Util.ComplexUnitType.Px ? tamano : tamano * 1.5f; }
		public void SetMinHeight(int alto) { }
		public void SetSingleLine(bool una) { }

		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
	}

	public class Button : TextView
	{
		public Button(Context c) : base(c) { }
		public Button(Context c, Android.Util.IAttributeSet a) : base(c) { }
	}

	public class CompoundButton : Button
	{
		public CompoundButton(Context c) : base(c) { }
		public CompoundButton(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public bool Checked { get; set; }

		public override bool PerformClick()
		{
			// Sets Checked to true on each click, whereas Android's CompoundButton toggles it, so
			// a click never clears a checked box here.
			Checked = true;
			return base.PerformClick();
		}
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context c) : base(c) { }
		public RadioButton(Context c, Android.Util.IAttributeSet a) : base(c) { }
	}

	public class EditText : TextView
	{
		public EditText(Context c) : base(c) { }
		public EditText(Context c, Android.Util.IAttributeSet a) : base(c) { }
	}

	public class ImageView : View
	{
		public ImageView(Context c) : base(c) { }
		public ImageView(Context c, Android.Util.IAttributeSet a) : base(c) { }

		/// <summary>Name of the drawable shown, "bitmap WxH" for a bitmap, or null.</summary>
		public string Imagen { get; set; }

		public void SetImageResource(int recurso) { Imagen = Telefono.NombreRecurso("Drawable", recurso); }
		public virtual void SetImageBitmap(Bitmap b) { Imagen = b == null ? null : "bitmap " + b.Width + "x" + b.Height; }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context c) : base(c) { }
		public ProgressBar(Context c, Android.Util.IAttributeSet a) : base(c) { }
		public int Max { get; set; } = 100;
		public int Progress { get; set; }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context c) : base(c) { }
		public FrameLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
		public FrameLayout(Context c, Android.Util.IAttributeSet a, int e) : base(c) { }

		internal override ViewGroup.LayoutParams GeneraParametros() { return new LayoutParams(-2, -2); }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int ancho, int alto) : base(ancho, alto) { }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context c) : base(c) { }
		public LinearLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public Orientation Orientation { get; set; }

		internal override ViewGroup.LayoutParams GeneraParametros() { return new LayoutParams(-2, -2); }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int ancho, int alto) : base(ancho, alto) { }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context c) : base(c) { }
		public RelativeLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }

		internal override ViewGroup.LayoutParams GeneraParametros() { return new LayoutParams(-2, -2); }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int ancho, int alto) : base(ancho, alto) { }
		}
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout(Context c) : base(c) { }
		public TableLayout(Context c, Android.Util.IAttributeSet a) : base(c) { }
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context c) : base(c) { }
		public TableRow(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public void SetGravity(GravityFlags g) { }

		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams(int ancho, int alto) : base(ancho, alto) { }
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context c) : base(c) { }
		public ScrollView(Context c, Android.Util.IAttributeSet a) : base(c) { }
	}

	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context c) : base(c) { }
		public HorizontalScrollView(Context c, Android.Util.IAttributeSet a) : base(c) { }
		public HorizontalScrollView(Context c, Android.Util.IAttributeSet a, int e) : base(c) { }

		public virtual void Fling(int velocidad) { }
		/// <summary>
		/// Jumps at once through ScrollTo, whereas Android animates the scroll.
		/// </summary>
		public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int posicion);
		public abstract long GetItemId(int posicion);
		public abstract View GetView(int posicion, View reciclada, ViewGroup padre);
		public void NotifyDataSetChanged() { }
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context c) : base(c) { }
		public AdapterView(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>Taps row Posicion: the row's view comes from the adapter.</summary>
		public bool PerformItemClick(View fila, int posicion, long id)
		{
			var h = ItemClick;
			if (h == null) return false;
			h(this, new ItemClickEventArgs(this, fila, posicion, id));
			return true;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView padre, View vista, int posicion, long id) { Parent = padre; View = vista; Position = posicion; Id = id; }
			public AdapterView Parent { get; private set; }
			public View View { get; private set; }
			public int Position { get; private set; }
			public long Id { get; private set; }
		}
	}

	public class ListView : AdapterView
	{
		public ListView(Context c) : base(c) { }
		public ListView(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public BaseAdapter Adapter { get; set; }

		/// <summary>The rows as the adapter draws them now, one GetView per position.</summary>
		public List<View> Filas()
		{
			var l = new List<View>();
			if (Adapter != null)
				for (int i = 0; i < Adapter.Count; i++) l.Add(Adapter.GetView(i, null, this));
			return l;
		}
	}
}

namespace Android.Webkit
{
	using Android.Views;

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView vista, string url) { return false; }
	}

	/// <summary>
	/// Loads the page over HTTP on a pool thread and keeps its text; LoadData keeps the given text.
	/// </summary>
	public class WebView : View
	{
		public WebView(Context c) : base(c) { }
		public WebView(Context c, Android.Util.IAttributeSet a) : base(c) { }

		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }
		public string Contenido { get; private set; }

		/// <summary>
		/// The client is dropped, so ShouldOverrideUrlLoading is never called. LoadUrl below only
		/// fetches the page text and neither renders it nor runs scripts as Android's WebView does.
		/// </summary>
		public void SetWebViewClient(WebViewClient cliente) { }

		public void LoadData(string datos, string tipo, string codificacion) { Url = null; Contenido = datos; }

		public void LoadUrl(string url)
		{
			Url = url;
			Telefono.Trabajo(() =>
			{
				string t;
				try
				{
					using (var w = new WebClient { Encoding = System.Text.Encoding.UTF8 }) t = w.DownloadString(url);
				}
				catch (Exception e) { t = "Error: " + e.Message; }
				Telefono.EnHiloUI(() => { if (Url == url) Contenido = t; });
			});
		}
	}
}
