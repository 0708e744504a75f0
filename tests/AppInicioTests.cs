// Prueba de arranque de la app en el sustituto del teléfono (stubs/Android) contra el sustituto del servidor: de SplashActivity al menú principal lleno desde el servidor.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Widget;
using NovaSmartPhone.Android;
using Xunit;

namespace NovaSmartPhone.Tests
{
	[Collection("Telefono")]
	public class AppInicioTests : IClassFixture<ServidorPruebas>, IDisposable
	{
		readonly string Carpeta = Path.Combine(Path.GetTempPath(), "nova-dispositivo-" + Guid.NewGuid().ToString("N"));

		public AppInicioTests(ServidorPruebas Servidor)
		{
			Servidor.Usa();
			// Un teléfono nuevo en una carpeta propia: sin preferencias ni ficheros de antes.
			Environment.SetEnvironmentVariable("NOVA_DISPOSITIVO", Carpeta);
		}

		public void Dispose()
		{
			Telefono.Apagar();
			try { Directory.Delete(Carpeta, true); } catch { }
		}

		static T Vista<T>(int Id) where T : global::Android.Views.View
		{
			return Telefono.Ejecuta(() => Telefono.Actividad.FindViewById<T>(Id));
		}

		[Fact]
		public void ArrancaDesdeSplashHastaElMenuPrincipalLleno()
		{
			Telefono.Arrancar(typeof(SplashActivity));
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormMain && !Telefono.Dialogos.Any(d => d is ProgressDialog), 60000), Telefono.Pantalla());
			Telefono.Esperar();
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
		}
	}
}
