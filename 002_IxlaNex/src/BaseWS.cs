using System;
using System.IO;
using IxlaNex.WS;

namespace IxlaNex
{
	/// <summary>
	/// Base de todos los cargadores: direcciones del servidor, cliente del servicio web, reintento
	/// de las comunicaciones y lectura/grabación de objetos en el almacenamiento.
	/// </summary>
	public class BaseWS
	{
		#region Servidor
		/// <summary>
		/// Host del servidor. Por defecto el servidor de pruebas (stubs/Servidor) en 127.0.0.1:5080;
		/// la variable de entorno NOVA_SERVIDOR lo cambia.
		/// </summary>
		public static string ServidorHost = Environment.GetEnvironmentVariable("NOVA_SERVIDOR") ?? "127.0.0.1:5080";
		public static string RutaProduccion = "/produccion";
		public static string RutaPreproduccion = "/preproduccion";
		public static string RutaPrerelease = "/prerelease";

		public static bool? Preproduccion;
		public static bool? Prerelease;

		public static string Server
		{
			get
			{
				if (Preproduccion == true)
					return "http://" + ServidorHost + RutaPreproduccion;
				if (Prerelease == true)
					return "http://" + ServidorHost + RutaPrerelease;
				return "http://" + ServidorHost + RutaProduccion;
			}
		}

		public static string ServerWeb
		{
			get { return "http://" + ServidorHost + "/web"; }
		}

		public static string ServerEstadistica
		{
			get { return Server + "/Estadistica.aspx"; }
		}

		public static Dispositivo Dispositivo;

		/// <summary>
		/// Los datos del dispositivo como query string; van en la dirección de cada llamada.
		/// </summary>
		public static string Parametros
		{
			get
			{
				if (Dispositivo == null)
					return string.Empty;
				return "DeviceId=" + Uri.EscapeDataString(Dispositivo.DeviceId ?? "") +
					"&SO=" + Dispositivo.SO.ToString() +
					"&SoVersion=" + Uri.EscapeDataString(Dispositivo.SoVersion ?? "") +
					"&Fabricante=" + Uri.EscapeDataString(Dispositivo.Fabricante ?? "") +
					"&Modelo=" + Uri.EscapeDataString(Dispositivo.Modelo ?? "") +
					"&VersionCode=" + Dispositivo.VersionCode.ToString() +
					"&VersionName=" + Uri.EscapeDataString(Dispositivo.VersionName ?? "");
			}
		}

		/// <summary>
		/// Diferencia entre la hora del servidor y la local. long.MaxValue hasta que InicioV2 responde.
		/// </summary>
		public static long DiferenciaHora = long.MaxValue;

		public static void ResetDiferenciaHora()
		{
			DiferenciaHora = long.MaxValue;
		}

		public bool Autentificado
		{
			get { return DiferenciaHora != long.MaxValue; }
		}

		/// <summary>
		/// Host que envía el servidor: el cliente pasa a usarlo y se reintenta la carga.
		/// </summary>
		public string HostRedireccion
		{
			get { return ServidorHost; }
			set
			{
				ServidorHost = value;
				ReintentarConexion = true;
				CargaDatos();
			}
		}
		#endregion

		public ServicioNova CurrentWS;
		public bool GeneraExcepcion = true;
		public Exception LastEx;
		private bool Reintentado;

		/// <summary>
		/// true cuando el manejador que se está ejecutando ha lanzado un reintento. Va por hilo: la
		/// respuesta del reintento puede llegar en otro hilo antes de que el manejador que lo lanzó
		/// lo lea, y solo el manejador del reintento sigue.
		/// </summary>
		public bool ReintentarConexion
		{
			get { return ReintentoDelHilo == this; }
			set { if (value) ReintentoDelHilo = this; else if (ReintentoDelHilo == this) ReintentoDelHilo = null; }
		}
		[ThreadStatic]
		private static BaseWS ReintentoDelHilo;

		public void IniciaWS()
		{
			IniciaWS(false);
		}

		public void IniciaWS(bool Inicio)
		{
			CurrentWS = new ServicioNova();
			if (Inicio)
			{
				CurrentWS.InicioV2Completed += (sender, e) =>
				{
					if (e.Error == null)
					{
						DiferenciaHora = e.Result.ToUniversalTime().Ticks - DateTime.UtcNow.Ticks;
					}
				};
			}
		}

		public virtual void CargaDatos()
		{
			LastEx = null;
		}

		public virtual void Invocar_DatosCargados()
		{
		}

		public bool TratamientoExcepcion(Exception error)
		{
			return TratamientoExcepcion(error, null);
		}

		/// <summary>
		/// true cuando no hay error. Un error de comunicaciones se reintenta una vez con CargaDatos,
		/// y ReintentarConexion queda a true en el hilo del manejador que lo lanzó.
		/// </summary>
		public bool TratamientoExcepcion(Exception error, object args)
		{
			ReintentarConexion = false;
			if (error == null)
			{
				Reintentado = false;
				LastEx = null;
				return true;
			}
			LastEx = error;
			LogErrores(error);
			if (!Reintentado && Comun.EsErrorComunicaciones(error))
			{
				Reintentado = true;
				ReintentarConexion = true;
				CargaDatos();
				return false;
			}
			Reintentado = false;
			if (GeneraExcepcion)
			{
				throw error;
			}
			return false;
		}

		public void LogErrores(Exception Ex)
		{
			Comun.Log("Nova", "Error: " + Ex.ToString());
		}

		public object ReadObject(string Fichero, Type Tipo)
		{
			using (Stream stream = RalnoDex.NucleoStorage.ReadStream(Fichero))
			{
				return IO.Serializador.Leer(stream, Tipo);
			}
		}

		public void WriteObject(string Fichero, object Objeto)
		{
			using (Stream stream = RalnoDex.NucleoStorage.WriteStream(Fichero))
			{
				IO.Serializador.Grabar(stream, Objeto);
			}
		}
	}
}
