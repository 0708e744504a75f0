// Cliente SOAP del servicio web de Nova, en la forma que genera la herramienta wsdl.
// Los datos que viajan están en Contenedores.cs.
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace IxlaNex.WS
{
	[WebServiceBinding(Name = "ServicioNovaSoap", Namespace = "http://tempuri.org/")]
	public partial class ServicioNova : SoapHttpClientProtocol
	{
		/// <summary>
		/// Url is fixed here from BaseWS.Server and BaseWS.Parametros; later changes to
		/// ServidorHost, Preproduccion, Prerelease or Dispositivo reach only clients built
		/// afterwards, so an existing client keeps its old address.
		/// </summary>
		public ServicioNova()
		{
			this.Url = BaseWS.Server + "/ServicioNova.asmx?" + BaseWS.Parametros;
		}

		/// <summary>
		/// Completion callback for InvokeAsync, created on the first asynchronous InicioV2 call and
		/// reused by every later one on this client.
		/// </summary>
		private SendOrPostCallback InicioV2OperationCompleted;
		/// <summary>
		/// IniciaWS(true) subscribes here to set BaseWS.DiferenciaHora from the server's time.
		/// </summary>
		public event InicioV2CompletedEventHandler InicioV2Completed;

		/// <summary>
		/// Document/literal wrapped: the request is an InicioV2 element in the tempuri namespace,
		/// and the SOAP action must match the one the server declares.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/InicioV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public System.DateTime InicioV2()
		{
			// Invoke blocks until the reply arrives and throws on a SOAP fault or a network error;
			// the name must be this method's own, as the base class finds the call's SOAP metadata
			// by it.
			object[] results = this.Invoke("InicioV2", new object[0]);
			// The return value comes back as the first element of results.
			return ((System.DateTime)(results[0]));
		}

		public void InicioV2Async()
		{
			// Forwards with a null userState, which the completed event hands back as UserState.
			this.InicioV2Async(null);
		}

		public void InicioV2Async(object userState)
		{
			if (this.InicioV2OperationCompleted == null)
			{
				this.InicioV2OperationCompleted = new SendOrPostCallback(this.OnInicioV2OperationCompleted);
			}
			// Returns at once; when the call ends the base class calls the callback with an
			// InvokeCompletedEventArgs holding results, error and cancellation.
			this.InvokeAsync("InicioV2", new object[0], this.InicioV2OperationCompleted, userState);
		}

		private void OnInicioV2OperationCompleted(object arg)
		{
			// With no subscriber the reply, including any error, is dropped without notice.
			if (this.InicioV2Completed != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// The Result getter of the new args rethrows Error, so handlers check e.Error
				// first, as IniciaWS does.
				this.InicioV2Completed(this, new InicioV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback LoginV2OperationCompleted;
		public event LoginV2CompletedEventHandler LoginV2Completed;

		/// <summary>
		/// SOAP action and wrapper element name must match the server's LoginV2.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/LoginV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ResultadoLoginV2 LoginV2(string Autoescuela, string Usuario, string Password, TipoNovaLogin mTipoNovaLogin, string VerPerson, bool SoloComprobar)
		{
			// Arguments go in declaration order, which is the order of the elements inside the
			// wrapped request.
			object[] results = this.Invoke("LoginV2", new object[] { Autoescuela, Usuario, Password, mTipoNovaLogin, VerPerson, SoloComprobar });
			return ((ResultadoLoginV2)(results[0]));
		}

		public void LoginV2Async(string Autoescuela, string Usuario, string Password, TipoNovaLogin mTipoNovaLogin, string VerPerson, bool SoloComprobar)
		{
			// The same call with a null userState.
			this.LoginV2Async(Autoescuela, Usuario, Password, mTipoNovaLogin, VerPerson, SoloComprobar, null);
		}

		public void LoginV2Async(string Autoescuela, string Usuario, string Password, TipoNovaLogin mTipoNovaLogin, string VerPerson, bool SoloComprobar, object userState)
		{
			if (this.LoginV2OperationCompleted == null)
			{
				this.LoginV2OperationCompleted = new SendOrPostCallback(this.OnLoginV2OperationCompleted);
			}
			// The arguments are packed into a new array when the call is made, not when it
			// completes.
			this.InvokeAsync("LoginV2", new object[] { Autoescuela, Usuario, Password, mTipoNovaLogin, VerPerson, SoloComprobar }, this.LoginV2OperationCompleted, userState);
		}

		private void OnLoginV2OperationCompleted(object arg)
		{
			// No subscriber: the result is discarded.
			if (this.LoginV2Completed != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// The Result of these args is a ResultadoLoginV2 whose Error string is separate
				// from the transport error in e.Error; a call can succeed at the transport level
				// and still carry an Error text.
				this.LoginV2Completed(this, new LoginV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback RalnoDexV2OperationCompleted;
		public event RalnoDexV2CompletedEventHandler RalnoDexV2Completed;

		/// <summary>
		/// Ten wrapped parameters; their names and order must match the server's RalnoDexV2.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/RalnoDexV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ContenedorRalnoDex RalnoDexV2(int idPrueba, bool EnviaDispositivo, string SoVersion, string Fabricante, string Modelo, string BBDD, System.Guid idAlumno, TipoNovaLogin mTipoNovaLogin, int idIdioma, bool PrimeraVez)
		{
			// Arguments in declaration order; swapping two of the same type, such as SoVersion and
			// Fabricante, would still compile and send each value to the other parameter.
			object[] results = this.Invoke("RalnoDexV2", new object[] { idPrueba, EnviaDispositivo, SoVersion, Fabricante, Modelo, BBDD, idAlumno, mTipoNovaLogin, idIdioma, PrimeraVez });
			return ((ContenedorRalnoDex)(results[0]));
		}

		public void RalnoDexV2Async(int idPrueba, bool EnviaDispositivo, string SoVersion, string Fabricante, string Modelo, string BBDD, System.Guid idAlumno, TipoNovaLogin mTipoNovaLogin, int idIdioma, bool PrimeraVez)
		{
			// Null userState, as in the other short overloads.
			this.RalnoDexV2Async(idPrueba, EnviaDispositivo, SoVersion, Fabricante, Modelo, BBDD, idAlumno, mTipoNovaLogin, idIdioma, PrimeraVez, null);
		}

		public void RalnoDexV2Async(int idPrueba, bool EnviaDispositivo, string SoVersion, string Fabricante, string Modelo, string BBDD, System.Guid idAlumno, TipoNovaLogin mTipoNovaLogin, int idIdioma, bool PrimeraVez, object userState)
		{
			if (this.RalnoDexV2OperationCompleted == null)
			{
				// Created once and kept in the field, so repeated calls share one delegate.
				this.RalnoDexV2OperationCompleted = new SendOrPostCallback(this.OnRalnoDexV2OperationCompleted);
			}
			// The ten values are captured in the array now; changing the caller's variables
			// afterwards does not alter the request.
			this.InvokeAsync("RalnoDexV2", new object[] { idPrueba, EnviaDispositivo, SoVersion, Fabricante, Modelo, BBDD, idAlumno, mTipoNovaLogin, idIdioma, PrimeraVez }, this.RalnoDexV2OperationCompleted, userState);
		}

		private void OnRalnoDexV2OperationCompleted(object arg)
		{
			if (this.RalnoDexV2Completed != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// The args expose the reply as ContenedorRalnoDex through Result.
				this.RalnoDexV2Completed(this, new RalnoDexV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback SelectoresV2OperationCompleted;
		public event SelectoresV2CompletedEventHandler SelectoresV2Completed;

		/// <summary>
		/// The SOAP action names SelectoresV2; a rename on either side breaks the call.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/SelectoresV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ContenedorSelector SelectoresV2(TipoSelector TipoSelector, System.Guid Id, bool Enabled, string BBDD, System.Guid idAlumno)
		{
			// TipoSelector is the IxlaNex.WS enum and XmlSerializer writes enums by member name,
			// so TipoSelector.Errores travels as the text Errores, not as 4.
			object[] results = this.Invoke("SelectoresV2", new object[] { TipoSelector, Id, Enabled, BBDD, idAlumno });
			return ((ContenedorSelector)(results[0]));
		}

		public void SelectoresV2Async(TipoSelector TipoSelector, System.Guid Id, bool Enabled, string BBDD, System.Guid idAlumno)
		{
			// Null userState again.
			this.SelectoresV2Async(TipoSelector, Id, Enabled, BBDD, idAlumno, null);
		}

		public void SelectoresV2Async(TipoSelector TipoSelector, System.Guid Id, bool Enabled, string BBDD, System.Guid idAlumno, object userState)
		{
			if (this.SelectoresV2OperationCompleted == null)
			{
				this.SelectoresV2OperationCompleted = new SendOrPostCallback(this.OnSelectoresV2OperationCompleted);
			}
			// Returns immediately; OnSelectoresV2OperationCompleted runs when the reply or error
			// arrives.
			this.InvokeAsync("SelectoresV2", new object[] { TipoSelector, Id, Enabled, BBDD, idAlumno }, this.SelectoresV2OperationCompleted, userState);
		}

		private void OnSelectoresV2OperationCompleted(object arg)
		{
			if (this.SelectoresV2Completed != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// Forwards results, error, cancellation and userState unchanged to the
				// subscribers.
				this.SelectoresV2Completed(this, new SelectoresV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback SelectoresIdiomasOperationCompleted;
		public event SelectoresIdiomasCompletedEventHandler SelectoresIdiomasCompleted;

		/// <summary>
		/// Wrapped call taking the student, the test id and BBDD.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/SelectoresIdiomas", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ContenedorSelectorIdioma[] SelectoresIdiomas(System.Guid idAlumno, int idPrueba, string BBDD)
		{
			// The reply is an array built by XmlSerializer from the repeated elements of the
			// response.
			object[] results = this.Invoke("SelectoresIdiomas", new object[] { idAlumno, idPrueba, BBDD });
			return ((ContenedorSelectorIdioma[])(results[0]));
		}

		public void SelectoresIdiomasAsync(System.Guid idAlumno, int idPrueba, string BBDD)
		{
			this.SelectoresIdiomasAsync(idAlumno, idPrueba, BBDD, null);
		}

		public void SelectoresIdiomasAsync(System.Guid idAlumno, int idPrueba, string BBDD, object userState)
		{
			if (this.SelectoresIdiomasOperationCompleted == null)
			{
				this.SelectoresIdiomasOperationCompleted = new SendOrPostCallback(this.OnSelectoresIdiomasOperationCompleted);
			}
			// Reuses the callback created by the first asynchronous call on this client.
			this.InvokeAsync("SelectoresIdiomas", new object[] { idAlumno, idPrueba, BBDD }, this.SelectoresIdiomasOperationCompleted, userState);
		}

		private void OnSelectoresIdiomasOperationCompleted(object arg)
		{
			if (this.SelectoresIdiomasCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// Subscribers get the array through Result, which throws if the call failed.
				this.SelectoresIdiomasCompleted(this, new SelectoresIdiomasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback TestV2OperationCompleted;
		public event TestV2CompletedEventHandler TestV2Completed;

		/// <summary>
		/// Wrapped call returning one full test.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/TestV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ContenedorTest TestV2(System.Guid Id, TipoTest TipoTest, bool ConFotoData, string BBDD, System.Guid idAlumno)
		{
			// ConFotoData goes to the server with the test Id, its TipoTest, BBDD and the student
			// id.
			object[] results = this.Invoke("TestV2", new object[] { Id, TipoTest, ConFotoData, BBDD, idAlumno });
			return ((ContenedorTest)(results[0]));
		}

		public void TestV2Async(System.Guid Id, TipoTest TipoTest, bool ConFotoData, string BBDD, System.Guid idAlumno)
		{
			this.TestV2Async(Id, TipoTest, ConFotoData, BBDD, idAlumno, null);
		}

		public void TestV2Async(System.Guid Id, TipoTest TipoTest, bool ConFotoData, string BBDD, System.Guid idAlumno, object userState)
		{
			if (this.TestV2OperationCompleted == null)
			{
				this.TestV2OperationCompleted = new SendOrPostCallback(this.OnTestV2OperationCompleted);
			}
			// Same pattern: arguments packed, callback attached, method returns before the reply.
			this.InvokeAsync("TestV2", new object[] { Id, TipoTest, ConFotoData, BBDD, idAlumno }, this.TestV2OperationCompleted, userState);
		}

		private void OnTestV2OperationCompleted(object arg)
		{
			if (this.TestV2Completed != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// The args expose the ContenedorTest through Result.
				this.TestV2Completed(this, new TestV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback TestFinalizadoV2OperationCompleted;
		public event TestFinalizadoV2CompletedEventHandler TestFinalizadoV2Completed;

		/// <summary>
		/// Sends the finished test inside the V2 wrapper and gets an int back.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/TestFinalizadoV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public int TestFinalizadoV2(ContenedorTestFinalizadoV2 Contenedor, string BBDD, System.Guid idAlumno)
		{
			// The int answer is unboxed from results[0]; a reply of another type throws
			// InvalidCastException.
			object[] results = this.Invoke("TestFinalizadoV2", new object[] { Contenedor, BBDD, idAlumno });
			return ((int)(results[0]));
		}

		public void TestFinalizadoV2Async(ContenedorTestFinalizadoV2 Contenedor, string BBDD, System.Guid idAlumno)
		{
			this.TestFinalizadoV2Async(Contenedor, BBDD, idAlumno, null);
		}

		public void TestFinalizadoV2Async(ContenedorTestFinalizadoV2 Contenedor, string BBDD, System.Guid idAlumno, object userState)
		{
			if (this.TestFinalizadoV2OperationCompleted == null)
			{
				this.TestFinalizadoV2OperationCompleted = new SendOrPostCallback(this.OnTestFinalizadoV2OperationCompleted);
			}
			// The whole Contenedor, including its Preguntas array, is serialized into the request.
			this.InvokeAsync("TestFinalizadoV2", new object[] { Contenedor, BBDD, idAlumno }, this.TestFinalizadoV2OperationCompleted, userState);
		}

		private void OnTestFinalizadoV2OperationCompleted(object arg)
		{
			if (this.TestFinalizadoV2Completed != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// Result of these args is the int answer.
				this.TestFinalizadoV2Completed(this, new TestFinalizadoV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback ResultadoCompartidoOperationCompleted;
		public event ResultadoCompartidoCompletedEventHandler ResultadoCompartidoCompleted;

		/// <summary>
		/// SOAP action ResultadoCompartido, single parameter.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/ResultadoCompartido", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string ResultadoCompartido(ContenedorTestFinalizado Contenedor)
		{
			// Takes the plain ContenedorTestFinalizado, not the V2 wrapper, and returns a string.
			object[] results = this.Invoke("ResultadoCompartido", new object[] { Contenedor });
			return ((string)(results[0]));
		}

		public void ResultadoCompartidoAsync(ContenedorTestFinalizado Contenedor)
		{
			this.ResultadoCompartidoAsync(Contenedor, null);
		}

		public void ResultadoCompartidoAsync(ContenedorTestFinalizado Contenedor, object userState)
		{
			if (this.ResultadoCompartidoOperationCompleted == null)
			{
				this.ResultadoCompartidoOperationCompleted = new SendOrPostCallback(this.OnResultadoCompartidoOperationCompleted);
			}
			// One argument packed in the array; the callback is shared by later calls.
			this.InvokeAsync("ResultadoCompartido", new object[] { Contenedor }, this.ResultadoCompartidoOperationCompleted, userState);
		}

		private void OnResultadoCompartidoOperationCompleted(object arg)
		{
			if (this.ResultadoCompartidoCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				this.ResultadoCompartidoCompleted(this, new ResultadoCompartidoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback CambiaContraOperationCompleted;
		public event CambiaContraCompletedEventHandler CambiaContraCompleted;

		/// <summary>
		/// Five string parameters in a fixed order.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/CambiaContra", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string CambiaContra(string Autoescuela, string Usuario, string Password, string Nueva, string Nueva2)
		{
			// Nueva and Nueva2 are both sent; swapping arguments of the same type would still
			// compile.
			object[] results = this.Invoke("CambiaContra", new object[] { Autoescuela, Usuario, Password, Nueva, Nueva2 });
			return ((string)(results[0]));
		}

		public void CambiaContraAsync(string Autoescuela, string Usuario, string Password, string Nueva, string Nueva2)
		{
			this.CambiaContraAsync(Autoescuela, Usuario, Password, Nueva, Nueva2, null);
		}

		public void CambiaContraAsync(string Autoescuela, string Usuario, string Password, string Nueva, string Nueva2, object userState)
		{
			if (this.CambiaContraOperationCompleted == null)
			{
				this.CambiaContraOperationCompleted = new SendOrPostCallback(this.OnCambiaContraOperationCompleted);
			}
			// Returns at once; the string reply arrives through CambiaContraCompleted.
			this.InvokeAsync("CambiaContra", new object[] { Autoescuela, Usuario, Password, Nueva, Nueva2 }, this.CambiaContraOperationCompleted, userState);
		}

		private void OnCambiaContraOperationCompleted(object arg)
		{
			if (this.CambiaContraCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				this.CambiaContraCompleted(this, new CambiaContraCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback RegistrarLicenciaOperationCompleted;
		public event RegistrarLicenciaCompletedEventHandler RegistrarLicenciaCompleted;

		/// <summary>
		/// One string in, one string out.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/RegistrarLicencia", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string RegistrarLicencia(string Licencia)
		{
			// The licence text is the only argument.
			object[] results = this.Invoke("RegistrarLicencia", new object[] { Licencia });
			return ((string)(results[0]));
		}

		public void RegistrarLicenciaAsync(string Licencia)
		{
			this.RegistrarLicenciaAsync(Licencia, null);
		}

		public void RegistrarLicenciaAsync(string Licencia, object userState)
		{
			if (this.RegistrarLicenciaOperationCompleted == null)
			{
				this.RegistrarLicenciaOperationCompleted = new SendOrPostCallback(this.OnRegistrarLicenciaOperationCompleted);
			}
			// Asynchronous form of the same call, completing through RegistrarLicenciaCompleted.
			this.InvokeAsync("RegistrarLicencia", new object[] { Licencia }, this.RegistrarLicenciaOperationCompleted, userState);
		}

		private void OnRegistrarLicenciaOperationCompleted(object arg)
		{
			if (this.RegistrarLicenciaCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				this.RegistrarLicenciaCompleted(this, new RegistrarLicenciaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback CompruebaLicenciaNovaOperationCompleted;
		public event CompruebaLicenciaNovaCompletedEventHandler CompruebaLicenciaNovaCompleted;

		/// <summary>
		/// Takes a TipoNovaLogin, which XmlSerializer writes by member name, plus two strings.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/CompruebaLicenciaNova", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string CompruebaLicenciaNova(TipoNovaLogin mTipoNovaLogin, string Autoescuela, string SN)
		{
			// Arguments in declaration order: login kind, Autoescuela, then SN.
			object[] results = this.Invoke("CompruebaLicenciaNova", new object[] { mTipoNovaLogin, Autoescuela, SN });
			return ((string)(results[0]));
		}

		public void CompruebaLicenciaNovaAsync(TipoNovaLogin mTipoNovaLogin, string Autoescuela, string SN)
		{
			this.CompruebaLicenciaNovaAsync(mTipoNovaLogin, Autoescuela, SN, null);
		}

		public void CompruebaLicenciaNovaAsync(TipoNovaLogin mTipoNovaLogin, string Autoescuela, string SN, object userState)
		{
			if (this.CompruebaLicenciaNovaOperationCompleted == null)
			{
				this.CompruebaLicenciaNovaOperationCompleted = new SendOrPostCallback(this.OnCompruebaLicenciaNovaOperationCompleted);
			}
			// Packs the three arguments and returns before the reply.
			this.InvokeAsync("CompruebaLicenciaNova", new object[] { mTipoNovaLogin, Autoescuela, SN }, this.CompruebaLicenciaNovaOperationCompleted, userState);
		}

		private void OnCompruebaLicenciaNovaOperationCompleted(object arg)
		{
			if (this.CompruebaLicenciaNovaCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				this.CompruebaLicenciaNovaCompleted(this, new CompruebaLicenciaNovaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback idImagenesPruebaOperationCompleted;
		public event idImagenesPruebaCompletedEventHandler idImagenesPruebaCompleted;

		/// <summary>
		/// Returns image ids for a test id.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/idImagenesPrueba", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public System.Guid[] idImagenesPrueba(int idPrueba)
		{
			object[] results = this.Invoke("idImagenesPrueba", new object[] { idPrueba });
			// The Guid[] it returns has the type GetImagenes takes as idImagenes.
			return ((System.Guid[])(results[0]));
		}

		public void idImagenesPruebaAsync(int idPrueba)
		{
			this.idImagenesPruebaAsync(idPrueba, null);
		}

		public void idImagenesPruebaAsync(int idPrueba, object userState)
		{
			if (this.idImagenesPruebaOperationCompleted == null)
			{
				this.idImagenesPruebaOperationCompleted = new SendOrPostCallback(this.OnidImagenesPruebaOperationCompleted);
			}
			// Returns immediately; the ids arrive through idImagenesPruebaCompleted.
			this.InvokeAsync("idImagenesPrueba", new object[] { idPrueba }, this.idImagenesPruebaOperationCompleted, userState);
		}

		private void OnidImagenesPruebaOperationCompleted(object arg)
		{
			if (this.idImagenesPruebaCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				this.idImagenesPruebaCompleted(this, new idImagenesPruebaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback GetImagenesOperationCompleted;
		public event GetImagenesCompletedEventHandler GetImagenesCompleted;

		/// <summary>
		/// Takes an id array and the Zoom flag, and returns pictures with their bytes.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/GetImagenes", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ImagenPrueba[] GetImagenes(System.Guid[] idImagenes, bool Zoom)
		{
			// The whole id array is serialized into one request.
			object[] results = this.Invoke("GetImagenes", new object[] { idImagenes, Zoom });
			return ((ImagenPrueba[])(results[0]));
		}

		public void GetImagenesAsync(System.Guid[] idImagenes, bool Zoom)
		{
			this.GetImagenesAsync(idImagenes, Zoom, null);
		}

		public void GetImagenesAsync(System.Guid[] idImagenes, bool Zoom, object userState)
		{
			if (this.GetImagenesOperationCompleted == null)
			{
				this.GetImagenesOperationCompleted = new SendOrPostCallback(this.OnGetImagenesOperationCompleted);
			}
			// The array reference is stored in the argument array when the call starts.
			this.InvokeAsync("GetImagenes", new object[] { idImagenes, Zoom }, this.GetImagenesOperationCompleted, userState);
		}

		private void OnGetImagenesOperationCompleted(object arg)
		{
			if (this.GetImagenesCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				this.GetImagenesCompleted(this, new GetImagenesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		private SendOrPostCallback GetMantenimientoProgramadoOperationCompleted;
		public event GetMantenimientoProgramadoCompletedEventHandler GetMantenimientoProgramadoCompleted;

		[SoapDocumentMethod("http://tempuri.org/GetMantenimientoProgramado", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DatosMantenimiento GetMantenimientoProgramado()
		{
			// No arguments, yet an empty array is still passed, as Invoke expects one.
			object[] results = this.Invoke("GetMantenimientoProgramado", new object[0]);
			return ((DatosMantenimiento)(results[0]));
		}

		public void GetMantenimientoProgramadoAsync()
		{
			this.GetMantenimientoProgramadoAsync(null);
		}

		public void GetMantenimientoProgramadoAsync(object userState)
		{
			if (this.GetMantenimientoProgramadoOperationCompleted == null)
			{
				this.GetMantenimientoProgramadoOperationCompleted = new SendOrPostCallback(this.OnGetMantenimientoProgramadoOperationCompleted);
			}
			// Asynchronous form with no arguments either.
			this.InvokeAsync("GetMantenimientoProgramado", new object[0], this.GetMantenimientoProgramadoOperationCompleted, userState);
		}

		private void OnGetMantenimientoProgramadoOperationCompleted(object arg)
		{
			if (this.GetMantenimientoProgramadoCompleted != null)
			{
				InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
				// The args expose DatosMantenimiento through Result.
				this.GetMantenimientoProgramadoCompleted(this, new GetMantenimientoProgramadoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
	}

	/// <summary>
	/// Handler signature for InicioV2Completed; sender is the ServicioNova client that made the
	/// call.
	/// </summary>
	public delegate void InicioV2CompletedEventHandler(object sender, InicioV2CompletedEventArgs e);

	public partial class InicioV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		/// <summary>
		/// Raw results of the call; element 0 holds the return value.
		/// </summary>
		private object[] results;

		/// <summary>
		/// Internal: only this assembly's completion callbacks build these args.
		/// </summary>
		internal InicioV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public System.DateTime Result
		{
			get
			{
				// Throws TargetInvocationException wrapping Error when the call failed, or
				// InvalidOperationException when it was cancelled, before results are read.
				this.RaiseExceptionIfNecessary();
				// Unboxes the DateTime; IniciaWS turns it into UTC ticks and subtracts the local
				// UTC ticks.
				return ((System.DateTime)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for LoginV2Completed.
	/// </summary>
	public delegate void LoginV2CompletedEventHandler(object sender, LoginV2CompletedEventArgs e);

	public partial class LoginV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal LoginV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ResultadoLoginV2 Result
		{
			get
			{
				// Same check as every Result getter here: a failed or cancelled call throws
				// instead of returning.
				this.RaiseExceptionIfNecessary();
				// The ResultadoLoginV2 may still hold its own Error text even when this getter
				// succeeds.
				return ((ResultadoLoginV2)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for RalnoDexV2Completed.
	/// </summary>
	public delegate void RalnoDexV2CompletedEventHandler(object sender, RalnoDexV2CompletedEventArgs e);

	public partial class RalnoDexV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal RalnoDexV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ContenedorRalnoDex Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Reading Result once per handler is enough; each read repeats the error check.
				return ((ContenedorRalnoDex)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for SelectoresV2Completed.
	/// </summary>
	public delegate void SelectoresV2CompletedEventHandler(object sender, SelectoresV2CompletedEventArgs e);

	public partial class SelectoresV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal SelectoresV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ContenedorSelector Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Cast of the first result to ContenedorSelector.
				return ((ContenedorSelector)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for SelectoresIdiomasCompleted.
	/// </summary>
	public delegate void SelectoresIdiomasCompletedEventHandler(object sender, SelectoresIdiomasCompletedEventArgs e);

	public partial class SelectoresIdiomasCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal SelectoresIdiomasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ContenedorSelectorIdioma[] Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Cast of the first result to the language array.
				return ((ContenedorSelectorIdioma[])(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for TestV2Completed.
	/// </summary>
	public delegate void TestV2CompletedEventHandler(object sender, TestV2CompletedEventArgs e);

	public partial class TestV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal TestV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ContenedorTest Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Cast of the first result to ContenedorTest.
				return ((ContenedorTest)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for TestFinalizadoV2Completed.
	/// </summary>
	public delegate void TestFinalizadoV2CompletedEventHandler(object sender, TestFinalizadoV2CompletedEventArgs e);

	public partial class TestFinalizadoV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal TestFinalizadoV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public int Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Unboxes the int; a missing result would fail here, after the error check.
				return ((int)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for ResultadoCompartidoCompleted.
	/// </summary>
	public delegate void ResultadoCompartidoCompletedEventHandler(object sender, ResultadoCompartidoCompletedEventArgs e);

	public partial class ResultadoCompartidoCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal ResultadoCompartidoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for CambiaContraCompleted.
	/// </summary>
	public delegate void CambiaContraCompletedEventHandler(object sender, CambiaContraCompletedEventArgs e);

	public partial class CambiaContraCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal CambiaContraCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for RegistrarLicenciaCompleted.
	/// </summary>
	public delegate void RegistrarLicenciaCompletedEventHandler(object sender, RegistrarLicenciaCompletedEventArgs e);

	public partial class RegistrarLicenciaCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal RegistrarLicenciaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for CompruebaLicenciaNovaCompleted.
	/// </summary>
	public delegate void CompruebaLicenciaNovaCompletedEventHandler(object sender, CompruebaLicenciaNovaCompletedEventArgs e);

	public partial class CompruebaLicenciaNovaCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal CompruebaLicenciaNovaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((string)(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for idImagenesPruebaCompleted.
	/// </summary>
	public delegate void idImagenesPruebaCompletedEventHandler(object sender, idImagenesPruebaCompletedEventArgs e);

	public partial class idImagenesPruebaCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal idImagenesPruebaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public System.Guid[] Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Cast of the first result to the Guid array GetImagenes accepts.
				return ((System.Guid[])(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for GetImagenesCompleted.
	/// </summary>
	public delegate void GetImagenesCompletedEventHandler(object sender, GetImagenesCompletedEventArgs e);

	public partial class GetImagenesCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetImagenesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public ImagenPrueba[] Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Cast of the first result to the ImagenPrueba array.
				return ((ImagenPrueba[])(this.results[0]));
			}
		}
	}

	/// <summary>
	/// Handler signature for GetMantenimientoProgramadoCompleted.
	/// </summary>
	public delegate void GetMantenimientoProgramadoCompletedEventHandler(object sender, GetMantenimientoProgramadoCompletedEventArgs e);

	public partial class GetMantenimientoProgramadoCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetMantenimientoProgramadoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public DatosMantenimiento Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				// Cast of the first result to DatosMantenimiento.
				return ((DatosMantenimiento)(this.results[0]));
			}
		}
	}
}
