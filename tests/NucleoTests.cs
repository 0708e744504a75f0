/*
 * Checks core rules that need no server: button states per mode, scoring and finishing, selection
 * descriptions, selector chaining, direct-test codes, licence texts, server switching, and reading
 * saved data offline. Each test builds a RalnoDex on a fresh AlmacenCarpeta through NuevoRalnoDex,
 * then fills items, questions or saved containers by hand. The assembly attribute turns off
 * parallel test runs, which the static BaseWS settings changed here and in the server tests depend
 * on.
 */
using System;
using System.Threading;
using IxlaNex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// Reglas del núcleo que no necesitan el servidor.
	/// </summary>
	public class NucleoTests
	{
		public static RalnoDex NuevoRalnoDex(INucleoStorage Almacen)
		{
			// Clears both static flags so each core starts on production;
			// TextosDeLicenciaYServidores expects "/produccion" first.
			BaseWS.Preproduccion = null;
			BaseWS.Prerelease = null;
			return new RalnoDex(new Dispositivo("dispositivo-pruebas", SO.Android, "4.4", "Marca", "Modelo", 1, "1.0"), Almacen);
		}

		static Test TestDePrueba(ModoTest Modo, params int[] Respondidas)
		{
			var Ralno = NuevoRalnoDex(new AlmacenCarpeta());
			Ralno.Items.Add(new ItemPrueba(1, "B", true));
			return TestDePrueba(Ralno, Modo, Respondidas);
		}

		static Test TestDePrueba(RalnoDex Ralno, ModoTest Modo, params int[] Respondidas)
		{
			// Scoring is +1 for a right answer and -0.5 for a wrong one, with 1.5 needed to pass.
			var Test = new Test(Ralno, TipoSelector.Coleccion) { ModoTest = Modo, PuntuacionAcertadas = 1, PuntuacionFalladas = -0.5f, PuntuacionAprobar = 1.5f };
			foreach (var Respondida in Respondidas)
			{
				var Pregunta = new Pregunta(Test);
				for (int i = 1; i <= 4; i++)
					Pregunta.Respuestas.Add(new Respuesta(Guid.NewGuid(), "R" + i, i == 2, false));
				// A value of 0 leaves the question unanswered.
				if (Respondida > 0)
					Pregunta.Respondio = Respondida;
			}
			return Test;
		}

		[Fact]
		public void EstadoDeLosBotonesSegunElModo()
		{
			var Ayuda = TestDePrueba(ModoTest.Ayuda, 3, 0).Preguntas;
			Assert.Equal(EstadoBoton.RespuestaCorrecta, Ayuda[0].Estado(3));
			Assert.Equal(EstadoBoton.NoValida, Ayuda[0].Estado(2));
			Assert.Equal(EstadoBoton.Normal, Ayuda[1].Estado(2));
			// The answered question is locked in Ayuda mode; the unanswered one is not.
			Assert.True(Ayuda[0].Bloquedo);
			Assert.False(Ayuda[1].Bloquedo);

			var Examen = TestDePrueba(ModoTest.Examen, 3).Preguntas[0];
			Assert.Equal(EstadoBoton.RespuestaNoValida, Examen.Estado(3));
			Assert.Equal(EstadoBoton.Normal, Examen.Estado(2));
			Assert.False(Examen.Bloquedo);

			var Repaso = TestDePrueba(ModoTest.Repaso, 2, 0).Preguntas;
			Assert.Equal(EstadoBoton.Seleccionado, Repaso[0].Estado(2));
			Assert.Equal(EstadoBoton.NoValida, Repaso[1].Estado(2));
			Assert.True(Repaso[1].Bloquedo);
		}

		[Fact]
		public void CuentasPuntuacionYFinalizado()
		{
			// Answers 2, 2, 3, 0 against correct option 2 give 2 right, 1 wrong and 1 blank. 2 × 1
			// + 1 × -0.5 = 1.5, which reaches PuntuacionAprobar.
			var Test = TestDePrueba(ModoTest.Examen, 2, 2, 3, 0);
			Assert.Equal(2, Test.Acertadas);
			Assert.Equal(1, Test.Falladas);
			Assert.Equal(1, Test.NoContestadas);
			Assert.Equal(1.5f, Test.PuntuacionConseguida);
			Assert.True(Test.Aprobado);
			Assert.False(Test.Finaliado);
			Test.Preguntas[3].Respondio = 4;
			// Answering the last one with 4 gives 2 right and 2 wrong, 2 - 1 = 1.0 < 1.5, and with
			// nothing blank the test counts as finished.
			Assert.Equal("Suspenso", Test.TextoResultado);
			Assert.True(Test.Finaliado);
			// In Repaso mode a test counts as finished even with a question unanswered.
			Assert.True(TestDePrueba(ModoTest.Repaso, 0).Finaliado);
		}

		[Fact]
		public void DescripcionDeUnaSeleccion()
		{
			// -1 shows a single space; 1 uses "Vez" and 0 uses "Veces".
			Assert.Equal(" ", new ItemSeleccion(Guid.Empty, "T", -1, false, true).Descripcion);
			Assert.Equal("Realizado 1 Vez", new ItemSeleccion(Guid.Empty, "T", 1, false, true).Descripcion);
			Assert.Equal("Realizado 0 Veces", new ItemSeleccion(Guid.Empty, "T", 0, false, true).Descripcion);
		}

		[Fact]
		public void TiposDeSelectorYSuSiguiente()
		{
			var Ralno = NuevoRalnoDex(new AlmacenCarpeta());
			Ralno.Items.Add(new ItemPrueba(3, "C", true));
			var Selector = new Selector(Ralno);
			// A new Selector defaults its Id to the selected item's id turned into a Guid.
			Assert.Equal(Comun.intToGuid(3), Selector.Id);
			Selector.TipoSelector = TipoSelector.Familia;
			Assert.Equal(TipoSelector.Coleccion, Selector.ProximoTipoSelector);
			Selector.TipoSelector = TipoSelector.Coleccion;
			Assert.Equal(TipoSelector.TestColeccion, Selector.ProximoTipoSelector);
			Selector.TipoSelector = TipoSelector.Repaso;
			Assert.Equal(TipoSelector.TestRepaso, Selector.ProximoTipoSelector);
			Assert.Equal(ModoTest.Repaso, Selector.ModoTest);
			Assert.False(Selector.TieneBotonExamenAyuda);
			Selector.TipoSelector = TipoSelector.Aleatorio;
			Assert.Equal(TipoSelector.Aleatorio, Selector.ProximoTipoSelector);
			Assert.False(Selector.TieneSubSelector);
			// The core enum and the WS enum share numeric values, checked here for TestRepaso.
			Assert.Equal((int)IxlaNex.WS.TipoSelector.TestRepaso, (int)TipoSelector.TestRepaso);
		}

		[Fact]
		public void TestDirectoPideLicencia()
		{
			var Ralno = NuevoRalnoDex(new AlmacenCarpeta());
			Ralno.Items.Add(new ItemPrueba(1, "B", true));
			Ralno.Items.Add(new ItemPrueba(2, "C", false));
			// The first 32 hex characters become the Guid; a final 1 matches the licensed item,
			// while a final 2 matches the unlicensed one and throws. A short code gives null.
			Assert.Equal(new Guid("01234567-89ab-cdef-0123-456789abcdef"), Ralno.TestDirecto("0123456789abcdef0123456789abcdef1"));
			Assert.Throws<Exception>(() => Ralno.TestDirecto("0123456789abcdef0123456789abcdef2"));
			Assert.Null(Ralno.TestDirecto("0123"));
		}

		[Fact]
		public void TextosDeLicenciaYServidores()
		{
			var Ralno = NuevoRalnoDex(new AlmacenCarpeta());
			Ralno.Items.Add(new ItemPrueba(1, "B", false));
			Ralno.Items.Add(new ItemPrueba(2, "C", false));
			Ralno.AddTextoLicencia = "a\nb$";
			// Both "\n" and "$" become "<br>".
			Assert.Equal("a<br>b<br>", Ralno.TextoLicencia);
			Ralno.PruebaCompra(2);
			// After PruebaCompra the text lists the bought tests and drops the added text.
			Assert.StartsWith("<b>pruebas adquiridas por pago seguro :</b><br/>", Ralno.TextoLicencia);
			Assert.Contains("C", Ralno.TextoLicencia);
			Assert.DoesNotContain("a<br>b", Ralno.TextoLicencia);
			Assert.Contains("C", Ralno.TextoLicenciaPruebas);

			Assert.EndsWith("/produccion", BaseWS.Server);
			// CambiarServidor cycles produccion, preproduccion, prerelease and back to produccion.
			Ralno.CambiarServidor();
			Assert.EndsWith("/preproduccion", BaseWS.Server);
			Assert.EndsWith("Servidor de preproducción", Ralno.TextoLicencia);
			Ralno.CambiarServidor();
			Assert.EndsWith("/prerelease", BaseWS.Server);
			Ralno.CambiarServidor();
			Assert.EndsWith("/produccion", BaseWS.Server);
			Assert.False(Ralno.GetPrerelease());
		}

		[Fact]
		public void SinConexionLeeLoGrabado()
		{
			var Almacen = new AlmacenCarpeta();
			var Ralno = NuevoRalnoDex(Almacen);
			// Saves the menu container, the collection list under item 1's Guid file name, and the
			// test under the collection's Guid.
			Ralno.WriteContenedor(new IxlaNex.WS.ContenedorRalnoDex
			{
				idPrueba = 2,
				Items = new[]
				{
					new IxlaNex.WS.ItemContenedorRalnoDex { Id = 1, Nombre = "B", Enabled = true },
					new IxlaNex.WS.ItemContenedorRalnoDex { Id = 2, Nombre = "C", Enabled = true }
				}
			});
			var Coleccion = Guid.NewGuid();
			Ralno.WriteObject(Comun.GuidToFileName(Comun.intToGuid(1)), new IxlaNex.WS.ContenedorSelector
			{
				Items = new[] { new IxlaNex.WS.ItemContenedorSelector { Id = Coleccion, Nombre = "Tema 1", Veces = 4, Enabled = true } }
			});
			Ralno.WriteObject(Comun.GuidToFileName(Coleccion), new IxlaNex.WS.ContenedorTest
			{
				Nombre = "Test 1",
				TiempoEmpleado = 5,
				Preguntas = new[] { new IxlaNex.WS.Pregunta { TextoPregunta = "¿?", Respuestas = new[] { new IxlaNex.WS.Respuesta { Texto = "Sí", Correcta = true } }, Ayudas = new IxlaNex.WS.Ayuda[0] } }
			});

			// Sin nada descargado: vuelve a online con el error en LastEx.
			Ralno.OnLine = false;
			Ralno.CargaDatos();
			// With no prueba marked as downloaded, the offline load falls back to online and keeps
			// the error.
			Assert.True(Ralno.OnLine);
			Assert.NotNull(Ralno.LastEx);

			// Once storage holds Prueba1 = true, the offline load succeeds and enables item 1
			// only.
			Almacen.Write("Prueba1", true);
			Ralno.OnLine = false;
			Ralno.CargaDatos();
			Assert.False(Ralno.OnLine);
			Assert.Equal("B", Ralno.SelectedText);
			Assert.True(Ralno.Items[0].Enabled);
			Assert.False(Ralno.Items[1].Enabled);

			var Selector = new Selector(Ralno) { TipoSelector = TipoSelector.Coleccion };
			Selector.CargaDatos();
			Assert.Equal("Tema 1", Selector.SeleccionItems[0].Nombre);
			// The saved Veces of 4 is not shown offline; the description is the blank used for -1.
			Assert.Equal(" ", Selector.SeleccionItems[0].Descripcion);

			var Test = new Test(Ralno, TipoSelector.TestColeccion) { Id = Coleccion };
			Test.CargaDatos();
			Assert.Equal("Test 1", Test.Nombre);
			// A saved TiempoEmpleado of 5 reads back as "05:00".
			Assert.Equal("05:00", Test.TiempoEmpleado);
			// The only answer is correct, so Correcta is 1.
			Assert.Equal(1, Test.Preguntas[0].Correcta);
		}

		[Fact]
		public void SinConexionLosResultadosSeEncolan()
		{
			var Almacen = new AlmacenCarpeta();
			var Ralno = NuevoRalnoDex(Almacen);
			Ralno.Items.Add(new ItemPrueba(1, "B", true));
			Ralno._OnLine = false;
			var Finalizado = TestDePrueba(Ralno, ModoTest.Examen, 2);
			Finalizado.TestFinalizado(new[] { true });
			Finalizado.TestFinalizado(new[] { true });
			// Each finished test while offline adds one '|'-separated name to the queue, and that
			// name is a file in storage.
			var Pendientes = Almacen.Read("TestFinalizadoPendientes", "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(2, Pendientes.Length);
			Assert.True(Almacen.FileExists(Pendientes[0]));

			// Sin haber hablado con el servidor, el pendiente se vuelve a guardar y sigue en la cola.
			BaseWS.ResetDiferenciaHora();
			Ralno.TestFinalizadosPendientes();
			// After ResetDiferenciaHora the queued names are not sent; the two entries stay at the
			// front of the queue.
			Assert.StartsWith(Pendientes[0] + "|" + Pendientes[1] + "|", Almacen.Read("TestFinalizadoPendientes", ""));
		}
	}
}
