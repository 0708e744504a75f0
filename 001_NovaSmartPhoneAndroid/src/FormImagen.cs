/*
 * Shows a question's image full screen and closes on a tap. Here the "Posicion" extra is 1-based.
 * The zoom image URL is loaded through ImagenWeb. If that reports no image and the question has a
 * photo, the cached bytes of the normal image URL are decoded instead. Orientation and keyboard
 * changes are declared as handled, so rotating does not recreate the activity.
 */
using Android.App;
using Android.Content;
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.Res;
using Android.Provider;
using Android.Util;

using IxlaNex;

namespace NovaSmartPhone.Android
{
	[Activity (Label = "Nova SmartPhone", NoHistory = true, ConfigurationChanges=global::Android.Content.PM.ConfigChanges.Orientation|global::Android.Content.PM.ConfigChanges.KeyboardHidden)]	
	public class FormImagen : NovaActivity
	{
		private ImagenWeb mImagenWeb;

		protected override void OnCreate (Bundle bundle)
		{
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

			base.OnCreate (bundle);

			int intPosicion = Intent.Extras.GetInt ("Posicion");
			Pregunta mPregunta = FormTest.CurrentTest.Preguntas[intPosicion-1];

			mImagenWeb = new ImagenWeb (this, mPregunta.UrlImagenZoom);

			if (!mImagenWeb.ImagenCargada && mPregunta.Foto != Guid.Empty) {
				byte[] imagen = CacheWeb.Dame (mPregunta.UrlImagen);
				if (imagen != null)
					mImagenWeb.SetImageBitmap (Comun.decodeImage (imagen));
			}

			mImagenWeb.Click += ((object sender, EventArgs e) => {					
				Finish();
			});

			Comun.ShowToast ("Gira la pantalla para ver a pantalla completa");

			SetContentView (mImagenWeb);

			AddReciclar((ImageView)mImagenWeb);
		}

		public override void OnConfigurationChanged (Configuration newConfig) 
		{
			base.OnConfigurationChanged (newConfig );
		}

		protected override void OnDestroy ()
		{					
			// The image is recycled before base teardown, and the rotation hint toast is cancelled
			// last.
			mImagenWeb.Reciclar ();
			base.OnDestroy ();

			Comun.CancelToast ();
		}
	}  
}
