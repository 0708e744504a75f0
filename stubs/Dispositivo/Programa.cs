// Stand-in host: starts the app's launcher (SplashActivity) on the device stand-in and takes typed commands on standard input, printing the screen after each.
using System;
using System.Threading;
using Android.App;

namespace Dispositivo
{
	public static class Programa
	{
		private const string Ayuda = "tap X | long X | row N | type TEXTO | button X | back | swipe left|right | open nova://ID | open novasn://CLAVE | wait [ms] | screen | quit";

		/// <summary>An optional argument is a link to start with instead of the launcher.</summary>
		public static int Main(string[] args)
		{
			Telefono.Arrancar(typeof(NovaSmartPhone.Android.SplashActivity), args.Length > 0 ? args[0] : null);
			Console.Write(Telefono.Pantalla());
			string linea;
			while ((linea = Console.ReadLine()) != null)
			{
				linea = linea.Trim();
				if (linea == "") continue;
				int i = linea.IndexOf(' ');
				string orden = i < 0 ? linea : linea.Substring(0, i), arg = i < 0 ? "" : linea.Substring(i + 1).Trim();
				try
				{
					string r;
					switch (orden)
					{
						case "tap": case "button": r = Telefono.Pulsar(arg); break;
						case "long": r = Telefono.PulsarLargo(arg); break;
						case "row": r = Telefono.Fila(int.Parse(arg)); break;
						case "type": r = Telefono.Escribir(arg); break;
						case "back": r = Telefono.Atras(); break;
						case "swipe": r = Telefono.Deslizar(arg != "right"); break;
						case "open": r = Telefono.AbrirEnlace(arg); break;
						case "wait":
							Thread.Sleep(arg == "" ? 1000 : int.Parse(arg));
							r = Telefono.Esperar() ? "esperado" : "sigue ocupado";
							break;
						case "screen": r = "pantalla"; break;
						case "quit": Telefono.Apagar(); return 0;
						default: r = Ayuda; break;
					}
					Console.WriteLine("> " + r);
				}
				catch (Exception e)
				{
					Console.WriteLine("! " + (e.InnerException ?? e).Message);
				}
				Console.Write(Telefono.Pantalla());
			}
			Telefono.Apagar();
			return 0;
		}
	}
}
