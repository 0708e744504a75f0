// Trabajos 4 a 9 en la pantalla del test (FormTest, FormResumen) desde SplashActivity contra el sustituto del servidor, y sus reglas: botones por modo, confirmación al finalizar, deslizar en los extremos y resultado en cola.
using System.Linq;
using Android.App;
using NovaSmartPhone.Android;
using Xunit;

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// Shares the "Telefono" collection, so xUnit never runs these tests in parallel with the menu
	/// tests.
	/// </summary>
	[Collection("Telefono")]
	public class TrabajosTestTests : TelefonoPrueba, IClassFixture<ServidorPruebas>
	{
		public TrabajosTestTests(ServidorPruebas Servidor) : base(Servidor) { }

		/// <summary>Permiso B, colección Señales, Test de señales 1 (correctas: 2, 4, 2), en el modo del botón.</summary>
		static string TestDeSenales(string Modo)
		{
			Pulsa("BtnColeccion");
			Filas(0, 0);
			Pulsa(Modo);
			// Dialogs are closed before the screen dump so the returned text is the question
			// screen. Callers rely on the correct answers 2, 4, 2: answering 1 on question 1
			// leaves one failed question.
			CierraDialogos();
			return Telefono.Pantalla();
		}

		[Fact]
		public void TestAleatorioDesdePlantilla()
		{
			Arranca();
			Pulsa("BtnAleatorias");
			Assert.Contains("[1] \"Aleatorio de 2 preguntas\"", Telefono.Pantalla());
			Filas(1);
			Pulsa("BtnHacerModoExamen");
			CierraDialogos();
			// Tocar la respuesta ya elegida pasa a la siguiente: se contestan las dos.
			Pulsa("BtnRespuesta1", "BtnRespuesta1", "BtnRespuesta1", "BtnFinalizar");
			Assert.Equal("Aleatorio de 2 preguntas", Texto(Resource.Id.TituloPrincipal));
			// Only the sum is checked. Acertadas plus Falladas equals 2 shows both questions were
			// answered, whichever was right.
			Assert.Equal(2, int.Parse(Texto(Resource.Id.TextViewAcertadas)) + int.Parse(Texto(Resource.Id.TextViewFalladas)));
		}

		[Fact]
		public void TestDeColeccionPorFamiliasQuedaRealizado()
		{
			Arranca();
			Pulsa("BtnPrueba");
			Filas(1);
			Menu();
			// With Permiso A, the collection button first asks for a family. The listed test
			// changes from "Realizado 0 Veces" {carpeta} to "Realizado 1 Vez" {ListaApto} once it
			// is passed.
			Assert.Contains("seleccione una familia", Pulsa("BtnColeccion"));
			Assert.Contains("[0] \"Test de circulación\" \"Realizado 0 Veces\" {carpeta}", Filas(1, 0));
			Filas(0);
			Pulsa("BtnAyuda");
			CierraDialogos();
			// En modo ayuda, tocar otra vez la pregunta contestada pasa a la siguiente.
			Pulsa("BtnRespuesta4", "BtnRespuesta4", "BtnRespuesta1", "BtnRespuesta1", "BtnRespuesta3", "BtnFinalizar");
			// Answers 4, 1 and 3 give Aprobado. The second BtnFinalizar leaves the summary.
			Assert.Equal("Aprobado", Texto(Resource.Id.TextViewTexto));
			Pulsa("BtnFinalizar");
			Menu();
			Pulsa("BtnColeccion");
			Assert.Contains("[0] \"Test de circulación\" \"Realizado 1 Vez\" {ListaApto}", Filas(1, 0));
		}

		[Fact]
		public void TestDeErroresConLasFalladas()
		{
			Arranca();
			TestDeSenales("BtnHacerModoExamen");
			// Answer 1 on question 1 is wrong, and the other two stay unanswered. Finalizar
			// therefore needs Aceptar, and unanswered questions do not count as failed, giving
			// "Hay 1 pregunta fallada".
			Pulsa("BtnRespuesta1", "BtnFinalizar", "Aceptar", "BtnFinalizar");
			Menu();
			Assert.Equal("Hay 1 pregunta fallada", Texto(Resource.Id.nErrores));

			// The errors test holds only the failed question. Answering 2, the correct one, passes
			// it and brings the count to 0.
			Pulsa("BtnErrores", "BtnAyuda");
			CierraDialogos();
			Assert.Contains("TxtPregunta \"¿Qué indica esta señal?\"", Telefono.Pantalla());
			Pulsa("BtnRespuesta2", "BtnFinalizar");
			Assert.Equal("Aprobado", Texto(Resource.Id.TextViewTexto));
			Pulsa("BtnFinalizar");
			Menu();
			Assert.Equal("Hay 0 preguntas falladas", Texto(Resource.Id.nErrores));
		}

		[Fact]
		public void TestDeRepasoMuestraRespuestasBloqueadasYNoEnvia()
		{
			Arranca();
			TestDeSenales("BtnHacerModoExamen");
			Pulsa("BtnRespuesta1", "BtnFinalizar", "Aceptar", "BtnFinalizar");
			Menu();

			// Con una sola colección hecha, la lista de tests sale directamente.
			Assert.Contains(" - 0/3\" \"Realizado 1 Vez\" {ListaNoApto}", Pulsa("BtnRepaso"));
			var Pantalla = Filas(0);
			Assert.Contains("BtnRespuesta1 \"\" {btn_errada}", Pantalla);
			Assert.Contains("BtnRespuesta2 \"\" {btn_correcta}", Pantalla);
			// Bloqueada: tocar otra respuesta pasa a la siguiente pregunta sin cambiar nada.
			Assert.Contains("Pregunta \"Pregunta 2\"", Pulsa("BtnRespuesta3"));
			Assert.Contains("BtnRespuesta4 \"\" {btn_correcta}", Telefono.Pantalla());
			// Leaving the review returns to FormResumen. The failed count afterwards is still 1,
			// so the review changed no stored result.
			Telefono.Atras();
			Assert.IsType<FormResumen>(Telefono.Actividad);
			Pulsa("BtnFinalizar");
			Menu();
			Assert.Equal("Hay 1 pregunta fallada", Texto(Resource.Id.nErrores));
		}

		[Fact]
		public void HacerUnTestConAyudaZoomResumenYResultado()
		{
			Arranca();
			TestDeSenales("BtnAyuda");
			// The help button shows text containing "Página 12", and tapping the image opens a
			// 640x480 bitmap. Atras returns to the question each time.
			Assert.Contains("Página 12", Pulsa("BtnAyudaPregunta"));
			Telefono.Atras();
			Assert.Contains("ImagenWeb {bitmap 640x480}", Pulsa("imagePregunta"));
			Telefono.Atras();
			Assert.Contains("BtnRespuesta2 \"B\" {btn_buena}", Pulsa("BtnRespuesta2"));
			Assert.Contains("Button \"1\" {ButtonAcertada}", Pulsa("BtnResumen"));
			Assert.Contains("Pregunta \"Pregunta 3\"", Pulsa("3"));
			// On question 3 the help button is disabled. Enabled is read through Ejecuta.
			Assert.False(Telefono.Ejecuta(() => Telefono.Actividad.FindViewById(Resource.Id.BtnAyudaPregunta).Enabled));
			Pulsa("BtnFinalizar", "Aceptar");
			// One right out of three, with two unanswered, gives Suspenso, and the time shows as
			// mm:ss.
			Assert.Equal("Suspenso", Texto(Resource.Id.TextViewTexto));
			Assert.Equal("1", Texto(Resource.Id.TextViewAcertadas));
			Assert.Equal("2", Texto(Resource.Id.TextViewNoContestadas));
			Assert.Matches("^\\d\\d:\\d\\d$", Texto(Resource.Id.TextViewTiempo));
			Pulsa("BtnRepasar");
			Assert.IsType<FormTest>(Telefono.Actividad);
			Pulsa("BtnFinalizar", "Aceptar", "BtnFinalizar");
			Menu();
			Pulsa("BtnColeccion");
			// After repeating the test through BtnRepasar and finishing again, the list still
			// reads "Realizado 1 Vez".
			Assert.Contains("[0] \"Test de señales 1\" \"Realizado 1 Vez\" {ListaNoApto}", Filas(0));
		}

		[Fact]
		public void CompartirElResultado()
		{
			Arranca();
			TestDeSenales("BtnHacerModoExamen");
			Pulsa("BtnRespuesta2", "BtnFinalizar", "Aceptar");
			// Answer 2 on question 1 is correct, so the shared text reports 1 of 3.
			Assert.Contains("TEXT=\"He hecho el Test de señales 1 de Permiso B: 1 de 3 acertadas", Pulsa("BtlCompartir"));
			Assert.Contains("-- dialogo: Facebook | Tienes que instalar", Pulsa("BtlFacebook"));
		}

		[Fact]
		public void BotonesDeRespuestaSegunElModoYFinalizarPreguntaAntes()
		{
			Arranca();
			TestDeSenales("BtnAyuda");
			var Ayuda = Pulsa("BtnRespuesta1");
			// Help mode reveals at once the wrong pick as btn_errada and the right answer as
			// btn_correcta. With two questions unanswered, Finalizar asks first, and Cancelar
			// keeps FormTest.
			Assert.Contains("BtnRespuesta1 \"\" {btn_errada}", Ayuda);
			Assert.Contains("BtnRespuesta2 \"\" {btn_correcta}", Ayuda);
			Assert.Contains("Aún quedan 2 preguntas sin contestar", Pulsa("BtnFinalizar"));
			Pulsa("Cancelar");
			Assert.IsType<FormTest>(Telefono.Actividad);
			Pulsa("BtnFinalizar", "Aceptar", "BtnFinalizar");
			Menu();

			TestDeSenales("BtnHacerModoExamen");
			var Examen = Pulsa("BtnRespuesta1", "BtnRespuesta3");
			// Exam mode shows no right or wrong colouring. Answer 1 keeps its letter with
			// btn_custom, answer 3 shows btn_examen, and the summary marks question 1 only as
			// ButtonRespondida.
			Assert.Contains("BtnRespuesta1 \"A\" {btn_custom}", Examen);
			Assert.Contains("BtnRespuesta3 \"\" {btn_examen}", Examen);
			Assert.Contains("Button \"1\" {ButtonRespondida}", Pulsa("BtnResumen"));
		}

		[Fact]
		public void DeslizarDaLaVueltaEnLosExtremos()
		{
			Arranca();
			TestDeSenales("BtnAyuda");
			// From question 1, swiping with false wraps to question 3. Swiping with true from 3
			// wraps to 1, then moves on to 2.
			Telefono.Deslizar(false);
			Assert.Equal("Pregunta 3", Texto(Resource.Id.Pregunta));
			Telefono.Deslizar(true);
			Assert.Equal("Pregunta 1", Texto(Resource.Id.Pregunta));
			Telefono.Deslizar(true);
			Assert.Equal("Pregunta 2", Texto(Resource.Id.Pregunta));
		}

		[Fact]
		public void ResultadoSinServidorSeEnviaAlVolverAArrancar()
		{
			Arranca();
			TestDeSenales("BtnHacerModoExamen");
			Pulsa("BtnRespuesta1");
			// With the server stopped, finishing still reaches FormResumen. The finally block
			// restarts the server so later tests sharing the fixture have it running.
			Servidor.Para();
			try
			{
				Pulsa("BtnFinalizar", "Aceptar");
				Assert.IsType<FormResumen>(Telefono.Actividad);
			}
			finally
			{
				Servidor.Arranca();
			}
			Telefono.Apagar();
			Arranca();
			// After Apagar and a fresh start, the stored result must reach the server within 30000
			// ms, which the menu shows as one failed question.
			Assert.True(Telefono.EsperarHasta(() => Texto(Resource.Id.nErrores) == "Hay 1 pregunta fallada", 30000), Telefono.Pantalla());
		}
	}
}
