using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace NovaSmartPhone.Android
{
	/// <summary>
	/// ImageView that shows the picture of a URL, or bytes already at hand, through CacheWeb.
	/// Given or cached bytes are shown at once, so ImagenCargada can be read right after the
	/// constructor; a download is shown when it arrives.
	/// </summary>
	public class ImagenWeb : ImageView
	{
		private Bitmap mBitmap;
		private bool Reciclada = false;

		public bool ImagenCargada { get; private set; }

		public ImagenWeb(Context Context, string Url)
			: this(Context, Url, null)
		{
		}

		public ImagenWeb(Context Context, string Url, byte[] Data)
			: base(Context)
		{
			// Sin foto no hay nada que cargar
			if (string.IsNullOrEmpty(Url))
				return;

			CacheWeb mCacheWeb = new CacheWeb();
			mCacheWeb.DatosCargados += CacheWeb_DatosCargados;
			mCacheWeb.Carga(Url, Data);
		}

		private void CacheWeb_DatosCargados(object sender, EventArgs e)
		{
			// The bytes come as sender; a download may end on another thread.
			byte[] Data = (byte[])sender;
			Activity mActivity = Context as Activity;
			if (mActivity != null)
				mActivity.RunOnUiThread(() => MuestraImagen(Data));
			else
				MuestraImagen(Data);
		}

		private void MuestraImagen(byte[] Data)
		{
			// A picture that arrives after Reciclar is not shown.
			if (Reciclada)
				return;

			Bitmap Anterior = mBitmap;
			mBitmap = Comun.decodeImage(Data);
			SetImageBitmap(mBitmap);
			ImagenCargada = (mBitmap != null);
			if (Anterior != null)
				Anterior.Recycle();
		}

		/// <summary>
		/// Frees the picture; the view shows nothing after it. Calling it again does nothing.
		/// </summary>
		public void Reciclar()
		{
			Reciclada = true;
			ImagenCargada = false;
			if (mBitmap != null)
			{
				SetImageBitmap(null);
				mBitmap.Recycle();
				mBitmap = null;
			}
		}
	}
}
