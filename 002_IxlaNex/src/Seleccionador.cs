/*
 * Loads the list of items shown by a test selector screen and sets its titles and flags by
 * selector kind. The TipoSelector setter fills Titulo, TituloSeleccion and the button flags, and
 * ProximoTipoSelector gives the kind for the next level. CargaDatos first tries a stored container
 * when offline and otherwise calls SelectoresV2. Both paths end in the same handler, which builds
 * SeleccionItems and raises DatosCargados.
 */
using System;
using System.Collections.Generic;
using IxlaNex.WS;
using IxlaNex.IO;

namespace IxlaNex
{
	public class ItemSeleccion
	{
		public bool Apto;
		public Guid Id { get; set; }
		public string Nombre { get; set; }
		public int Veces { get; set; }
		public bool Aprobado { get; set; }
		public bool Enabled { get; set; }
		/// <summary>
		/// A negative Veces gives a single space; 1 gives "Realizado 1 Vez" and 3 gives "Realizado
		/// 3 Veces".
		/// </summary>
		public string Descripcion
		{
			get
			{
				if (Veces < 0)
					return " ";
				else
                    return  "Realizado " + Veces.ToString() + (Veces == 1 ?  " Vez" : " Veces");
			}
		}
		/// <summary>
		/// Versión para cargar un ItemSeleccion desde el storage
		/// </summary>
		public ItemSeleccion()
		{
		}

		public ItemSeleccion(Guid Id, string Nombre, int Veces, bool Aprobado, bool Enabled)
		{
			this.Id = Id;
			this.Nombre = Nombre;
			this.Veces = Veces;
			this.Aprobado = Aprobado;
			this.Enabled = Enabled;
		}
	}

	public class Selector : BaseWS
	{
		public List<ItemSeleccion> SeleccionItems;
		public String Titulo;
		public String TituloSeleccion;
		public ModoTest ModoTest;

		public Guid Id { get; set; }
		public bool TieneBotonExamenAyuda = true;
		public bool TieneSubSelector = true;
		protected RalnoDex RalnoDex;
		TipoSelector _TipoSelector;
		protected bool LeerStorage = true;

		public Selector(RalnoDex RalnoDex)
		{
			this.RalnoDex = RalnoDex;
			// RalnoDex.SelectedItem must be set when the selector is built, because its integer Id
			// becomes the selector's Guid.
			Id = Comun.intToGuid(RalnoDex.SelectedItem.Id);
		}

		public TipoSelector TipoSelector
		{
			get { return _TipoSelector; }
			set
			{
				_TipoSelector = value;

				switch (_TipoSelector)
				{
					case TipoSelector.Familia:
						Titulo = "test de colección";
						TituloSeleccion = "seleccione una familia";
						TieneBotonExamenAyuda = true;
						TieneSubSelector = true;
						break;

					case TipoSelector.Aleatorio:
						Titulo = "test preguntas aleatorias";
						TituloSeleccion = "seleccione plantilla";
						TieneBotonExamenAyuda = true;
						TieneSubSelector = false;
						break;

					case TipoSelector.Coleccion:
						Titulo = "test de colección";
						TituloSeleccion = "seleccione colección";
						TieneBotonExamenAyuda = true;
						TieneSubSelector = true;
						break;

					case TipoSelector.TestColeccion:
						Titulo = "test de colección";
						TituloSeleccion = "seleccione el test";
						TieneBotonExamenAyuda = true;
						TieneSubSelector = true;
						break;

					case TipoSelector.Repaso:
						Titulo = "test de repaso";
						TituloSeleccion = "seleccione colección";
						TieneBotonExamenAyuda = false;
						TieneSubSelector = true;
						// ModoTest is assigned only for the two Repaso kinds; every other kind
						// keeps whatever ModoTest already held.
						ModoTest = ModoTest.Repaso;
						break;

					case TipoSelector.TestRepaso:
						Titulo = "test de repaso";
						TituloSeleccion = "seleccione el test";
						TieneBotonExamenAyuda = false;
						TieneSubSelector = true;
						ModoTest = ModoTest.Repaso;
						break;

					case TipoSelector.Errores:
						Titulo = "test de errores";
						TituloSeleccion = "";
						TieneBotonExamenAyuda = true;
						TieneSubSelector = false;
						break;
				}
			}
		}
 
