/*
 * Public-field data classes and enums that ServicioNova sends to and receives from the web
 * service. XmlSerializer maps them by member name, so names, types and enum members must match the
 * server's.
 */
using System;

namespace IxlaNex.WS
{
	// Clases de datos del servicio web: las compilan tanto el cliente como el servidor de pruebas (stubs/Servidor).

	public enum TipoSelector
	{
		/// <summary>
		/// Same members and order as IxlaNex.TipoSelector, which is converted to this by value:
		/// Errores is 4 in both.
		/// </summary>
		Familia,
		Coleccion,
		TestColeccion,
		Aleatorio,
		Errores,
		Repaso,
		TestRepaso
	}

	/// <summary>
	/// Sent to TestV2 and carried inside ContenedorTestFinalizado.
	/// </summary>
	public enum TipoTest
	{
		Coleccion,
		Aleatorio,
		Errores,
		Repaso
	}

	/// <summary>
	/// Passed to LoginV2, RalnoDexV2 and CompruebaLicenciaNova.
	/// </summary>
	public enum TipoNovaLogin
	{
		Ninguna,
		NovaSmartPhone
	}

	/// <summary>
	/// NoNotificar es el mismo valor que Ninguna: una notificación ya mostrada no se vuelve a mostrar.
	/// </summary>
	public enum AcionesNotificacion
	{
		Ninguna,
		NoNotificar = Ninguna,
		Mensaje,
		CierreAplicacion,
		ActualizarAplicacion
	}

	public class ItemContenedorRalnoDex
	{
		public int Id;
		public string Nombre;
		public bool Enabled;
	}

	/// <summary>
	/// Returned by RalnoDexV2.
	/// </summary>
	public class ContenedorRalnoDex
	{
		public ItemContenedorRalnoDex[] Items;
		public int idPrueba;
		public string TextoLicencia;
		public string TextoLicenciaPruebas;
		public int nPreguntasErrores;
		public bool BotonAleatorias;
		public bool BotonEstadistica;
		public bool TieneFamilia;
		public bool TieneIdiomas;
		public AcionesNotificacion AcionNotificacion;
		public string TextoNotificacion;
	}

	/// <summary>
	/// Id is a Guid, the form LanzadorSelector and LanzadorTest take to open the next screen.
	/// </summary>
	public class ItemContenedorSelector
	{
		public Guid Id;
		public string Nombre;
		public int Veces;
		public bool Aprobado;
		public bool Enabled;
	}

	public class ContenedorSelector
	{
		public ItemContenedorSelector[] Items;
	}

	/// <summary>
	/// Returned as an array by SelectoresIdiomas; Id is what FormSeleccionIdioma stores in
	/// idIdioma.
	/// </summary>
	public class ContenedorSelectorIdioma
	{
		public int Id;
		public string Nombre;
	}

	public class Respuesta
	{
		public Guid Id;
		public string Texto;
		public bool Correcta;
		public bool Respondida;
	}

	public class Ayuda
	{
		public string Texto;
		public string Pagina;
		public string Libro;
	}

	public class Pregunta
	{
		public Guid Id;
		public string TextoPregunta;
		public Guid Foto;
		public byte[] FotoData;
		public int Respondio;
		public Respuesta[] Respuestas;
		public Ayuda[] Ayudas;
	}

	public class ContenedorTest
	{
		public string Nombre;
		public float PuntuacionAprobar;
		public float PuntuacionAcertadas;
		public float PuntuacionFalladas;
		public float PuntuacionNoContestadas;
		public int TiempoEmpleado;
		public Pregunta[] Preguntas;
	}

	public class ContenedorTestFinalizado
	{
		public Guid Id;
		public int idPrueba;
		public int Tiempo;
		public bool Apto;
		public TipoTest TipoTest;
		public Pregunta[] Preguntas;
	}

	/// <summary>
	/// Sent by TestFinalizadoV2: the finished test plus PreguntasVisitadas, while
	/// ResultadoCompartido takes the unwrapped ContenedorTestFinalizado.
	/// </summary>
	public class ContenedorTestFinalizadoV2
	{
		public ContenedorTestFinalizado ContenedorTestFinalizado;
		public bool[] PreguntasVisitadas;
	}

	public class ResultadoLogin
	{
		public int AluId;
		public Guid AluNovaId;
		public string BBDD;
		public string NombreCompleto;
		public string Autoescuela;
		public string Usuario;
		public string NovaLicencia;
		public string VerPerson;
		public string[] FicherosPerson;
		public byte[][] ImagesPerson;
	}

	/// <summary>
	/// LoginV2's result: the login data in ResultadoLogin, next to an Error string of its own.
	/// </summary>
	public class ResultadoLoginV2
	{
		public string Error;
		public ResultadoLogin ResultadoLogin;
	}

	/// <summary>
	/// Each picture carries its idImagen, so GetImagenes results can be matched to the requested
	/// ids without relying on their order.
	/// </summary>
	public class ImagenPrueba
	{
		public Guid idImagen;
		public byte[] Data;
	}

	/// <summary>
	/// Returned by GetMantenimientoProgramado.
	/// </summary>
	public class DatosMantenimiento
	{
		public bool comenzado;
		public string texto;
	}
}
