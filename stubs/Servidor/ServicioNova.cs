// Sustituto del servidor back-end de Nova: el servicio SOAP ServicioNova.asmx, calculado desde Datos.json y lo enviado antes.
using System.ServiceModel;
using System.Xml.Serialization;
using IxlaNex.WS;

namespace Servidor
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public interface IServicioNova
	{
		[OperationContract] DateTime InicioV2();
		[OperationContract] ResultadoLoginV2 LoginV2(string Autoescuela, string Usuario, string Password, TipoNovaLogin mTipoNovaLogin, string VerPerson, bool SoloComprobar);
		[OperationContract] ContenedorRalnoDex RalnoDexV2(int idPrueba, bool EnviaDispositivo, string SoVersion, string Fabricante, string Modelo, string BBDD, Guid idAlumno, TipoNovaLogin mTipoNovaLogin, int idIdioma, bool PrimeraVez);
		[OperationContract] ContenedorSelector SelectoresV2(TipoSelector TipoSelector, Guid Id, bool Enabled, string BBDD, Guid idAlumno);
		[OperationContract] ContenedorSelectorIdioma[] SelectoresIdiomas(Guid idAlumno, int idPrueba, string BBDD);
		[OperationContract] ContenedorTest TestV2(Guid Id, TipoTest TipoTest, bool ConFotoData, string BBDD, Guid idAlumno);
		[OperationContract] int TestFinalizadoV2(ContenedorTestFinalizadoV2 Contenedor, string BBDD, Guid idAlumno);
		[OperationContract] string ResultadoCompartido(ContenedorTestFinalizado Contenedor);
		[OperationContract] string CambiaContra(string Autoescuela, string Usuario, string Password, string Nueva, string Nueva2);
		[OperationContract] string RegistrarLicencia(string Licencia);
		[OperationContract] string CompruebaLicenciaNova(TipoNovaLogin mTipoNovaLogin, string Autoescuela, string SN);
		[OperationContract] Guid[] idImagenesPrueba(int idPrueba);
		// El cliente manda cada Guid como <guid>; SoapCore esperaría <System.Guid>.
		[OperationContract] ImagenPrueba[] GetImagenes([XmlArrayItem("guid")] Guid[] idImagenes, bool Zoom);
		[OperationContract] DatosMantenimiento GetMantenimientoProgramado();
	}

	public class ServicioNova : IServicioNova
	{
		private readonly DatosServidor Datos;
		private readonly Almacen Almacen;
		private readonly IHttpContextAccessor Contexto;

		public ServicioNova(DatosServidor Datos, Almacen Almacen, IHttpContextAccessor Contexto)
		{
			this.Datos = Datos;
			this.Almacen = Almacen;
			this.Contexto = Contexto;
		}

		// Un alumno identificado se reconoce por su AluNovaId; si no, el dispositivo por el DeviceId de la dirección.
		public static string Clave(Guid idAlumno, string DeviceId)
		{
			return idAlumno != Guid.Empty ? "alumno:" + idAlumno : "dispositivo:" + DeviceId;
		}

		private string ClaveDe(Guid idAlumno)
		{
			return Clave(idAlumno, Contexto.HttpContext?.Request.Query["DeviceId"].ToString() ?? "");
		}

		public DateTime InicioV2()
		{
			return DateTime.Now;
		}

		private UsuarioDatos BuscaUsuario(string Autoescuela, string Usuario, out AutoescuelaDatos Escuela)
		{
			Escuela = Datos.Autoescuelas.FirstOrDefault(a => string.Equals(a.Codigo, Autoescuela?.Trim(), StringComparison.OrdinalIgnoreCase));
			return Escuela?.Usuarios.FirstOrDefault(u => string.Equals(u.Usuario, Usuario?.Trim(), StringComparison.OrdinalIgnoreCase));
		}

		private string Contrasena(AutoescuelaDatos Escuela, UsuarioDatos Usuario)
		{
			string Cambiada;
			lock (Almacen.Cerrojo)
			{
				return Almacen.Contrasenas.TryGetValue(Escuela.Codigo + "|" + Usuario.Usuario, out Cambiada) ? Cambiada : Usuario.Password;
			}
		}

		// Versiones de personalización comparadas como números cuando lo son, si no como texto.
		private static bool MasNueva(string Servidor, string Cliente)
		{
			int s, c;
			if (int.TryParse(Servidor, out s) && int.TryParse(Cliente, out c))
			{
				return s > c;
			}
			return !string.IsNullOrEmpty(Servidor) && string.CompareOrdinal(Servidor, Cliente ?? "") > 0;
		}

		public ResultadoLoginV2 LoginV2(string Autoescuela, string Usuario, string Password, TipoNovaLogin mTipoNovaLogin, string VerPerson, bool SoloComprobar)
		{
			// Sin credenciales guardadas el teléfono entra sin autoescuela: sin datos de alumno ni aviso.
			if (string.IsNullOrEmpty(Autoescuela) && string.IsNullOrEmpty(Usuario))
			{
				return new ResultadoLoginV2 { Error = "", ResultadoLogin = new ResultadoLogin { BBDD = "", Autoescuela = "", Usuario = "", NovaLicencia = "", VerPerson = "" } };
			}
			AutoescuelaDatos Escuela;
			var Alumno = BuscaUsuario(Autoescuela, Usuario, out Escuela);
			if (Alumno == null)
			{
				return new ResultadoLoginV2 { Error = "No existe el usuario " + Usuario + " en la autoescuela " + Autoescuela };
			}
			if (Contrasena(Escuela, Alumno) != Password)
			{
				return new ResultadoLoginV2 { Error = "La contraseña no es correcta" };
			}
			var Login = new ResultadoLogin
			{
				AluId = Alumno.AluId,
				AluNovaId = Alumno.AluNovaId,
				BBDD = Escuela.BBDD,
				NombreCompleto = Alumno.Nombre,
				Autoescuela = Escuela.Codigo,
				Usuario = Alumno.Usuario,
				NovaLicencia = Alumno.NovaLicencia ?? "",
				VerPerson = "",
				FicherosPerson = new string[0],
				ImagesPerson = new byte[0][]
			};
			if (!SoloComprobar && MasNueva(Escuela.VerPerson, VerPerson))
			{
				Login.VerPerson = Escuela.VerPerson;
				Login.FicherosPerson = Escuela.FicherosPerson.ToArray();
				// Each personalization file name gets the same blank 96×48 PNG; the files
				// themselves are never read.
				Login.ImagesPerson = Escuela.FicherosPerson.Select(f => Imagen.Png(96, 48)).ToArray();
			}
			return new ResultadoLoginV2 { Error = "", ResultadoLogin = Login };
		}

		public string CambiaContra(string Autoescuela, string Usuario, string Password, string Nueva, string Nueva2)
		{
			AutoescuelaDatos Escuela;
			var Alumno = BuscaUsuario(Autoescuela, Usuario, out Escuela);
			if (Alumno == null || Contrasena(Escuela, Alumno) != Password)
			{
				return "La contraseña actual no es correcta";
			}
			if (string.IsNullOrEmpty(Nueva))
			{
				return "La contraseña nueva no puede estar vacía";
			}
			if (Nueva != Nueva2)
			{
				return "Las contraseñas nuevas no coinciden";
			}
			lock (Almacen.Cerrojo)
			{
				Almacen.Contrasenas[Escuela.Codigo + "|" + Alumno.Usuario] = Nueva;
			}
			return "";
		}

		public string RegistrarLicencia(string Licencia)
		{
			// Every licence string is refused; this stub never registers one.
			return "La licencia \"" + Licencia + "\" no es válida: este servidor no concede licencias";
		}

		public string CompruebaLicenciaNova(TipoNovaLogin mTipoNovaLogin, string Autoescuela, string SN)
		{
			// Always refuses, whatever the arguments; mTipoNovaLogin and SN are ignored.
			return "Sin licencia NOVA para la autoescuela " + Autoescuela + ": este servidor no concede licencias";
		}

		public ContenedorRalnoDex RalnoDexV2(int idPrueba, bool EnviaDispositivo, string SoVersion, string Fabricante, string Modelo, string BBDD, Guid idAlumno, TipoNovaLogin mTipoNovaLogin, int idIdioma, bool PrimeraVez)
		{
			var Clave = ClaveDe(idAlumno);
			if (EnviaDispositivo)
			{
				lock (Almacen.Cerrojo)
				{
					Almacen.Dispositivos[Clave] = Fabricante + " " + Modelo + " (" + SoVersion + ")";
				}
			}
			// BBDD, mTipoNovaLogin and idIdioma are ignored; an unknown idPrueba falls back to the
			// first demo test, then to the first test of all.
			var Prueba = Datos.Prueba(idPrueba) ?? Datos.Pruebas.FirstOrDefault(p => p.Demo) ?? Datos.Pruebas[0];
			var Demos = Datos.Pruebas.Where(p => p.Demo).Select(p => p.Nombre).ToList();
			// La notificación va solo en la primera carga de cada arranque; las recargas no la repiten.
			AcionesNotificacion Accion = AcionesNotificacion.Ninguna;
			if (PrimeraVez)
				Enum.TryParse(Datos.Notificacion.Accion, out Accion);
			return new ContenedorRalnoDex
			{
				Items = Datos.Pruebas.Select(p => new ItemContenedorRalnoDex { Id = p.Id, Nombre = p.Nombre, Enabled = p.Demo }).ToArray(),
				idPrueba = Prueba.Id,
				TextoLicencia = "Sin licencia: versión de demostración" + (idAlumno != Guid.Empty ? " (alumno identificado)" : ""),
				TextoLicenciaPruebas = "Ninguna prueba con licencia. De demostración: " + string.Join(", ", Demos),
				nPreguntasErrores = Almacen.Errores(Clave, Prueba.Id).Count,
				BotonAleatorias = Prueba.Plantillas.Count > 0,
				BotonEstadistica = Prueba.Estadistica,
				TieneFamilia = Prueba.Familias.Count > 0,
				TieneIdiomas = Prueba.Idiomas.Count > 0,
				AcionNotificacion = Accion,
				TextoNotificacion = PrimeraVez ? Datos.Notificacion.Texto ?? "" : ""
			};
		}

		public ContenedorSelector SelectoresV2(TipoSelector TipoSelector, Guid Id, bool Enabled, string BBDD, Guid idAlumno)
		{
			var Clave = ClaveDe(idAlumno);
			var Prueba = Datos.Busca<PruebaDatos>(Id);
			var Filas = new List<ItemContenedorSelector>();
			Func<Guid, string, IEnumerable<Resultado>, ItemContenedorSelector> Fila = (id, nombre, hechos) => new ItemContenedorSelector
			{
				Id = id,
				Nombre = nombre,
				Veces = hechos.Count(),
				Aprobado = hechos.Any(r => r.Apto)
			};
			switch (TipoSelector)
			{
				case TipoSelector.Familia:
					if (Prueba != null)
					{
						var Hechos = Almacen.De(Clave, Prueba.Id);
						Filas.AddRange(Prueba.Familias.Select(f => Fila(f.Id, f.Nombre, Hechos.Where(r => f.Colecciones.Any(c => c.Id == r.Grupo)))));
					}
					break;
				case TipoSelector.Coleccion:
					var Familia = Datos.Busca<FamiliaDatos>(Id);
					var Colecciones = Prueba != null ? Prueba.TodasColecciones() : Familia?.Colecciones;
					var PruebaColeccion = Prueba ?? Datos.Pruebas.FirstOrDefault(p => p.Familias.Contains(Familia));
					if (Colecciones != null)
					{
						var Hechos = Almacen.De(Clave, PruebaColeccion.Id);
						Filas.AddRange(Colecciones.Select(c => Fila(c.Id, c.Nombre, Hechos.Where(r => r.Grupo == c.Id))));
					}
					break;
				case TipoSelector.TestColeccion:
					var Coleccion = Datos.Busca<ColeccionDatos>(Id);
					if (Coleccion != null && Coleccion.Tests.Count > 0)
					{
						var Hechos = Almacen.De(Clave, Coleccion.Tests[0].Prueba.Id);
						Filas.AddRange(Coleccion.Tests.Select(t => Fila(t.Id, t.Nombre, Hechos.Where(r => r.IdTest == t.Id))));
					}
					break;
				case TipoSelector.Aleatorio:
					if (Prueba != null)
					{
						var Hechos = Almacen.De(Clave, Prueba.Id);
						Filas.AddRange(Prueba.Plantillas.Select(p => Fila(p.Id, p.Nombre, Hechos.Where(r => r.Grupo == p.Id))));
					}
					break;
				case TipoSelector.Errores:
					if (Prueba != null)
					{
						var Errores = Almacen.Errores(Clave, Prueba.Id).Count;
						if (Errores > 0)
						{
							Filas.Add(Fila(Id, "Preguntas falladas (" + Errores + ")", Almacen.De(Clave, Prueba.Id).Where(r => r.TipoTest == TipoTest.Errores)));
						}
					}
					break;
				case TipoSelector.Repaso:
					if (Prueba != null)
					{
						foreach (var Grupo in Almacen.De(Clave, Prueba.Id).GroupBy(r => r.Grupo))
						{
							Filas.Add(Fila(Grupo.Key, Grupo.Last().NombreGrupo, Grupo));
						}
					}
					break;
				case TipoSelector.TestRepaso:
					lock (Almacen.Cerrojo)
					{
						var Hechos = Almacen.Resultados.Where(r => r.Clave == Clave && r.Grupo == Id).ToList();
						Filas.AddRange(Hechos.Select(r => new ItemContenedorSelector
						{
							Id = r.IdResultado,
							Nombre = r.Nombre + " - " + r.Fecha.ToString("dd/MM/yyyy HH:mm") + " - " + r.Acertadas + "/" + r.Preguntas.Count,
							Veces = Hechos.Count(h => h.IdTest == r.IdTest),
							Aprobado = r.Apto
						}));
					}
					break;
			}
			// Las filas de una prueba sin licencia (ni de demostración) no se pueden usar.
			var PruebaFilas = Prueba ?? PruebaDe(Id);
			foreach (var Item in Filas)
			{
				// No licence is ever checked: a row is enabled when the caller passes Enabled or
				// when its test is marked Demo.
				Item.Enabled = Enabled || (PruebaFilas != null && PruebaFilas.Demo);
			}
			return new ContenedorSelector { Items = Filas.ToArray() };
		}

		private PruebaDatos PruebaDe(Guid Id)
		{
			var Familia = Datos.Busca<FamiliaDatos>(Id);
			if (Familia != null)
			{
				return Datos.Pruebas.FirstOrDefault(p => p.Familias.Contains(Familia));
			}
			var Coleccion = Datos.Busca<ColeccionDatos>(Id);
			if (Coleccion != null)
			{
				return Datos.Pruebas.FirstOrDefault(p => p.TodasColecciones().Contains(Coleccion));
			}
			return null;
		}

		public ContenedorSelectorIdioma[] SelectoresIdiomas(Guid idAlumno, int idPrueba, string BBDD)
		{
			var Prueba = Datos.Prueba(idPrueba);
			return Prueba == null ? new ContenedorSelectorIdioma[0] : Prueba.Idiomas.Select(i => new ContenedorSelectorIdioma { Id = i.Id, Nombre = i.Nombre }).ToArray();
		}

		private static Pregunta APregunta(PreguntaDatos Datos, bool ConFotoData, Guid Respondida)
		{
			return new Pregunta
			{
				Id = Datos.Id,
				TextoPregunta = Datos.Texto,
				Foto = Datos.FotoId,
				FotoData = ConFotoData && Datos.FotoId != Guid.Empty ? Imagen.Png(320, 240) : null,
				Respondio = Respondida == Guid.Empty ? 0 : Array.IndexOf(Datos.RespuestasId, Respondida) + 1,
				Respuestas = Datos.Respuestas.Select((texto, i) => new Respuesta
				{
					Id = Datos.RespuestasId[i],
					Texto = texto,
					Correcta = i + 1 == Datos.Correcta,
					Respondida = Datos.RespuestasId[i] == Respondida
				}).ToArray(),
				Ayudas = Datos.Ayuda.Count == 0 ? new Ayuda[0] : new[] { new Ayuda { Texto = Datos.Ayuda[0], Pagina = Datos.Ayuda.ElementAtOrDefault(1) ?? "", Libro = Datos.Ayuda.ElementAtOrDefault(2) ?? "" } }
			};
		}

		private static ContenedorTest Contenedor(string Nombre, PruebaDatos Prueba, IEnumerable<Pregunta> Preguntas, int Tiempo)
		{
			var Lista = Preguntas.ToArray();
			return new ContenedorTest
			{
				Nombre = Nombre,
				// Con menos preguntas que el aprobado del fichero, se aprueba acertando todas.
				PuntuacionAprobar = Math.Min(Prueba.Aprobar, Lista.Length),
				PuntuacionAcertadas = 1,
				PuntuacionFalladas = Prueba.Falladas,
				PuntuacionNoContestadas = 0,
				TiempoEmpleado = Tiempo,
				Preguntas = Lista
			};
		}

		public ContenedorTest TestV2(Guid Id, TipoTest TipoTest, bool ConFotoData, string BBDD, Guid idAlumno)
		{
			var Clave = ClaveDe(idAlumno);
			switch (TipoTest)
			{
				case TipoTest.Coleccion:
					var Test = Datos.Busca<TestDatos>(Id);
					if (Test == null)
					{
						throw new ArgumentException("No existe el test " + Id);
					}
					return Contenedor(Test.Nombre, Test.Prueba, Test.Preguntas.Select(i => APregunta(Test.Prueba.Preguntas[i], ConFotoData, Guid.Empty)), 0);
				case TipoTest.Aleatorio:
					var Plantilla = Datos.Busca<PlantillaDatos>(Id);
					if (Plantilla == null)
					{
						throw new ArgumentException("No existe la plantilla " + Id);
					}
					// Cada petición sortea de nuevo; el resultado vuelve con el Id de la plantilla y sus preguntas.
					var Sorteadas = Plantilla.Prueba.Preguntas.OrderBy(p => Random.Shared.Next()).Take(Plantilla.Preguntas).ToList();
					return Contenedor(Plantilla.Nombre, Plantilla.Prueba, Sorteadas.Select(p => APregunta(p, ConFotoData, Guid.Empty)), 0);
				case TipoTest.Errores:
					var Prueba = Datos.Busca<PruebaDatos>(Id) ?? throw new ArgumentException("No existe la prueba " + Id);
					var Falladas = Almacen.Errores(Clave, Prueba.Id).Select(p => Datos.Busca<PreguntaDatos>(p));
					return Contenedor("Test de errores", Prueba, Falladas.Select(p => APregunta(p, ConFotoData, Guid.Empty)), 0);
				default:
					Resultado Hecho;
					lock (Almacen.Cerrojo)
					{
						Hecho = Almacen.Resultados.FirstOrDefault(r => r.IdResultado == Id && r.Clave == Clave) ?? throw new ArgumentException("No existe el test realizado " + Id);
					}
					return Contenedor(Hecho.Nombre, Datos.Prueba(Hecho.idPrueba), Hecho.Preguntas.Select(p => APregunta(Datos.Busca<PreguntaDatos>(p.Id), ConFotoData, p.Respondida)), Hecho.Tiempo);
			}
		}

		// La respuesta elegida se busca por su Id marcado como respondido o, si no, por la posición en Respondio.
		private PreguntaGuardada Corrige(Pregunta Enviada)
		{
			var Guardada = new PreguntaGuardada { Id = Enviada.Id };
			var Datos = this.Datos.Busca<PreguntaDatos>(Enviada.Id);
			var Marcada = Enviada.Respuestas?.FirstOrDefault(r => r.Respondida);
			if (Marcada != null)
			{
				Guardada.Respondida = Marcada.Id;
			}
			else if (Datos != null && Enviada.Respondio > 0 && Enviada.Respondio <= Datos.RespuestasId.Length)
			{
				Guardada.Respondida = Datos.RespuestasId[Enviada.Respondio - 1];
			}
			Guardada.Acertada = Guardada.Respondida != Guid.Empty && (Datos != null ? Datos.RespuestaCorrecta == Guardada.Respondida : Marcada?.Correcta == true);
			return Guardada;
		}

		private Resultado Corrige(ContenedorTestFinalizado Contenedor, string Clave)
		{
			var Hecho = new Resultado
			{
				Clave = Clave,
				idPrueba = Contenedor.idPrueba,
				IdTest = Contenedor.Id,
				TipoTest = Contenedor.TipoTest,
				Tiempo = Contenedor.Tiempo,
				Apto = Contenedor.Apto,
				Preguntas = (Contenedor.Preguntas ?? new Pregunta[0]).Select(Corrige).ToList()
			};
			var Test = Datos.Busca<TestDatos>(Contenedor.Id);
			var Plantilla = Datos.Busca<PlantillaDatos>(Contenedor.Id);
			if (Test != null)
			{
				Hecho.Nombre = Test.Nombre;
				Hecho.Grupo = Test.Coleccion.Id;
				Hecho.NombreGrupo = Test.Coleccion.Nombre;
			}
			else if (Plantilla != null)
			{
				Hecho.Nombre = Plantilla.Nombre;
				Hecho.Grupo = Plantilla.Id;
				Hecho.NombreGrupo = "Aleatorios: " + Plantilla.Nombre;
			}
			else
			{
				Hecho.Nombre = Contenedor.TipoTest == TipoTest.Errores ? "Test de errores" : "Test " + Contenedor.TipoTest;
				Hecho.Grupo = DatosServidor.GuidDe("grupo:" + Contenedor.idPrueba + ":" + Contenedor.TipoTest);
				Hecho.NombreGrupo = Hecho.Nombre;
			}
			return Hecho;
		}

		public int TestFinalizadoV2(ContenedorTestFinalizadoV2 Contenedor, string BBDD, Guid idAlumno)
		{
			var Clave = ClaveDe(idAlumno);
			var Enviado = Contenedor?.ContenedorTestFinalizado ?? throw new ArgumentException("Falta el test finalizado");
			// Un test de repaso no se guarda de nuevo.
			if (Enviado.TipoTest != TipoTest.Repaso)
			{
				var Hecho = Corrige(Enviado, Clave);
				lock (Almacen.Cerrojo)
				{
					Almacen.Resultados.Add(Hecho);
				}
			}
			return Almacen.Errores(Clave, Enviado.idPrueba).Count;
		}

		public string ResultadoCompartido(ContenedorTestFinalizado Contenedor)
		{
			var Hecho = Corrige(Contenedor, "");
			var Prueba = Datos.Prueba(Contenedor.idPrueba);
			return "He hecho el " + Hecho.Nombre + " de " + (Prueba?.Nombre ?? "Nova") + ": " + Hecho.Acertadas + " de " + Hecho.Preguntas.Count
				+ " acertadas en " + Hecho.Tiempo + " min, " + (Hecho.Apto ? "APTO" : "NO APTO") + ".";
		}

		public Guid[] idImagenesPrueba(int idPrueba)
		{
			var Prueba = Datos.Prueba(idPrueba);
			if (Prueba == null)
			{
				return new Guid[0];
			}
			return Prueba.Tests().SelectMany(t => t.Preguntas).Select(i => Prueba.Preguntas[i].FotoId).Where(f => f != Guid.Empty).Distinct().ToArray();
		}

		public ImagenPrueba[] GetImagenes(Guid[] idImagenes, bool Zoom)
		{
			// Every requested Id, known or not, gets a blank PNG, 640×480 with Zoom and 320×240
			// without.
			return (idImagenes ?? new Guid[0]).Select(id => new ImagenPrueba { idImagen = id, Data = Zoom ? Imagen.Png(640, 480) : Imagen.Png(320, 240) }).ToArray();
		}

		public DatosMantenimiento GetMantenimientoProgramado()
		{
			return new DatosMantenimiento { comenzado = Datos.Mantenimiento.Comenzado, texto = Datos.Mantenimiento.Texto ?? "" };
		}
	}
}