		/// <summary>
		/// Familia leads to Coleccion, Coleccion leads to TestColeccion and Repaso leads to
		/// TestRepaso; every other kind returns itself.
		/// </summary>
		public TipoSelector ProximoTipoSelector
		{
			get
			{
				if (TipoSelector == TipoSelector.Familia)
					return TipoSelector.Coleccion;

				if (TipoSelector == TipoSelector.Coleccion)
					return TipoSelector.TestColeccion;

				if (TipoSelector == TipoSelector.Repaso)
					return TipoSelector.TestRepaso;

				return TipoSelector;
			}
		}

		public bool DatosCargados_Asignado
		{
			get { return DatosCargados != null; }
		}
		public event EventHandler DatosCargados;

		public override void CargaDatos()
		{
			base.CargaDatos();
			if (!ReadContenedor())
			{
				IniciaWS();
				CurrentWS.SelectoresV2Completed += new IxlaNex.WS.SelectoresV2CompletedEventHandler(MyWS_SelectoresCompleted);
				// The enum cast maps by underlying value, so both TipoSelector enums must keep the
				// same numbering.
				CurrentWS.SelectoresV2Async(((IxlaNex.WS.TipoSelector)TipoSelector), Id, RalnoDex.SelectedItem.Enabled, 
					RalnoDex.BBDD, RalnoDex.idAlumno);
			}
		}
 
		protected virtual void MyWS_SelectoresCompleted(object server, SelectoresV2CompletedEventArgs e)
		{
			// Comprobamos que la invocación se ha realizado sin error
			if (TratamientoExcepcion(e.Error))
			{
				ContenedorSelector selector = e.Result;
 
				// A fresh list is built on every reply that passes TratamientoExcepcion, and a
				// null container leaves it empty; a failed reply leaves the previous list
				// untouched.
				SeleccionItems = new List<ItemSeleccion>();
				if (selector != null)
				{
                    foreach (var item in selector.Items)
					{
                        SeleccionItems.Add(new ItemSeleccion(
                            item.Id, item.Nombre, RalnoDex.OnLine ? item.Veces : -1, RalnoDex.OnLine ? item.Aprobado : false, item.Enabled));
					}
				}
 
			}
			if (!ReintentarConexion)
			{
				if (DatosCargados != null)
				{
					DatosCargados(this, new EventArgs());
				}
			}
		}
//OFFLINE COLECCION
		private bool ReadContenedor()
		{
			if (RalnoDex.OnLine)
				return false;

			// && binds tighter than ||, so storage is read only when LeerStorage is true and the
			// kind is Coleccion or TestColeccion.
			if (!LeerStorage || TipoSelector != TipoSelector.Coleccion && TipoSelector != TipoSelector.TestColeccion)
				return false;

			if (RalnoDex.NucleoStorage.FileExists( Comun.GuidToFileName(Id)))
			{
				WS.ContenedorSelector Respuesta;

				try
				{
					Respuesta = (WS.ContenedorSelector)ReadObject(Comun.GuidToFileName(Id), typeof(WS.ContenedorSelector));
					// The stored container is wrapped as an error-free completion, so it goes
					// through the same handler as a web reply.
					MyWS_SelectoresCompleted(this, new WS.SelectoresV2CompletedEventArgs(new object[] { Respuesta }, null, false, null));
					return true;
				}
				catch
				{
					// Any exception, whether from reading or from inside the handler and its
					// DatosCargados subscribers, returns false, so CargaDatos falls back to the
					// web service.
					return false;
				}
			}

			return false;
		}
	}
}
