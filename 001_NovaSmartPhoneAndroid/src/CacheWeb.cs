/*
 * Loads image bytes by URL through a static dictionary shared by every instance: supplied bytes
 * are cached and returned at once, a cached URL is served from memory, and other URLs are
 * downloaded asynchronously and added on completion. Results arrive through DatosCargados with the
 * byte array as sender.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace NovaSmartPhone.Android
{
	public class CacheWeb
	{
		private string Url;
		private static bool FlagBloqueo = false;
		private static Dictionary<string, byte[]> CacheImagenes = new Dictionary<string, byte[]>();

		public event EventHandler DatosCargados;

		public void Carga(string Url)
		{
			Carga(Url, null);
		}

		public void Carga(string Url, byte[] Data)
		{
			// The download handler reads this field to decide the cache key.
			this.Url = Url;

			if (Data != null && Data.Length > 0)
			{
				if (!CacheImagenes.ContainsKey(Url))
					CacheImagenes.Add(Url, Data);

				if (DatosCargados != null)
					DatosCargados(Data, new EventArgs());
			}
			else
			{
				WebClient web = new WebClient();
				web.DownloadDataCompleted += new DownloadDataCompletedEventHandler(web_DownloadDataCompleted);

				if (!CacheImagenes.ContainsKey(Url))
					web.DownloadDataAsync(new Uri(Url));
				else if (DatosCargados != null)
					DatosCargados(CacheImagenes[Url], new EventArgs());
			}
		}

		public static byte[] Dame(string Url)
		{
			if (CacheImagenes.ContainsKey(Url))
				return CacheImagenes[Url];
			else
				return null;
		}

		public static void BorrarCache()
		{
			CacheImagenes.Clear();

			GC.Collect();
		}

		void web_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
		{
			if (e.Error == null && e.Result.Length > 0)
			{
				if (!CacheImagenes.ContainsKey(Url))
				{
					try
					{
						DateTime Inicio = DateTime.Now;
						// Spins without sleeping while the flag is held, giving up after five
						// seconds; the key is checked again once the flag is taken.
						while (FlagBloqueo)
						{
							if (DateTime.Now - Inicio > TimeSpan.FromSeconds(5))
								break;
						}
						FlagBloqueo = true;
						if (!CacheImagenes.ContainsKey(Url))
							CacheImagenes.Add(Url, e.Result);
					}
					finally
					{
						FlagBloqueo = false;
					}
				}
				if (DatosCargados != null)
					DatosCargados(e.Result, new EventArgs());
			}
		}
	}
}
