// Trabajos 10 a 17 desde el arranque de la app en el sustituto del teléfono contra el sustituto del servidor: estadística, licencia, descarga, modo offline, login, tamaños, cambio de servidor y ayudas; y sus caminos de error.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using NovaSmartPhone.Android;
using Xunit;

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// The "Telefono" collection keeps these tests from running at the same time as the other phone
	/// tests, and the class fixture shares one server across them.
	/// </summary>
	[Collection("Telefono")]
	public class TrabajosHerramientasTests : TelefonoPrueba, IClassFixture<ServidorPruebas>
	{
		public TrabajosHerramientasTests(ServidorPruebas Servidor) : base(Servidor) { }

		static string Dialogo()
		{
			var d = Telefono.Dialogos.OfType<AlertDialog>().LastOrDefault();
			// The newest AlertDialog as "title | message", falling back to the texts of its view
			// when it has no message. It returns null when no dialog is open, which the tests use
			// to mean "no dialog".
			return d == null ? null : d.Titulo + " | " + (d.Mensaje ?? Telefono.Textos(d.Vista));
		}

		static bool Toast(string Texto)
		{
			// Polls through EsperarHasta until some toast contains the text, reading the list
			// under its lock.
			return Telefono.EsperarHasta(() => { lock (Telefono.Toasts) return Telefono.Toasts.Any(t => t.Contains(Texto)); });
		}

		// Las credenciales que una sesión anterior dejó en las preferencias del teléfono.
		void Credenciales(string Autoescuela, string Usuario, string Password)
		{
			string Datos = Path.Combine(Carpeta, "datos", "com.ixlanex.novasmartphone");
			Directory.CreateDirectory(Datos);
			// Writes the app's preferences file in the device folder before Arranca, one "s", key,
			// value line per setting, separated by tabs.
			File.WriteAllText(Path.Combine(Datos, "preferencias.txt"), "s\tLoginAutoescuela\t" + Autoescuela + "\ns\tLoginUsuario\t" + Usuario + "\ns\tLoginPassword\t" + Password + "\n");
		}

		static void Descarga(string Mensaje)
		{
			Telefono.Pulsar("BtnDescarga");
			// The confirmation dialog names the selected prueba before the download starts.
			Assert.StartsWith("descargar tests | ¿Estás seguro de descargar los test de \"Permiso B\"", Dialogo());
			Telefono.Pulsar("Aceptar");
			Assert.True(Toast(Mensaje), Telefono.Pantalla());
			Telefono.Esperar();
		}

		static void AbreTestColeccion()
		{
			Telefono.Pulsar("BtnColeccion");
			// The first row twice: a collection, then its first test.
			Telefono.Fila(0);
			Telefono.Fila(0);
			Telefono.Pulsar("BtnHacerModoExamen");
			// Waits until the test screen shows a question.
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormTest && Texto(Resource.Id.TxtPregunta) != ""), Telefono.Pantalla());
		}

		[Fact]
		public void Estadistica()
		{
			Arranca();
			Telefono.Pulsar("BtlEstadistica");
			Assert.True(Telefono.EsperarHasta(() => Telefono.Pantalla().Contains("Tests realizados")), Telefono.Pantalla());
			string Pantalla = Telefono.Pantalla();
			// The statistics page is loaded from the fixture's host on the production path.
			Assert.Contains("WebView \"http://" + Servidor.Host + "/produccion/Estadistica.aspx?DeviceId=", Pantalla);
			Assert.Contains("&idPrueba=1", Pantalla);
			Assert.Contains(" : EstadísticaPermiso B\\nTests realizados: 0.", Pantalla);
			Telefono.Atras();
			// Going back leaves only the menu.
			Assert.Equal(new[] { "FormMain" }, Telefono.Pila);
		}

		[Fact]
		public void RegistroLicenciaRechazado()
		{
			Arranca();
			Telefono.Pulsar("BtnRegistrar");
			Assert.StartsWith("registro licencia | Escriba la licencia en minúsculas", Dialogo());
			Telefono.Escribir("abc-123");
			Telefono.Pulsar("Aceptar");
			Assert.True(Telefono.EsperarHasta(() => Dialogo() != null && Dialogo().Contains("no es válida")), Telefono.Pantalla());
			// The typed key is echoed in lowercase, as written.
			Assert.StartsWith("registro licencia | La licencia \"abc-123\" no es válida", Dialogo());
			Assert.DoesNotContain("Licencia registrada con éxito", Telefono.Toasts);

			// Con un enlace novasn: la app registra la clave al llegar al menú.
			Telefono.Apagar();
			// After a shutdown, the app starts from a novasn link and registers its key on
			// reaching the menu.
			Arranca("novasn://clave-xyz");
			Assert.True(Telefono.EsperarHasta(() => Dialogo() != null && Dialogo().Contains("clave-xyz")), Telefono.Pantalla());
			Assert.StartsWith("registro licencia | La licencia \"clave-xyz\" no es válida", Dialogo());
		}

		[Fact]
		public void DescargaParaTrabajarOffline()
		{
			Arranca();
			Assert.EndsWith("Ninguna", Texto(Resource.Id.TextoDescarga));
			Descarga("La descarga se completó con éxito");
			var Progreso = Vista<ProgressBar>(Resource.Id.progressDescarga);
			// A finished download leaves the bar full and above zero.
			Assert.True(Progreso.Progress > 0 && Progreso.Progress == Progreso.Max);
			Assert.StartsWith("pruebas descargadas:", Texto(Resource.Id.TextoDescarga));
			Assert.EndsWith("Permiso B", Texto(Resource.Id.TextoDescarga));
			Assert.Contains("BtnDescarga \"descargar tests\"", Telefono.Pantalla());
		}

		[Fact]
		public void ModoOfflineConLaCopiaDescargada()
		{
			Arranca();
			Descarga("La descarga se completó con éxito");
			Telefono.Pulsar("BtlOnOff");
			// Waits for both the offline label and the disabled register button.
			Assert.True(Telefono.EsperarHasta(() => Texto(Resource.Id.TextOnOff) == "offline" && Vista<Button>(Resource.Id.BtnRegistrar).Enabled == false));
			Assert.False(Vista<Button>(Resource.Id.BtnAleatorias).Enabled);
			Assert.False(Vista<Button>(Resource.Id.BtnDescarga).Enabled);
			Assert.Equal("Permiso B", Texto(Resource.Id.TituloMenu));

			// Un test de colección sale de lo descargado; el resultado queda pendiente de envío.
			AbreTestColeccion();
			Assert.Equal("¿Qué indica esta señal?", Texto(Resource.Id.TxtPregunta));
			// Closes the dialog that opens with the test, as CierraDialogos does.
			Telefono.Atras();
			Telefono.Pulsar("BtnRespuesta1");
			Telefono.Pulsar("BtnFinalizar");
			// One of three answered, so 2 are still blank.
			Assert.StartsWith("¿Finalizar test? | Aún quedan 2 preguntas sin contestar", Dialogo());
			Telefono.Pulsar("Aceptar");
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormResumen), Telefono.Pantalla());
			Assert.Equal("Suspenso", Texto(Resource.Id.TextViewTexto));
			// The offline result waits in storage to be sent.
			Assert.NotEqual("", IxlaNex.RalnoDex.NucleoStorage.Read("TestFinalizadoPendientes", ""));
			Assert.Empty(Telefono.Errores);
		}

		[Fact]
		public void LoginConCredencialesGuardadas()
		{
			Credenciales("AE01", "ana", "1234");
			Arranca();
			Assert.True(Toast("Conectado en la autoescuela :\nAE01"), Telefono.Pantalla());
			// The login loads the school's customisation and asks for a restart.
			Assert.True(Telefono.EsperarHasta(() => Dialogo() == "Reinicio | Se ha cargado la personalización de Autoescuela, es necesario reiniciar la aplicación"), Telefono.Pantalla());
			Assert.Contains("Autoescuela :</b> AE01", FormMain.CurrentRalnoDex.TextoLicencia);
			Assert.True(File.Exists(Path.Combine(Telefono.CarpetaFicheros, "logo_autoescuela.png")));
			// Las credenciales se borran tras usarlas.
			Assert.Contains("s\tLoginPassword\t\n", File.ReadAllText(Path.Combine(Telefono.CarpetaDatosApp, "preferencias.txt")).Replace("\r", ""));

			var Anterior = Telefono.Actividad;
			// Accepting restarts the app into a new FormMain, left alone on the stack.
			Telefono.Pulsar("Aceptar");
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad is FormMain && Telefono.Actividad != Anterior && !Telefono.Dialogos.Any(d => d is ProgressDialog)), Telefono.Pantalla());
			Assert.Equal(new[] { "FormMain" }, Telefono.Pila);
		}

		[Fact]
		public void TamanoDeTextoEImagenGuardadosYUsadosEnElTest()
		{
			Arranca();
			Telefono.Pulsar("FuenteTextoG");
			Telefono.Pulsar("TamanoImageP");
			// Shuts down so the next start reads the saved choices.
			Telefono.Apagar();

			Arranca();
			Assert.True(Vista<RadioButton>(Resource.Id.FuenteTextoG).Checked);
			Assert.False(Vista<RadioButton>(Resource.Id.FuenteTextoM).Checked);
			Assert.True(Vista<RadioButton>(Resource.Id.TamanoImageP).Checked);
			AbreTestColeccion();
			// Grande: 200 px de diseño (333 en esta pantalla, en décimas); pequeña: 117 px de alto.
			Assert.Equal(33.3f, Vista<TextView>(Resource.Id.TxtPregunta).TextSize, 3);
			Assert.Equal(33.3f, Vista<TextView>(Resource.Id.Respuesta1).TextSize, 3);
			var Imagen = Vista<ImageView>(Resource.Id.Imagen0).LayoutParameters;
			Assert.Equal(195, Imagen.Height);
			Assert.Equal(260, Imagen.Width);
		}

		[Fact]
		public void CambioDeServidorConDiezToques()
		{
			Arranca();
			var Anterior = Telefono.Actividad;
			// Diez toques seguidos, dentro de los 5 s de la ventana que abre el primero.
			Telefono.Ejecuta(() => { for (int i = 0; i < 10; i++) Telefono.Actividad.FindViewById(Resource.Id.BtnModoConexion).PerformClick(); });
			// The server change restarts into a new FormMain, allowing up to 60 seconds.
			Assert.True(Telefono.EsperarHasta(() => Telefono.Actividad != Anterior && Telefono.Actividad is FormMain && !Telefono.Dialogos.Any(d => d is ProgressDialog), 60000), Telefono.Pantalla());
			Telefono.Esperar();
			Assert.Equal(new[] { "FormMain" }, Telefono.Pila);
			Assert.Equal("Modo de conexión (preprod.)", Texto(Resource.Id.BtnModoConexion));
			Assert.Equal("online", Texto(Resource.Id.TextOnOff));
			Assert.Equal("Permiso B", Texto(Resource.Id.TituloMenu));
			Assert.Null(Dialogo());
			Telefono.PulsarLargo("TxtAcercaDe");
			// The about dialog now shows the preproduccion path.
			Assert.StartsWith("Nova SmartPhone | http://" + Servidor.Host + "/preproduccion\n1.0\n", Dialogo());
		}

		[Fact]
		public void AyudasLicenciaContactoYWeb()
		{
			Arranca();
			Telefono.Pulsar("AyuRepaso");
			Assert.StartsWith("test de repaso | Tienes la oportunidad de repasar", Dialogo());
			Telefono.Atras();
			Telefono.Pulsar("AyuRegistrar");
			Assert.Equal("información licencia | Sin licencia: versión de demostración", Dialogo());
			Telefono.Atras();
			Telefono.PulsarLargo("TxtAcercaDe");
			Assert.StartsWith("Nova SmartPhone | http://" + Servidor.Host + "/produccion\n1.0\n", Dialogo());
			Telefono.Atras();
			Telefono.Pulsar("BtnContactar");
			Telefono.Pulsar("BtnWeb");
			var Enviados = Telefono.Intents.Select(i => i.ToString()).ToList();
			// Contacto opens a chooser with that subject, and Web opens the fixture's /web
			// address.
			Assert.Contains(Enviados, i => i.Contains("CHOOSER") && i.Contains("SUBJECT=\"Contacto\""));
			Assert.Contains(Enviados, i => i.Contains("VIEW http://" + Servidor.Host + "/web"));
		}

		// Caminos de error de los trabajos anteriores.

		[Fact]
		public void LicenciaVaciaSeIgnora()
		{
			Arranca();
			Telefono.Pulsar("BtnRegistrar");
			Telefono.Escribir("   ");
			Telefono.Pulsar("Aceptar");
			Assert.Null(Dialogo());
			// A key that is only spaces opens no dialog at all.
			Assert.Empty(Telefono.Dialogos);
		}

		[Fact]
		public void OfflineSinNadaDescargado()
		{
			Arranca();
			Telefono.Pulsar("BtlOnOff");
			Assert.True(Telefono.EsperarHasta(() => Dialogo() != null), Telefono.Pantalla());
			Assert.Equal("Nova SmartPhone | No hay tests descargados para trabajar offline", Dialogo());
			// El núcleo vuelve a online y el interruptor lo muestra.
			Assert.Equal("online", Texto(Resource.Id.TextOnOff));
			// The toggle stays online because there is nothing downloaded to work from.
			Assert.True(FormMain.CurrentRalnoDex.OnLine);

			// El aviso no vuelve en el siguiente refresco del menú, que cuenta la pregunta fallada.
			CierraDialogos();
			AbreTestColeccion();
			CierraDialogos();
			// Answers one question, finishes, accepts, then taps Finalizar again before going back
			// to the menu.
			Pulsa("BtnRespuesta1", "BtnFinalizar", "Aceptar", "BtnFinalizar");
			Menu();
			Assert.Null(Dialogo());
			// The one wrong answer shows up as a missed question.
			Assert.Equal("Hay 1 pregunta fallada", Texto(Resource.Id.nErrores));
		}

		[Fact]
		public void DescargaCortada()
		{
			Arranca();
			// El servidor cae tras el primer test descargado.
			bool Cortar = true;
			FormMain.CurrentRalnoDex.DescargaTest.EventoProgreso += (s, e) =>
			{
				// Stops the server once progress reaches 4. The Cortar flag keeps the retry below
				// from stopping it again.
				if (Cortar && FormMain.CurrentRalnoDex.DescargaTest.Progreso >= 4)
					Servidor.Para();
			};
			try
			{
				Descarga("Descarga interrumpida");
			}
			finally
			{
				Cortar = false;
				Servidor.Arranca();
			}
			// A cut download leaves nothing recorded as downloaded.
			Assert.EndsWith("Ninguna", Texto(Resource.Id.TextoDescarga));
			// Con el servidor de vuelta, la descarga se puede repetir.
			Servidor.Usa();
			Descarga("La descarga se completó con éxito");
			Assert.EndsWith("Permiso B", Texto(Resource.Id.TextoDescarga));
		}

		[Fact]
		public void LoginConContrasenaErronea()
		{
			Credenciales("AE02", "marta", "mal");
			Arranca();
			Assert.True(Toast("La contraseña no es correcta"), Telefono.Pantalla());
			// A wrong password leaves no login data, and the licence help still shows the demo
			// text.
			Assert.Null(FormMain.CurrentRalnoDex.mDatosLogin);
			Telefono.Pulsar("AyuRegistrar");
			Assert.Equal("información licencia | Sin licencia: versión de demostración", Dialogo());
		}
	}
}
