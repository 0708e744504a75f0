// Ayuda de las pruebas de trabajos: un teléfono nuevo por prueba, arranque hasta el menú y lectura de la pantalla.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using NovaSmartPhone.Android;
using Xunit;

namespace NovaSmartPhone.Tests
{
	public abstract class TelefonoPrueba : IDisposable
	{
		protected readonly string Carpeta = Path.Combine(Path.GetTempPath(), "nova-dispositivo-" + Guid.NewGuid().ToString("N"));

		protected readonly ServidorPruebas Servidor;

		protected TelefonoPrueba(ServidorPruebas Servidor)
		{
			this.Servidor = Servidor;
			Servidor.Usa();
			Environment.SetEnvironmentVariable("NOVA_DISPOSITIVO", Carpeta);
		}

		public void Dispose()
		{
			Telefono.Apagar();
			lock (Telefono.Instalados) Telefono.Instalados.Clear();
			try { Directory.Delete(Carpeta, true); } catch { }
		}

		/// <summary>Arranca la app (o abre el enlace) y espera al menú sin la espera de carga.</summary>
		protected static void Arranca(string Enlace = null)
		{
			Telefono.Arrancar(typeof(SplashActivity), Enlace);
			if (Enlace == null) Menu();
		}

		protected static void Menu()
		{
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormMain && !Telefono.Dialogos.Any(d => d is ProgressDialog), 60000), Telefono.Pantalla());
			Telefono.Esperar();
		}

		protected static T Vista<T>(int Id) where T : global::Android.Views.View
		{
			return Telefono.Ejecuta(() => Telefono.Actividad.FindViewById<T>(Id));
		}

		protected static string Texto(int Id)
		{
			return Vista<TextView>(Id).Text;
		}

		/// <summary>Pulsa cada vista o botón por id o texto, en orden, y devuelve la pantalla.</summary>
		protected static string Pulsa(params string[] Que)
		{
			foreach (var q in Que) Telefono.Pulsar(q);
			return Telefono.Pantalla();
		}

		/// <summary>Elige filas, en orden, de la lista en pantalla.</summary>
		protected static string Filas(params int[] n)
		{
			foreach (var i in n) Telefono.Fila(i);
			return Telefono.Pantalla();
		}

		/// <summary>Cierra los diálogos abiertos (aviso de primera vez del modo).</summary>
		protected static void CierraDialogos()
		{
			while (Telefono.Dialogos.Any()) Telefono.Atras();
		}
	}
}
