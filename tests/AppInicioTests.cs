// Prueba de arranque de la app en el sustituto del teléfono (stubs/Android) contra el sustituto del servidor: de SplashActivity al menú principal lleno desde el servidor.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Widget;
using NovaSmartPhone.Android;
using Xunit;

namespace NovaSmartPhone.Tests
{
	[Collection("Telefono")]
	public class AppInicioTests : TelefonoPrueba, IClassFixture<ServidorPruebas>
	{
		public AppInicioTests(ServidorPruebas Servidor) : base(Servidor) { }

		[Fact]
		public void ArrancaDesdeSplashHastaElMenuPrincipalLleno()
		{
			Arranca();
			string Pantalla = Telefono.Pantalla();

			// SplashActivity es NoHistory: sólo queda el menú.
			Assert.Equal(new[] { "FormMain" }, Telefono.Pila);
			Assert.Empty(Telefono.Errores);

			// La prueba por defecto es la primera del fichero de datos del servidor.
			string Datos = File.ReadAllText(Path.Combine(ServidorPruebas.Raiz(), "stubs", "Servidor", "Datos.json"));
			string Primera = Regex.Match(Datos, "\"Pruebas\"\\s*:\\s*\\[\\s*\\{\\s*\"Id\"\\s*:\\s*\\d+\\s*,\\s*\"Nombre\"\\s*:\\s*\"([^\"]+)\"").Groups[1].Value;
			Assert.NotEqual("", Primera);
			Assert.Equal(Primera, Vista<TextView>(Resource.Id.TituloMenu).Text);
			Assert.Contains(Primera, Vista<TextView>(Resource.Id.Licencia).Text);
			Assert.Equal(FormMain.CurrentRalnoDex.nErrores, Vista<TextView>(Resource.Id.nErrores).Text);
			Assert.StartsWith("pruebas descargadas", Vista<TextView>(Resource.Id.TextoDescarga).Text);
			Assert.Equal("online", Vista<TextView>(Resource.Id.TextOnOff).Text);

			// Botones según el estado que dio el servidor.
			Assert.True(Vista<Button>(Resource.Id.BtnPrueba).Enabled);
			Assert.True(Vista<Button>(Resource.Id.BtnColeccion).Enabled);
			Assert.Equal(FormMain.CurrentRalnoDex.BotonAleatorias, Vista<Button>(Resource.Id.BtnAleatorias).Enabled);
			Assert.Equal(FormMain.CurrentRalnoDex.HayErrores, Vista<Button>(Resource.Id.BtnErrores).Enabled);
			Assert.True(Vista<Button>(Resource.Id.BtnRepaso).Enabled);
			Assert.True(Vista<Button>(Resource.Id.BtnRegistrar).Enabled);
			Assert.Contains("TituloMenu \"" + Primera + "\"", Pantalla);

			// Con una notificación en el servidor, el arranque la muestra una sola vez, con su texto.
			string Copia = Path.Combine(Carpeta, "Datos.json");
			File.WriteAllText(Copia, Regex.Replace(Datos, "\"Notificacion\"[^}]*}", "\"Notificacion\": { \"Accion\": \"Mensaje\", \"Texto\": \"Nueva colección\" }"));
			Servidor.Para();
			Environment.SetEnvironmentVariable("NOVA_DATOS", Copia);
			try { Servidor.Arranca(); } finally { Environment.SetEnvironmentVariable("NOVA_DATOS", null); }
			Arranca();
			Thread.Sleep(3000);
			Telefono.Esperar();
			Assert.Equal(new[] { "Nova SmartPhone | Nueva colección" }, Telefono.Dialogos.OfType<AlertDialog>().Select(d => d.Titulo + " | " + d.Mensaje));
		}
	}
}
