/*
 * Sends a licence code to the web service and keeps the reply text in Resultado, then raises
 * DatosCargados once ReintentarConexion is false.
 */
using System;
using IxlaNex.WS;

namespace IxlaNex
{
	public class Registrar : BaseWS
	{
		public string Licencia { get; set; }
		public string Resultado = string.Empty;

 		public bool DatosCargados_Asignado
		{
			get { return DatosCargados != null; }
		}
		public event EventHandler DatosCargados;

		public override void CargaDatos()
		{
			base.CargaDatos();
			IniciaWS();
			
			CurrentWS.RegistrarLicenciaCompleted += new RegistrarLicenciaCompletedEventHandler(MyWS_RegistrarLicenciaV2Completed);
			CurrentWS.RegistrarLicenciaAsync(Licencia);
		}

		void MyWS_RegistrarLicenciaV2Completed(object server, RegistrarLicenciaCompletedEventArgs e)
		{
			// Comprobamos que la invocación se ha realizado sin error
			if (TratamientoExcepcion(e.Error))
			{
				Resultado = e.Result;
				// A reply such as "HostRedireccion abc" sets HostRedireccion to "abc" (the text
				// after the 16-character prefix) and leaves Resultado empty.
				if(!string.IsNullOrEmpty(Resultado) && Resultado.StartsWith("HostRedireccion "))
				{
					HostRedireccion = Resultado.Substring(16);
					Resultado ="";
				}
			}
			if(!ReintentarConexion)
			{
				if (DatosCargados != null)
				{
					DatosCargados(this, new EventArgs());
				}
			}
		}
	}
}
