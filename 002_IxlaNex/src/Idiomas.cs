/*
 * Loads the language selectors for the current student, selected item and database from the web
 * service into Resultado, then raises DatosCargados once ReintentarConexion is false.
 */
using System;
using System.Collections.Generic;
using IxlaNex.WS;

namespace IxlaNex
{
	public class Idiomas : BaseWS
	{
		protected RalnoDex RalnoDex;
 
		public Idiomas(RalnoDex RalnoDex)
		{
			this.RalnoDex = RalnoDex;
		}

		/// <summary>
		/// Stays null until a reply passes TratamientoExcepcion; the reply array is then copied
		/// into a new list.
		/// </summary>
		public List<ContenedorSelectorIdioma> Resultado;

		public bool DatosCargados_Asignado
		{
			get { return DatosCargados != null; }
		}
		public event EventHandler DatosCargados;



		public override void CargaDatos()
		{
			base.CargaDatos();
 
			IniciaWS();
			CurrentWS.SelectoresIdiomasCompleted += new IxlaNex.WS.SelectoresIdiomasCompletedEventHandler(MyWS_SelectoresIdiomasCompleted);
			// RalnoDex.SelectedItem must be set before this call, since its Id is read here.
			CurrentWS.SelectoresIdiomasAsync(RalnoDex.idAlumno, RalnoDex.SelectedItem.Id, RalnoDex.BBDD);
		}

		void MyWS_SelectoresIdiomasCompleted(object server, SelectoresIdiomasCompletedEventArgs e)
		{
			// Comprobamos que la invocación se ha realizado sin error
			if (TratamientoExcepcion(e.Error))
			{
				Resultado = new List<ContenedorSelectorIdioma>(e.Result);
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
