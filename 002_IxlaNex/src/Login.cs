/*
 * Signs a user in through the web service in two steps: InicioV2 is called first only while
 * DiferenciaHora holds long.MaxValue, and then LoginV2 sends the Autoescuela, user, password,
 * login type and current VerPerson. A successful login stores DatosLogin on RalnoDex and writes
 * the returned person images to storage, while an error text from the server goes to Warning. A
 * ten-second timer aborts a stalled InicioV2 call, and DatosCargados is raised at the end unless
 * ReintentarConexion is set.
 */
using System;
using IxlaNex.WS;
using System.IO;
using System.Threading;
using IxlaNex.IO;

namespace IxlaNex
{
	public class Login : BaseWS
	{
		protected RalnoDex RalnoDex;
		public bool ImagesPerson;
		System.Threading.Timer TimerTimeOut;
 

		public Login(RalnoDex RalnoDex)
		{
			this.RalnoDex = RalnoDex;
		}

		public bool DatosCargados_Asignado
		{
			get { return DatosCargados != null; }
		}
		public event EventHandler DatosCargados;

		public IxlaNex.WS.TipoNovaLogin mTipoNovaLogin;
		public string Autoescuela { get; set; }
		public string Usuario { get; set; }
		public string Password { get; set; }
		public string Warning = string.Empty;

		public override void CargaDatos()
		{
			// Cleared first, so a failed or rejected login does not leave the previous login data
			// in place.
			RalnoDex.mDatosLogin = null;

			base.CargaDatos();

			GeneraExcepcion = false;
			if (DiferenciaHora == long.MaxValue)
			{
				IniciaWS(true);
				TimerTimeOut = new Timer(TimerTimeOut_Tick);
				TimerTimeOut.Change(TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));

				Comun.Log("Nova", "InicioV2");
				CurrentWS.InicioV2Completed += new IxlaNex.WS.InicioV2CompletedEventHandler(MyWS_InicioV2Completed);
				CurrentWS.InicioV2Async();
			}
			else
			{
				// With null arguments the handler skips the error check and goes straight to
				// LoginV2.
				MyWS_InicioV2Completed(null, null);
			}
		}

		/// <summary>
		/// Runs only if InicioV2 has not completed within ten seconds; the timer is disposed on the
		/// first tick, so it does not fire again.
		/// </summary>
		void TimerTimeOut_Tick(object state)
		{
			CurrentWS.Abort();
			if (TimerTimeOut != null)
			{
				TimerTimeOut.Dispose();
			}
			TimerTimeOut = null;

		}

		void MyWS_InicioV2Completed(object server, InicioV2CompletedEventArgs e)
		{
			if (TimerTimeOut != null)
			{
				TimerTimeOut.Dispose();
			}
			TimerTimeOut = null;

			// A non-null reply that fails TratamientoExcepcion ends the sequence here, without
			// starting LoginV2 or raising DatosCargados.
			if (e != null && !TratamientoExcepcion(e.Error, e))
				return;

			if (e == null || e.Error == null)
			{
				IniciaWS();
				Comun.Log("Nova", "LoginV2");
				CurrentWS.LoginV2Completed += new IxlaNex.WS.LoginV2CompletedEventHandler(MyWS_LoginCompleted);
				CurrentWS.LoginV2Async(Autoescuela, Usuario, Password, mTipoNovaLogin, RalnoDex.VerPerson, false);
			}
		}

		void MyWS_LoginCompleted(object server, LoginV2CompletedEventArgs e)
		{
			//Comprobamos la invocación se ha realizado sin error
			if (TratamientoExcepcion(e.Error))
			{

				Comun.Log("Nova", "LoginV2 respondio " + e.Result.ToString());
				Warning = string.Empty;
				ResultadoLoginV2 Respuesta = e.Result;
				if (Respuesta.Error != null && Respuesta.Error != string.Empty)
				{
					Warning = Respuesta.Error;
					Respuesta = null;
				}
				else
				{
					Comun.Log("Nova", "LoginV2 RalnoDex inicio ");
					RalnoDex.mDatosLogin = new DatosLogin(Respuesta.ResultadoLogin) { Password = Password };

					// FicherosPerson and ImagesPerson are paired by index, so image i is written
					// under file name i.
					if (Respuesta.ResultadoLogin.VerPerson.Length > 0)
					{
						for (int i = 0; i < Respuesta.ResultadoLogin.FicherosPerson.Length; i++)
						{
							// Obtenemos la nueva imagen 
							byte[] img = Respuesta.ResultadoLogin.ImagesPerson[i];
							// Obtenemos el nombre del fichero 
							string NomfichImg = Respuesta.ResultadoLogin.FicherosPerson[i];
							// Skips any name that is empty, rooted or has a '..' segment; for
							// example, 'img/a.png' is written, while '../a.png' and '/a.png' are
							// skipped.
							if (!EsRutaRelativa(NomfichImg))
								continue;
							using (Stream stream = RalnoDex.NucleoStorage.WriteStream(NomfichImg))
							{
								stream.Write(img, 0, img.Length);
								stream.Close();
							}
						}
						// VerPerson is updated only after all the images have been written.
						RalnoDex.VerPerson = Respuesta.ResultadoLogin.VerPerson;
						ImagesPerson = true;
					}
					Comun.Log("Nova", "LoginV2 RalnoDex fin ");
				}
			}
			if(!ReintentarConexion)
			{
                Comun.Log("Nova", "Invocar_DatosCargados login");
				Invocar_DatosCargados();
			}
		}

		private static bool EsRutaRelativa(string nombre)
		{
			if (string.IsNullOrEmpty(nombre) || Path.IsPathRooted(nombre))
				return false;
			foreach (string parte in nombre.Split('/', '\\'))
			{
				if (parte == "..")
					return false;
			}
			return true;
		}

		public override void Invocar_DatosCargados()
		{
			if (DatosCargados != null)
			{
				DatosCargados(this, new EventArgs());
			}
		}
	}
}
