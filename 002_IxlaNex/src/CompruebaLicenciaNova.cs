/*
 * Asks the web service whether a NOVA licence is valid for the given Autoescuela, SN and login
 * type, and reports the answer as text in Resultado. CargaDatos starts the async call, and the
 * completion handler fills Resultado and then raises DatosCargados once ReintentarConexion is
 * false.
 */
using System;
using System.Net.NetworkInformation;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IxlaNex.WS;

namespace IxlaNex
{
    /// <summary>
    /// Comprueba si es válida la licencia NOVA de este teléfono
    /// </summary>
    public class CompruebaLicenciaNova : BaseWS
	{
		/// <summary>
		/// Keeps this default until a reply that passes TratamientoExcepcion, or a final error
		/// message, replaces it.
		/// </summary>
		public string Resultado = "Sin licencia";
		protected RalnoDex RalnoDex;
 
		public bool DatosCargados_Asignado
		{
			get { return DatosCargados != null; }
		}
		public event EventHandler DatosCargados;

		public string Autoescuela { get; set; }
		public string SN { get; set; }
		public TipoNovaLogin mTipoNovaLogin { get; set; }

		public override void CargaDatos()
		{
			base.CargaDatos();
			IniciaWS();
			CurrentWS.CompruebaLicenciaNovaCompleted += new CompruebaLicenciaNovaCompletedEventHandler(CurrentWS_LicenciaNovaCompleted);
			CurrentWS.CompruebaLicenciaNovaAsync(mTipoNovaLogin, Autoescuela, SN);
		}

		void CurrentWS_LicenciaNovaCompleted(object sender, CompruebaLicenciaNovaCompletedEventArgs e)
		{
			if (TratamientoExcepcion(e.Error))
			{
				Resultado = e.Result;
			}

			if (!ReintentarConexion)
			{
				if (e.Error != null)
				{
					Resultado = e.Error.Message;
				}
				if (DatosCargados != null)
				{
					DatosCargados(this, new EventArgs());
				}
			}
		}
	}
}
