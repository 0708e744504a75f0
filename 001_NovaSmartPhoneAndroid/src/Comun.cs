/*
 * Shared helpers for the Android front end: image decoding, device and package details,
 * nearest-value arithmetic, dialogs, toasts, one tracked progress dialog, share intents and the
 * soft keyboard. Everything runs against NovaActivity.CurrentActivity. LoadHardInfo fills the
 * static fields behind the read-only properties and Contacto's body, so until it runs they hold
 * null or zero. The share methods show the wait dialog, do their work on a thread-pool thread and
 * close it there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Provider;
using Android.Graphics;
using Android.Text;
using Java.Lang;
using Android.Views;
using Android.Content.PM;

namespace NovaSmartPhone.Android
{
	class Comun
	{
		/// <summary>
		/// Decodes without dithering and with purgeable, shareable input, so the system may drop
		/// the pixels and re-decode from the array; the array must not be null since its Length is
		/// read, and undecodable data yields null.
		/// </summary>
		public static Bitmap decodeImage(byte[] array)
		{
			BitmapFactory.Options opt = new BitmapFactory.Options();
			opt.InDither = false;
			opt.InPurgeable = true;
			opt.InInputShareable = true;
			Bitmap b = BitmapFactory.DecodeByteArray(array, 0, array.Length, opt);
			return b;
		}

		private static string _DeviceId;
		private static string _Fabricante;
		private static string _Modelo;
		private static string _OSVersion;
		private static int _PackageVersionCode;
		private static string _PackageVersionName;
		private static string _PackageName;

		public static event EventHandler LoadHardInfoCargado;

		/// <summary>
		/// Resolves the device identifier, then records manufacturer, model, OS release, package
		/// version code and name and package name, and finally raises LoadHardInfoCargado with a
		/// null sender.
		/// </summary>
		public static void LoadHardInfo()
		{
			_DeviceId = "";		// Añadido inicializar a ""
			// _DeviceId was just set to empty, so this branch runs on every call.
			if (_DeviceId == null || _DeviceId == string.Empty || _DeviceId.Replace("0", "").Length == 0)
			{
				// http://android-developers.blogspot.com.es/2011/03/identifying-app-installations.html
				try
				{
					// The Android ID is read twice and blanked if the two reads differ; an
					// exception in either read is swallowed.
					_DeviceId = global::Android.Provider.Settings.System.GetString(NovaActivity.CurrentActivity.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId);
					//Añadido Control Errores
					string _DeviceId2 = global::Android.Provider.Settings.System.GetString(NovaActivity.CurrentActivity.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId);
					if (_DeviceId != _DeviceId2) _DeviceId = "";
				}
				catch
				{ }
			}
			// The settings lookup can return null, which is turned into an empty string here.
			if (_DeviceId == null) _DeviceId = "";		// Añadido inicializar a ""

			try
			{
				global::Android.Telephony.TelephonyManager telephonyManager = (global::Android.Telephony.TelephonyManager)NovaActivity.CurrentActivity.GetSystemService(Context.TelephonyService);
				// A non-null telephony ID replaces the Android ID, with the same two-read check; a
				// mismatch leaves an empty string rather than the Android ID.
				if (telephonyManager.DeviceId != null)
				{
					_DeviceId = telephonyManager.DeviceId;
					//Añadido Control Errores
					string _DeviceId2 = ((global::Android.Telephony.TelephonyManager)NovaActivity.CurrentActivity.GetSystemService(Context.TelephonyService)).DeviceId;
					if (_DeviceId != _DeviceId2) _DeviceId = "";
				}
			}
			catch
			{ }

			_Fabricante = global::Android.OS.Build.Manufacturer;
			_Modelo = global::Android.OS.Build.Model;
			_OSVersion = global::Android.OS.Build.VERSION.Release;
			//http://developer.android.com/reference/android/content/pm/PackageInfo.html

			PackageInfo pInfo = NovaActivity.CurrentActivity.PackageManager.GetPackageInfo(NovaActivity.CurrentActivity.PackageName, global::Android.Content.PM.PackageInfoFlags.MetaData);
			_PackageVersionCode = pInfo.VersionCode;

			_PackageVersionName = pInfo.VersionName;

			_PackageName = NovaActivity.CurrentActivity.PackageName;

			if (LoadHardInfoCargado != null)
				LoadHardInfoCargado(null, new EventArgs());
		}

		public static string DeviceId
		{
			get
			{
				return _DeviceId;
			}
		}

		public static string Fabricante
		{
			get
			{
				return _Fabricante;
			}
		}

		public static string Modelo
		{
			get
			{
				return _Modelo;
			}
		}

		public static string OSVersion
		{
			get
			{
				return _OSVersion;
			}
		}

		public static int PackageVersionCode
		{
			get
			{
				return _PackageVersionCode;
			}
		}

		public static string PackageVersionName
		{
			get
			{
				return _PackageVersionName;
			}
		}

		public static string PackageName
		{
			get
			{
				return _PackageName;
			}
		}

		/// <summary>
		/// Returns the distance to the nearer bound: 7 in 0..10 gives min(3, 7) = 3; a value
		/// outside the range goes negative, so 12 gives -2.
		/// </summary>
		public static int NumeroMaxCercado(int Valor, int Min, int Max)
		{
			int Resta1 = Max - Valor;
			int Resta2 = Valor - Min;
			if (Resta1 < Resta2)
				return Resta1;
			else
				return Resta2;
		}

		/// <summary>
		/// Returns the element nearest Valor; the strict comparison keeps the earlier element on
		/// ties, and an empty array returns Valor. Example: 7 against {0, 5, 10} has distances 7,
		/// 2, 3, so 5.
		/// </summary>
		public static int NumeroMaxCercado(int Valor, int[] Valores)
		{
			int XRET = Valor;
			int RestaMax = int.MaxValue;
			foreach (int v in Valores)
			{
				int Resta = Valor - v;
				if (Resta < 0) Resta *= -1;
				if (RestaMax > Resta)
				{
					RestaMax = Resta;
					XRET = v;
				}
			}

			return XRET;
		}

		public static void ShowMessage(string Mensaje)
		{
			ShowMessage(Mensaje, "Nova SmartPhone", false);
		}

		public static void ShowMessage(string Mensaje, string Titulo)
		{
			ShowMessage(Mensaje, Titulo, false);
		}

		/// <summary>
		/// With esHtml the message goes through Html.FromHtml into a padded white 16 sp text view
		/// used as the dialog body; otherwise it is plain message text.
		/// </summary>
		public static void ShowMessage(string Mensaje, string Titulo, bool esHtml)
		{
			AlertDialog alertDialog = new AlertDialog.Builder(NovaActivity.CurrentActivity).Create();

			alertDialog.SetCancelable(true);
			alertDialog.SetCanceledOnTouchOutside(true);
			alertDialog.SetIcon(2131034148);
			alertDialog.SetTitle(Titulo);

			if (esHtml)
			{
				TextView mTxt = new TextView(NovaActivity.CurrentActivity);
				mTxt.SetTextColor(Color.Argb(255, 255, 255, 255));
				mTxt.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 16);
				mTxt.SetPadding(10, 10, 10, 10);
				mTxt.SetText(Html.FromHtml(Mensaje), TextView.BufferType.Spannable);
				alertDialog.SetView(mTxt);
			}
			else
				alertDialog.SetMessage(Mensaje);

			alertDialog.Show();
		}

		/// <summary>
		/// On Aceptar the callback gets the entered text as its sender and null arguments, so
		/// handlers cast sender to string; Cancelar and dismissal never call it.
		/// </summary>
		public static void ShowInputPrompt(string Mesanje, string Titulo, EventHandler ShowInputPromptFinalizado)
		{
			AlertDialog alertDialog = new AlertDialog.Builder(NovaActivity.CurrentActivity).Create();
			alertDialog.SetCancelable(true);
			alertDialog.SetCanceledOnTouchOutside(true);
			alertDialog.SetIcon(2131034148);
			alertDialog.SetTitle(Titulo);

			LinearLayout mL = new LinearLayout(NovaActivity.CurrentActivity);
			mL.Orientation = Orientation.Vertical;

			EditText input = new EditText(NovaActivity.CurrentActivity);
			input.SetSingleLine(true);
			input.SetPadding(10, 10, 10, 10);

			TextView mTxt = new TextView(NovaActivity.CurrentActivity);
			mTxt.SetTextColor(Color.Argb(255, 255, 255, 255));
			mTxt.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 16);
			mTxt.SetPadding(10, 10, 10, 10);
			mTxt.Text = Mesanje;

			mL.AddView(mTxt);
			mL.AddView(input);

			alertDialog.SetView(mL);
			alertDialog.SetButton("Aceptar", (s, e) =>
			{
				if (ShowInputPromptFinalizado != null)
					ShowInputPromptFinalizado(input.Text, null);
				alertDialog.Cancel();
			});
			alertDialog.SetButton2("Cancelar", (s, e) => alertDialog.Cancel());
			alertDialog.Show();
		}

		public static void ShowPregunta(string Mensaje, string Titulo, EventHandler RespuestaPositiva)
		{
			ShowPregunta(Mensaje, Titulo, RespuestaPositiva, null, null, false);
		}

		public static void ShowPregunta(string Mensaje, string Titulo, EventHandler RespuestaPositiva, EventHandler RespuestaNegativa)
		{
			ShowPregunta(Mensaje, Titulo, RespuestaPositiva, RespuestaNegativa, null, true);
		}

		public static void ShowPregunta(string Mensaje, string Titulo, EventHandler RespuestaPositiva, EventHandler RespuestaNegativa, object Sender)
		{
			ShowPregunta(Mensaje, Titulo, RespuestaPositiva, RespuestaNegativa, Sender, true);
		}

		/// <summary>
		/// The three-argument overload passes DosBotones false, so only Aceptar appears. Callbacks
		/// get Sender and null arguments, and the dialog is cancelled after they return.
		/// </summary>
		public static void ShowPregunta(string Mensaje, string Titulo, EventHandler RespuestaPositiva, EventHandler RespuestaNegativa, object Sender, bool DosBotones)
		{
			AlertDialog alertDialog = new AlertDialog.Builder(NovaActivity.CurrentActivity).Create();

			alertDialog.SetTitle(Titulo);
			alertDialog.SetMessage(Mensaje);
			alertDialog.SetButton("Aceptar", (s, e) =>
			{
				if (RespuestaPositiva != null)
					RespuestaPositiva(Sender, null);
				alertDialog.Cancel();
			});
			if (DosBotones)
			{
				alertDialog.SetButton2("Cancelar", (s, e) =>
				{
					if (RespuestaNegativa != null)
						RespuestaNegativa(Sender, null);
					alertDialog.Cancel();
				});
			}
			alertDialog.SetIcon(2131034148);
			alertDialog.Show();
		}

		/// <summary>
		/// Holds only the latest toast, so CancelToast can cancel that one and no earlier.
		/// </summary>
		private static Toast toast;

		public static void ShowToast(string Mensaje)
		{
			View layoutInflater = NovaActivity.CurrentActivity.LayoutInflater.Inflate(2131230738, (ViewGroup)NovaActivity.CurrentActivity.FindViewById(2131099808));
			((ImageView)layoutInflater.FindViewById(2131099763)).SetImageResource(2131034148);
			((TextView)layoutInflater.FindViewById(2131099797)).Text = Mensaje;
			toast = new Toast(NovaActivity.CurrentActivity);
			toast.Duration = ToastLength.Long;
			toast.View = layoutInflater;
			toast.Show();
		}

		public static void CancelToast()
		{
			if (toast != null)
				toast.Cancel();
		}
		
		
		public static void ShowWait()
		{
			ShowWait("Cargando...");
		}

		private static ProgressDialog dialogEspera;

		/// <summary>
		/// Closing any previous wait dialog first keeps at most one in dialogEspera.
		/// </summary>
		public static void ShowWait(string Mensage)
		{
			ShowWaitClose();
			dialogEspera = new ProgressDialog(NovaActivity.CurrentActivity);
			dialogEspera.SetCancelable(true);
			dialogEspera.SetMessage(Mensage);
			dialogEspera.Show();
		}

		/// <summary>
		/// Exceptions from dismissing are ignored and the field is cleared regardless, so repeated
		/// calls, or calls with nothing shown, do nothing further.
		/// </summary>
		public static void ShowWaitClose()
		{
			if (dialogEspera != null)
			{
				try
				{
					if (dialogEspera.IsShowing)
						dialogEspera.Dismiss();
				}
				catch
				{
				}
				dialogEspera = null;
			}
		}

		public static void Contacto()
		{
			ShowWait();

			// Every part starts with a newline, so the body opens with an empty line; values read
			// before LoadHardInfo appear as empty text.
			string Cuerpo = "";
			Cuerpo += "\nNova SmartPhone Android V" + PackageVersionName;
			Cuerpo += "\n" + Fabricante + " " + Modelo + " Android V" + OSVersion;
			Cuerpo += "\n" + DeviceId;

			ThreadPool.QueueUserWorkItem(
				delegate
				{
					Intent mIntent = new Intent(global::Android.Content.Intent.ActionSend);
					mIntent.SetType("text/html");
					mIntent.PutExtra(Intent.ExtraSubject, "Contacto");
					mIntent.PutExtra(Intent.ExtraText, Cuerpo);
					mIntent.PutExtra(Intent.ExtraEmail, new string[] { "soporte@soporte-app.example" });
					NovaActivity.CurrentActivity.StartActivity(Intent.CreateChooser(mIntent, "Contactar por..."));
					ShowWaitClose();
				});
		}

		public static void Compartir(string Titulo, string Cuerpo)
		{
			ShowWait();
			ThreadPool.QueueUserWorkItem(
				delegate
				{
					Intent mIntent = new Intent(global::Android.Content.Intent.ActionSend);

					mIntent.SetType("text/plain");
					mIntent.PutExtra(Intent.ExtraSubject, Titulo);
					mIntent.PutExtra(Intent.ExtraText, Cuerpo);
					NovaActivity.CurrentActivity.StartActivity(Intent.CreateChooser(mIntent, "Compartir con..."));
					ShowWaitClose();
				});
		}

		public static void CompartirFacebook(string Titulo, string Cuerpo)
		{
			ShowWait();
			ThreadPool.QueueUserWorkItem(
				delegate
				{
					Intent mIntent = new Intent(global::Android.Content.Intent.ActionSend);

					mIntent.SetType("text/plain");
					mIntent.PutExtra(Intent.ExtraText, Cuerpo);

					// Picks the first plain-text send target whose class name contains "facebook"
					// (case-sensitive) and launches it directly as a new task; with no match the
					// wait dialog closes and a message is posted to the UI thread.
					List<ResolveInfo> activities = NovaActivity.CurrentActivity.PackageManager.QueryIntentActivities(mIntent, 0).ToList<ResolveInfo>();
					foreach (ResolveInfo info in activities)
					{
						if (info.ActivityInfo.Name.Contains("facebook"))
						{
							ActivityInfo activity = info.ActivityInfo;
							ComponentName name = new ComponentName(activity.ApplicationInfo.PackageName, activity.Name);

							mIntent.AddCategory(Intent.CategoryLauncher);
							mIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ResetTaskIfNeeded);

							mIntent.SetComponent(name);
							NovaActivity.CurrentActivity.StartActivity(mIntent);
							ShowWaitClose();
							return;
						}
					}
					ShowWaitClose();
					NovaActivity.CurrentActivity.RunOnUiThread(() =>
					{
						ShowMessage("Tienes que instalar la aplicacción de Facebook para Android", "Facebook");
					});
				});
		}

		public static void CompartirTwitter(string Titulo, string Cuerpo)
		{
			ShowWait();
			ThreadPool.QueueUserWorkItem(
				delegate
				{
					Intent mIntent = new Intent(global::Android.Content.Intent.ActionSend);

					mIntent.SetType("text/plain");
					mIntent.PutExtra(Intent.ExtraText, Cuerpo);

					// Same flow as CompartirFacebook, except the class name must equal the Twitter
					// post activity exactly.
					List<ResolveInfo> activities = NovaActivity.CurrentActivity.PackageManager.QueryIntentActivities(mIntent, 0).ToList<ResolveInfo>();
					foreach (ResolveInfo info in activities)
					{
						if ("com.twitter.android.PostActivity".Equals(info.ActivityInfo.Name))
						{
							ActivityInfo activity = info.ActivityInfo;
							ComponentName name = new ComponentName(activity.ApplicationInfo.PackageName, activity.Name);

							mIntent.AddCategory(Intent.CategoryLauncher);
							mIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ResetTaskIfNeeded);

							mIntent.SetComponent(name);
							NovaActivity.CurrentActivity.StartActivity(mIntent);
							ShowWaitClose();
							return;
						}
					}
					ShowWaitClose();
					NovaActivity.CurrentActivity.RunOnUiThread(() =>
					{
						ShowMessage("Tienes que instalar la aplicacción de Twitter para Android", "Twitter");
					});
				});
		}

		/// <summary>
		/// Sleeps 500 ms on a pool thread, then shows or hides the keyboard on the UI thread for
		/// the given activity.
		/// </summary>
		public static void TecladoRetardado(bool Activado, global::Android.App.Activity activity)
		{
			ThreadPool.QueueUserWorkItem(
				delegate
				{
					Java.Lang.Thread.Sleep(500);

					NovaActivity.CurrentActivity.RunOnUiThread(() =>
					{
						Comun.TecladoVirtual(Activado, activity);
					});
				});
		}

		public static void TecladoVirtual(bool Activado, global::Android.App.Activity activity)
		{
			TecladoVirtual(Activado, activity, null);
		}

		/// <summary>
		/// Hiding uses input's window token, else the focused view's; with neither, nothing
		/// happens.
		/// </summary>
		public static void TecladoVirtual(bool Activado, global::Android.App.Activity activity, View input)
		{
			global::Android.Views.InputMethods.InputMethodManager mToggleKeyboard = activity.GetSystemService(Context.InputMethodService) as global::Android.Views.InputMethods.InputMethodManager;
			if (mToggleKeyboard != null)
			{
				if (!Activado)
				{
					if (input != null)
						mToggleKeyboard.HideSoftInputFromWindow(input.WindowToken, global::Android.Views.InputMethods.HideSoftInputFlags.None);
					else if (activity.CurrentFocus != null)
						mToggleKeyboard.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, global::Android.Views.InputMethods.HideSoftInputFlags.None);
				}
				else
				{
					// Showing sends a synthetic touch-up to the focused view; if that throws, for
					// instance with no focused view, it falls back to an implicit keyboard toggle.
					try
					{
						// Click sobre EditText para tener abierto el teclado
						activity.CurrentFocus.DispatchTouchEvent(MotionEvent.Obtain(1,1,MotionEventActions.Up,0,0,MetaKeyStates.AltOn));
					}
					catch
					{
						// Otro método para ver si lo abre
						mToggleKeyboard.ToggleSoftInput(global::Android.Views.InputMethods.ShowFlags.Implicit, global::Android.Views.InputMethods.HideSoftInputFlags.None);
					}
				}
			}
		}

	}
}
