// Trabajos 1, 2, 3 y 9 desde SplashActivity en el sustituto del teléfono contra el del servidor, y sus reglas: licencia, tienda y servidor caído.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using IxlaNex;
using NovaSmartPhone.Android;
using Xunit;

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// xUnit runs test classes that share the "Telefono" collection one after another rather than
	/// in parallel. The ServidorPruebas class fixture is built once for this class and reaches each
	/// test through the constructor.
	/// </summary>
	[Collection("Telefono")]
	public class TrabajosMenuTests : TelefonoPrueba, IClassFixture<ServidorPruebas>
	{
		/// <summary>
		/// Package-name prefix. The tests append the prueba number to it, for example "3", both to
		/// install that prueba's store package and to expect it in the market link.
		/// </summary>
		const string Licencia = "com.sellebex.android.NovaSmartPhone.licencia";

		public TrabajosMenuTests(ServidorPruebas Servidor) : base(Servidor) { }

		[Fact]
		public void EnlacesNovaAbrenElTestYNovasnRegistraLaLicencia()
		{
			// El Guid del primer test de colección de la primera prueba, como lo calcula el servidor, y la prueba 1.
			var Id = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("test:1:0:0")));
			// The link holds the Guid in "N" format (32 hex digits, no hyphens) followed by the
			// prueba number 1. The selector that opens must carry that same Id, and the 60000 ms
			// wait shows the screen dump as its failure message.
			Arranca("nova://" + Id.ToString("N") + "1");
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormBotonesSelector, 60000), Telefono.Pantalla());
			Assert.Equal(Id, FormBotonesSelector.CurrentSelector.Id);

			// A novasn link hands over a licence key. With "clave123" the expected result is the
			// "registro licencia" dialog reporting the key as not valid.
			Arranca("novasn://clave123");
			Assert.True(Telefono.EsperarHasta(() => Telefono.Dialogos.OfType<AlertDialog>().Any(d => d.Titulo == "registro licencia"), 60000), Telefono.Pantalla());
			Assert.Contains("\"clave123\" no es válida", Telefono.Pantalla());
		}

		[Fact]
		public void CambiarPruebaGuardaLaEleccionYRecargaElMenu()
		{
			Arranca();
			Pulsa("BtnPrueba");
			// Row 1 of the prueba list selects Permiso A. Its menu shows the random-questions
			// button disabled ([off]).
			Filas(1);
			Menu();
			Assert.Equal("Permiso A", Texto(Resource.Id.TituloMenu));
			Assert.Contains("BtnAleatorias \"preguntas aleatorias\" [off]", Telefono.Pantalla());

			// La elección queda guardada en el teléfono.
			Arranca();
			Assert.Equal("Permiso A", Texto(Resource.Id.TituloMenu));
		}

		[Fact]
		public void PruebaCompradaEnLaTiendaSeUsaYPideIdioma()
		{
			// Installing the package for prueba 3 stands for a store purchase. The licence text
			// and the buy list then show Permiso C as licensed, and tapping its row opens no
			// intent.
			Telefono.InstalarPaquete(Licencia + "3");
			Arranca();
			Assert.Contains("Permiso C", Texto(Resource.Id.Licencia));
			Assert.Contains("[2] \"Permiso C\" \"Con licencia\" {comprar_ok}", Pulsa("BtnComprar"));
			Telefono.Fila(2);
			Assert.Empty(Telefono.Intents);
			Telefono.Atras();
			Menu();

			Pulsa("BtnPrueba");
			Telefono.Fila(2);
			// Choosing the bought prueba passes through FormSeleccionIdioma before the menu. Row 1
			// is picked there, and the menu title becomes Permiso C.
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormSeleccionIdioma, 60000), Telefono.Pantalla());
			Assert.Contains("English", Telefono.Pantalla());
			Telefono.Fila(1);
			Menu();
			Assert.Equal("Permiso C", Texto(Resource.Id.TituloMenu));
			Assert.Contains("pruebas adquiridas por pago seguro", Pulsa("AyuRegistrar"));
		}

		[Fact]
		public void CompartirLaAppDesdeElMenu()
		{
			Arranca();
			// The share intent must be SEND text/plain with the app name as subject and a body
			// starting with CompartirCuerpo. The Twitter button must end in a dialog asking to
			// install the app.
			Assert.Contains("SEND text/plain SUBJECT=\"Nova SmartPhone\" TEXT=\"" + IxlaNex.Utils.Literales.CompartirCuerpo, Pulsa("BtlCompartir"));
			Assert.Contains("-- dialogo: Twitter | Tienes que instalar", Pulsa("BtlTwitter"));
		}

		[Fact]
		public void PruebaYFilaDeTiendaSinLicenciaSeRechazan()
		{
			Arranca();
			Pulsa("BtnPrueba");
			// Without the package, row 2 is refused. After Atras the stack is still FormMain over
			// FormSeleccionPrueba, so the refusal opened no new screen.
			Assert.Contains("No puedes realizar esta acción, necesitas licencia", Filas(2));
			Telefono.Atras();
			Assert.Equal(new[] { "FormMain", "FormSeleccionPrueba" }, Telefono.Pila);
			Telefono.Atras();
			Menu();
			Assert.Equal("Permiso B", Texto(Resource.Id.TituloMenu));

			Pulsa("BtnComprar");
			// In the buy list, row 0 opens no intent, while row 2 opens the market details page
			// for prueba 3's package. Nothing is installed, so the licence text still lacks
			// Permiso C.
			Telefono.Fila(0);
			Assert.Empty(Telefono.Intents);
			Assert.Contains("intent: android.intent.action.VIEW market://details?id=" + Licencia + "3", Filas(2));
			Menu();
			Assert.DoesNotContain("Permiso C", Texto(Resource.Id.Licencia));
		}

		[Fact]
		public void ColeccionUnicaSinLicenciaNoSeAbreSola()
		{
			// La prueba guardada es una sin licencia con una sola colección.
			string Datos = Path.Combine(Carpeta, "datos", "com.ixlanex.novasmartphone");
			Directory.CreateDirectory(Datos);
			// The preferences line has tab-separated fields i, idPrueba and 3. The app therefore
			// starts with prueba 3 stored even though its package is absent.
			File.WriteAllText(Path.Combine(Datos, "preferencias.txt"), "i\tidPrueba\t3\n");
			Arranca();
			Assert.Equal("Permiso C", Texto(Resource.Id.TituloMenu));
			Assert.Contains("[0] \"Tacógrafo\"", Pulsa("BtnColeccion"));
			Assert.Contains("No puedes realizar esta acción, necesitas licencia", Filas(0));
			// The stack stays at FormSelector, so the only collection was listed but not opened on
			// its own.
			Assert.Equal(new[] { "FormMain", "FormSelector" }, Telefono.Pila);
		}

		[Fact]
		public void ServidorCaidoAlArrancarLoDice()
		{
			// Port 1 on loopback makes the first start show the no-connection message and leave
			// the collection button disabled.
			BaseWS.ServidorHost = "127.0.0.1:1";
			Arranca();
			Assert.Contains("No hay conexión con el servidor, inténtalo más tarde", Telefono.Pantalla());
			Assert.Contains("BtnColeccion \"test de colección\" [off]", Telefono.Pantalla());

			// Con los tests descargados arranca offline con lo guardado y un solo aviso.
			Servidor.Usa();
			Arranca();
			Pulsa("BtnDescarga", "Aceptar");
			Assert.True(Telefono.EsperarHasta(() => Texto(Resource.Id.TextoDescarga).EndsWith("Permiso B"), 60000), Telefono.Pantalla());
			BaseWS.ServidorHost = "127.0.0.1:1";
			Arranca();
			Assert.Equal("offline", Texto(Resource.Id.TextOnOff));
			Assert.Equal("Permiso B", Texto(Resource.Id.TituloMenu));
			// Comparing against a one-element array checks that exactly one toast appeared, not
			// merely that the text is somewhere in the list.
			lock (Telefono.Toasts) Assert.Equal(new[] { "No hay conexión con el servidor\nEstás en modo offline" }, Telefono.Toasts);
		}
	}
}
