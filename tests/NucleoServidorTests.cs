// Pruebas del núcleo contra el sustituto del servidor back-end (stubs/Servidor) en marcha: un test por trabajo del núcleo.
using System;
using System.Linq;
using System.Net;
using System.Threading;
using IxlaNex;
using Xunit;

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// xUnit builds a new instance for each test and shares one ServidorPruebas fixture across the
	/// class, so every test gets an empty AlmacenCarpeta but talks to the same running server.
	/// </summary>
	public class NucleoServidorTests : IClassFixture<ServidorPruebas>
	{
		readonly ServidorPruebas Servidor;
		readonly AlmacenCarpeta Almacen = new AlmacenCarpeta();

		public NucleoServidorTests(ServidorPruebas Servidor)
		{
			this.Servidor = Servidor;
			// Resets the static BaseWS host to this fixture and clears Preproduccion and
			// Prerelease, because those settings outlive each test and other tests change them.
			Servidor.Usa();
		}

		/// <summary>
		/// Suscribe, lanza la carga y espera al evento (llega desde el hilo del cliente SOAP).
		/// </summary>
		static void Espera(Action<EventHandler> Suscribe, Action Carga)
		{
			var Hecho = new ManualResetEvent(false);
			// The handler is attached before Carga runs, so an event raised quickly, even
			// synchronously, is still caught. The event arrives on another thread, hence the
			// ManualResetEvent.
			Suscribe((s, e) => Hecho.Set());
			Carga();
			// Fails with the message if no event comes within 30 seconds.
			Assert.True(Hecho.WaitOne(TimeSpan.FromSeconds(30)), "El servidor no respondió");
		}

		// Cada prueba es un dispositivo nuevo, así el servidor no mezcla sus resultados.
		RalnoDex Menu(int idPrueba = 1)
		{
			// A new GUID device id per call. With GeneraExcepcion off, the tests read failures
			// from LastEx.
			var Ralno = new RalnoDex(new Dispositivo("disp-" + Guid.NewGuid().ToString("N"), SO.Android, "4.4", "Marca", "Modelo", 1, "1.0"), Almacen) { GeneraExcepcion = false };
			// Written before CargaDatos. IdiomasDeLaPrueba passes 3 and then finds the selected
			// item disabled, like the third item in MenuPrincipal.
			Almacen.Write("idPrueba", idPrueba);
			Espera(h => Ralno.DatosCargados += h, Ralno.CargaDatos);
			Assert.Null(Ralno.LastEx);
			return Ralno;
		}

		Selector Selector(RalnoDex Ralno, TipoSelector Tipo, Guid? Id = null)
		{
			var Sel = new Selector(Ralno) { GeneraExcepcion = false, TipoSelector = Tipo };
			// Without an Id, the Selector keeps its default, which NucleoTests shows is the
			// selected item's id as a Guid.
			if (Id.HasValue)
				Sel.Id = Id.Value;
			// LastEx is not asserted here, so ServidorParadoNoRompe can use this helper to get the
			// error back.
			Espera(h => Sel.DatosCargados += h, Sel.CargaDatos);
			return Sel;
		}

		Test Test(RalnoDex Ralno, TipoSelector Tipo, Guid Id, ModoTest Modo = ModoTest.Examen)
		{
			var T = new Test(Ralno, Tipo) { GeneraExcepcion = false, Id = Id, ModoTest = Modo };
			Espera(h => T.DatosCargados += h, T.CargaDatos);
			Assert.Null(T.LastEx);
			return T;
		}

		// La primera pregunta fallada y las demás acertadas.
		static void Contesta(Test T)
		{
			// Correcta % 4 + 1 always picks another option in 1..4. For example, Correcta 4 gives
			// 1 and Correcta 2 gives 3. With three questions this leaves 2 right and 1 wrong,
			// which the "2 de 3" share text and nPreguntasErrores of 1 rely on.
			foreach (var P in T.Preguntas)
				P.Respondio = P == T.Preguntas[0] ? P.Correcta % 4 + 1 : P.Correcta;
		}

		static void Finaliza(RalnoDex Ralno, Test T)
		{
			// Waits on the menu's DatosCargados rather than the test's own event, since callers
			// then read menu counters such as nPreguntasErrores.
			Espera(h => Ralno.DatosCargados += h, () => T.TestFinalizado(new bool[T.nPreguntas]));
		}

		[Fact]
		public void MenuPrincipal()
		{
			var Ralno = Menu();
			// The server's order is kept: B, A, C, with the third one disabled.
			Assert.Equal(new[] { "Permiso B", "Permiso A", "Permiso C" }, Ralno.Items.Select(i => i.Nombre));
			Assert.Equal(new[] { true, true, false }, Ralno.Items.Select(i => i.Enabled));
			Assert.Equal(1, Ralno.SelectedItem.Id);
			Assert.True(Ralno.BotonAleatorias);
			Assert.False(Ralno.TieneFamilia);
			Assert.Equal(0, Ralno.nPreguntasErrores);
			Assert.Contains("Sin licencia", Ralno.TextoLicencia);
			Assert.True(Almacen.FileExists("Nucleo.xml"));

			using (var Web = new WebClient())
			{
				Assert.Contains("Permiso B", Web.DownloadString(BaseWS.ServerWeb));
				// The device id is new, so the statistics page starts at 0 tests.
				Assert.Contains("Tests realizados: 0", Web.DownloadString(BaseWS.ServerEstadistica + "?" + BaseWS.Parametros + "&idPrueba=1"));
			}
		}

		[Fact]
		public void SelectoresYTests()
		{
			var Ralno = Menu();
			var Colecciones = Selector(Ralno, TipoSelector.Coleccion);
			Assert.Equal(new[] { "Señales", "Normas" }, Colecciones.SeleccionItems.Select(i => i.Nombre));
			var Tests = Selector(Ralno, TipoSelector.TestColeccion, Colecciones.SeleccionItems[0].Id);
			Assert.Equal(2, Tests.SeleccionItems.Count);
			// A fresh device has every test enabled and none done.
			Assert.All(Tests.SeleccionItems, i => Assert.True(i.Enabled && i.Veces == 0));

			var T = Test(Ralno, TipoSelector.TestColeccion, Tests.SeleccionItems[0].Id);
			Assert.Equal("Test de señales 1", T.Nombre);
			Assert.Equal(3, T.nPreguntas);
			Assert.All(T.Preguntas, p => Assert.Equal(4, p.Respuestas.Count));
			Assert.Contains(T.Preguntas, p => p.Foto != Guid.Empty && p.Ayudas.Count == 1);
			using (var Web = new WebClient())
			{
				var Png = Web.DownloadData(T.Preguntas.First(p => p.Foto != Guid.Empty).UrlImagenZoom);
				// 0x89 is the first byte of the PNG signature, so the zoom URL served an image.
				Assert.Equal(0x89, Png[0]);
			}

			var Plantillas = Selector(Ralno, TipoSelector.Aleatorio);
			Assert.Equal(2, Plantillas.SeleccionItems.Count);
			Assert.Equal(4, Test(Ralno, TipoSelector.Aleatorio, Plantillas.SeleccionItems[0].Id).nPreguntas);

			// Una prueba con familias y otra sin licencia.
			Ralno.SelectedIndex = 1;
			var Familias = Selector(Ralno, TipoSelector.Familia);
			Assert.Equal(2, Familias.SeleccionItems.Count);
			// Picking the first family narrows the collections down to one.
			Assert.Single(Selector(Ralno, TipoSelector.Coleccion, Familias.SeleccionItems[0].Id).SeleccionItems);
			Ralno.SelectedIndex = 2;
			// The third item has no licence, so every collection shows disabled.
			Assert.All(Selector(Ralno, TipoSelector.Coleccion).SeleccionItems, i => Assert.False(i.Enabled));
		}

		[Fact]
		public void FinalizarErroresYRepaso()
		{
			var Ralno = Menu();
			var Coleccion = Selector(Ralno, TipoSelector.Coleccion).SeleccionItems[0].Id;
			var IdTest = Selector(Ralno, TipoSelector.TestColeccion, Coleccion).SeleccionItems[0].Id;
			var T = Test(Ralno, TipoSelector.TestColeccion, IdTest);
			Contesta(T);
			// Set before finishing so the review can check that the time comes back.
			T.TiempoEmpleado = "04:00";
			Finaliza(Ralno, T);
			// The one question Contesta answered wrongly.
			Assert.Equal(1, Ralno.nPreguntasErrores);
			var Hecho = Selector(Ralno, TipoSelector.TestColeccion, Coleccion).SeleccionItems[0];
			Assert.Equal(1, Hecho.Veces);
			// 2 of 3 right is enough to pass.
			Assert.True(Hecho.Aprobado);

			var Errores = Selector(Ralno, TipoSelector.Errores);
			Assert.Single(Errores.SeleccionItems);
			var TE = Test(Ralno, TipoSelector.Errores, Errores.SeleccionItems[0].Id);
			// The errors test holds only the question that was missed.
			Assert.Equal(T.Preguntas[0].Id, Assert.Single(TE.Preguntas).Id);

			var Grupo = Assert.Single(Selector(Ralno, TipoSelector.Repaso).SeleccionItems);
			var Realizado = Assert.Single(Selector(Ralno, TipoSelector.TestRepaso, Grupo.Id).SeleccionItems);
			var Repaso = Test(Ralno, TipoSelector.TestRepaso, Realizado.Id, ModoTest.Repaso);
			// The review brings back the same answers that were given.
			Assert.Equal(T.Preguntas.Select(p => p.Respondio), Repaso.Preguntas.Select(p => p.Respondio));
			Assert.Equal("04:00", Repaso.TiempoEmpleado);

			// Acertar el test de errores deja el contador a cero.
			TE.Preguntas[0].Respondio = TE.Preguntas[0].Correcta;
			Finaliza(Ralno, TE);
			Assert.Equal(0, Ralno.nPreguntasErrores);
			using (var Web = new WebClient())
				Assert.Contains("Tests realizados: 2", Web.DownloadString(BaseWS.ServerEstadistica + "?" + BaseWS.Parametros + "&idPrueba=1"));
		}

		[Fact]
		public void CompartirResultado()
		{
			var Ralno = Menu();
			// Takes the second collection, which the share text below names as normas.
			var IdTest = Selector(Ralno, TipoSelector.TestColeccion, Selector(Ralno, TipoSelector.Coleccion).SeleccionItems[1].Id).SeleccionItems[0].Id;
			var T = Test(Ralno, TipoSelector.TestColeccion, IdTest);
			Contesta(T);
			object Texto = null;
			// The handler keeps the event's sender, which carries the share text, and then calls h
			// so Espera stops waiting.
			Espera(h => T.ResultadoCompartirCargado += (s, e) => { Texto = s; h(s, e); }, T.ResultadoCompartir);
			// "0 min" because TiempoEmpleado was never set; 2 of 3 gives APTO.
			Assert.Equal("He hecho el Test de normas 1 de Permiso B: 2 de 3 acertadas en 0 min, APTO.", Texto);
		}

		[Fact]
		public void LicenciasRechazadas()
		{
			// Registrar and CompruebaLicenciaNova are built without a RalnoDex.
			var Registro = new Registrar { GeneraExcepcion = false, Licencia = "ABC-123" };
			Espera(h => Registro.DatosCargados += h, Registro.CargaDatos);
			Assert.Contains("no es válida", Registro.Resultado);

			var Nova = new CompruebaLicenciaNova { GeneraExcepcion = false, Autoescuela = "AE01", SN = "1" };
			Espera(h => Nova.DatosCargados += h, Nova.CargaDatos);
			Assert.Contains("Sin licencia NOVA para la autoescuela AE01", Nova.Resultado);
		}

		[Fact]
		public void LoginYCambioDeContrasena()
		{
			var Ralno = Menu();
			Func<string, string, string, Login> Entra = (Escuela, Usuario, Clave) =>
			{
				var L = new Login(Ralno) { Autoescuela = Escuela, Usuario = Usuario, Password = Clave };
				Espera(h => L.DatosCargados += h, L.CargaDatos);
				return L;
			};
			Assert.NotEmpty(Entra("AE01", "ana", "mala").Warning);
			// A rejected login leaves no login data on the core.
			Assert.Null(Ralno.mDatosLogin);

			var Bien = Entra("AE01", "ana", "1234");
			Assert.Empty(Bien.Warning);
			Assert.Equal("Ana Pérez", Ralno.mDatosLogin.NombreCompleto);
			Assert.True(Bien.ImagesPerson);
			Assert.Equal("3", Ralno.VerPerson);
			Assert.True(Almacen.FileExists("logo_autoescuela.png"));
			// The same login again no longer reports ImagesPerson once the first one has set
			// VerPerson.
			Assert.False(Entra("AE01", "ana", "1234").ImagesPerson);

			// Logs in as luis so the password change below applies to that user.
			Entra("AE01", "luis", "abcd");
			var Cambio = new LoginCambiaContra(Ralno) { Nueva = "n1", Nueva2 = "n2" };
			Espera(h => Cambio.DatosCargados += h, Cambio.CargaDatos);
			// Nueva and Nueva2 differ, so a warning comes back. Espera then adds a second handler
			// to the same object; the first only sets an event that is already signalled.
			Assert.NotEmpty(Cambio.Warning);
			Cambio.Nueva2 = "n1";
			Espera(h => Cambio.DatosCargados += h, Cambio.CargaDatos);
			Assert.Empty(Cambio.Warning);
			Assert.Equal("n1", Ralno.mDatosLogin.Password);
			// Only after the change does the new password log in.
			Assert.Empty(Entra("AE01", "luis", "n1").Warning);
		}

		[Fact]
		public void IdiomasDeLaPrueba()
		{
			var Ralno = Menu(3);
			Assert.True(Ralno.TieneIdiomas);
			Assert.False(Ralno.SelectedItem.Enabled);
			var Lista = new Idiomas(Ralno) { GeneraExcepcion = false };
			Espera(h => Lista.DatosCargados += h, Lista.CargaDatos);
			Assert.Equal(new[] { "Castellano", "English", "Français" }, Lista.Resultado.Select(i => i.Nombre));
		}

		[Fact]
		public void DescargaYModoSinConexion()
		{
			var Ralno = Menu();
			var Mensaje = new ManualResetEvent(false);
			Ralno.DescargaTest.EventoProgreso += (s, e) =>
			{
				// Only the final message fills MensajeUsuario, so this waits for the download to
				// end.
				if (Ralno.DescargaTest.MensajeUsuario != string.Empty)
					Mensaje.Set();
			};
			// Como en el teléfono, las respuestas de la descarga vuelven de una en una al hilo de la interfaz.
			using (var Interfaz = new HiloInterfaz())
			{
				// Descarga is started on the HiloInterfaz thread, so its SOAP replies are posted
				// back there one at a time. The using block disposes the thread only after the
				// message arrives.
				Interfaz.Post(_ => Ralno.DescargaTest.Descarga(), null);
				Assert.True(Mensaje.WaitOne(TimeSpan.FromSeconds(60)));
			}
			Assert.Equal("La descarga se completó con éxito", Ralno.DescargaTest.MensajeUsuario);
			Assert.True(Ralno.OffLineDisponible);

			Ralno.OnLine = false;
			Espera(h => Ralno.DatosCargados += h, Ralno.CargaDatos);
			Assert.Null(Ralno.LastEx);
			// Offline, only the first item stays enabled, the one that was downloaded.
			Assert.Equal(new[] { true, false, false }, Ralno.Items.Select(i => i.Enabled));
			// With the server stopped, everything below must come from the local copy. The finally
			// restarts it because the fixture is shared.
			Servidor.Para();
			try
			{
				var Colecciones = Selector(Ralno, TipoSelector.Coleccion);
				var Tests = Selector(Ralno, TipoSelector.TestColeccion, Colecciones.SeleccionItems[0].Id);
				// Offline the counts come back as -1, which NucleoTests shows displays as a blank.
				Assert.All(Tests.SeleccionItems, i => Assert.Equal(-1, i.Veces));
				var T = Test(Ralno, TipoSelector.TestColeccion, Tests.SeleccionItems[0].Id);
				Assert.Equal(3, T.nPreguntas);
				// The photo bytes come from the downloaded copy.
				Assert.NotNull(T.Preguntas.First(p => p.Foto != Guid.Empty).FotoData);
			}
			finally
			{
				Servidor.Arranca();
			}
		}

		[Fact]
		public void ResultadoPendienteSeEnviaAlVolver()
		{
			var Ralno = Menu();
			var IdTest = Selector(Ralno, TipoSelector.TestColeccion, Selector(Ralno, TipoSelector.Coleccion).SeleccionItems[0].Id).SeleccionItems[0].Id;
			var T = Test(Ralno, TipoSelector.TestColeccion, IdTest);
			Contesta(T);
			Ralno._OnLine = false;
			// With _OnLine off, TestFinalizado is called directly without Espera, and the result
			// goes to the TestFinalizadoPendientes queue in storage.
			T.TestFinalizado(new bool[T.nPreguntas]);
			Assert.NotEmpty(Almacen.Read("TestFinalizadoPendientes", ""));

			Ralno._OnLine = true;
			// Sending the queue raises the menu's DatosCargados, empties the queue and counts the
			// missed question.
			Espera(h => Ralno.DatosCargados += h, Ralno.TestFinalizadosPendientes);
			Assert.Empty(Almacen.Read("TestFinalizadoPendientes", ""));
			Assert.Equal(1, Ralno.nPreguntasErrores);
		}

		[Fact]
		public void ServidorParadoNoRompe()
		{
			var Ralno = Menu();
			Servidor.Para();
			try
			{
				var Sel = Selector(Ralno, TipoSelector.Coleccion);
				Assert.NotNull(Sel.LastEx);
				// The failed call leaves a communications error in LastEx instead of breaking the
				// test.
				Assert.True(Comun.EsErrorComunicaciones(Sel.LastEx));
			}
			finally
			{
				Servidor.Arranca();
			}
		}
	}
}
