// Sustituto del servidor back-end de Nova: modelo del fichero de datos (Datos.json) y su índice por Guid.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Servidor
{
	public class DatosServidor
	{
		public MantenimientoDatos Mantenimiento = new MantenimientoDatos();
		public NotificacionDatos Notificacion = new NotificacionDatos();
		public List<PruebaDatos> Pruebas = new List<PruebaDatos>();
		public List<AutoescuelaDatos> Autoescuelas = new List<AutoescuelaDatos>();

		[JsonIgnore]
		public Dictionary<Guid, object> Indice = new Dictionary<Guid, object>();

		public static DatosServidor Carga(string Fichero)
		{
			var Opciones = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			var Datos = JsonSerializer.Deserialize<DatosServidor>(File.ReadAllText(Fichero), Opciones);
			Datos.Indexa();
			return Datos;
		}

		// Los Guid salen del lugar de cada elemento en el fichero, así son estables entre arranques.
		public static Guid GuidDe(string Clave)
		{
			return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(Clave)));
		}

		// El mismo Guid que Comun.intToGuid del núcleo.
		public static Guid IntToGuid(int i)
		{
			return new Guid(i, 0, 0, new byte[8]);
		}

		private void Indexa()
		{
			foreach (var Prueba in Pruebas)
			{
				Indice[IntToGuid(Prueba.Id)] = Prueba;
				for (int i = 0; i < Prueba.Preguntas.Count; i++)
				{
					var Pregunta = Prueba.Preguntas[i];
					Pregunta.Prueba = Prueba;
					// Ids are derived from each item's position in Datos.json, not stored in it,
					// so inserting or reordering questions, answers, tests or collections gives
					// them new Guids, and results already held in the store stop matching.
					Pregunta.Id = GuidDe("pregunta:" + Prueba.Id + ":" + i);
					Pregunta.RespuestasId = Pregunta.Respuestas.Select((r, j) => GuidDe("respuesta:" + Prueba.Id + ":" + i + ":" + j)).ToArray();
					Pregunta.FotoId = string.IsNullOrEmpty(Pregunta.Foto) ? Guid.Empty : GuidDe("foto:" + Pregunta.Foto);
					Indice[Pregunta.Id] = Pregunta;
				}
				for (int f = 0; f < Prueba.Familias.Count; f++)
				{
					Prueba.Familias[f].Id = GuidDe("familia:" + Prueba.Id + ":" + f);
					Indice[Prueba.Familias[f].Id] = Prueba.Familias[f];
				}
				var Colecciones = Prueba.TodasColecciones();
				for (int c = 0; c < Colecciones.Count; c++)
				{
					Colecciones[c].Id = GuidDe("coleccion:" + Prueba.Id + ":" + c);
					Indice[Colecciones[c].Id] = Colecciones[c];
					for (int t = 0; t < Colecciones[c].Tests.Count; t++)
					{
						var Test = Colecciones[c].Tests[t];
						Test.Id = GuidDe("test:" + Prueba.Id + ":" + c + ":" + t);
						Test.Coleccion = Colecciones[c];
						Test.Prueba = Prueba;
						Indice[Test.Id] = Test;
					}
				}
				for (int p = 0; p < Prueba.Plantillas.Count; p++)
				{
					Prueba.Plantillas[p].Id = GuidDe("plantilla:" + Prueba.Id + ":" + p);
					Prueba.Plantillas[p].Prueba = Prueba;
					Indice[Prueba.Plantillas[p].Id] = Prueba.Plantillas[p];
				}
			}
		}

		public T Busca<T>(Guid Id) where T : class
		{
			object Elemento;
			return Indice.TryGetValue(Id, out Elemento) ? Elemento as T : null;
		}

		public PruebaDatos Prueba(int Id)
		{
			return Pruebas.FirstOrDefault(p => p.Id == Id);
		}

		public IEnumerable<Guid> Fotos()
		{
			return Pruebas.SelectMany(p => p.Preguntas).Where(p => p.FotoId != Guid.Empty).Select(p => p.FotoId);
		}
	}

	public class MantenimientoDatos
	{
		public bool Comenzado;
		public string Texto = "";
	}

	public class NotificacionDatos
	{
		public string Accion = "Ninguna";
		public string Texto = "";
	}

	public class PruebaDatos
	{
		public int Id;
		public string Nombre;
		public bool Demo;
		public bool Estadistica;
		public float Aprobar;
		public float Falladas;
		public List<IdiomaDatos> Idiomas = new List<IdiomaDatos>();
		public List<PreguntaDatos> Preguntas = new List<PreguntaDatos>();
		public List<FamiliaDatos> Familias = new List<FamiliaDatos>();
		public List<ColeccionDatos> Colecciones = new List<ColeccionDatos>();
		public List<PlantillaDatos> Plantillas = new List<PlantillaDatos>();

		// Con familias, las colecciones de la prueba son las de todas sus familias.
		public List<ColeccionDatos> TodasColecciones()
		{
			return Colecciones.Concat(Familias.SelectMany(f => f.Colecciones)).ToList();
		}

		public IEnumerable<TestDatos> Tests()
		{
			return TodasColecciones().SelectMany(c => c.Tests);
		}
	}

	public class IdiomaDatos
	{
		public int Id;
		public string Nombre;
	}

	public class PreguntaDatos
	{
		public string Texto;
		public string Foto;
		public int Correcta;
		public List<string> Respuestas = new List<string>();
		// Texto, página y libro.
		public List<string> Ayuda = new List<string>();
		[JsonIgnore] public Guid Id;
		[JsonIgnore] public Guid FotoId;
		[JsonIgnore] public Guid[] RespuestasId;
		[JsonIgnore] public PruebaDatos Prueba;

		public Guid RespuestaCorrecta
		{
			get { return RespuestasId[Correcta - 1]; }
		}
	}

	public class FamiliaDatos
	{
		public string Nombre;
		public List<ColeccionDatos> Colecciones = new List<ColeccionDatos>();
		[JsonIgnore] public Guid Id;
	}

	public class ColeccionDatos
	{
		public string Nombre;
		public List<TestDatos> Tests = new List<TestDatos>();
		[JsonIgnore] public Guid Id;
	}

	public class TestDatos
	{
		public string Nombre;
		public List<int> Preguntas = new List<int>();
		[JsonIgnore] public Guid Id;
		[JsonIgnore] public ColeccionDatos Coleccion;
		[JsonIgnore] public PruebaDatos Prueba;
	}

	public class PlantillaDatos
	{
		public string Nombre;
		public int Preguntas;
		[JsonIgnore] public Guid Id;
		[JsonIgnore] public PruebaDatos Prueba;
	}

	public class AutoescuelaDatos
	{
		public string Codigo;
		public string Nombre;
		public string BBDD;
		public string VerPerson = "";
		public List<string> FicherosPerson = new List<string>();
		public List<UsuarioDatos> Usuarios = new List<UsuarioDatos>();
	}

	public class UsuarioDatos
	{
		public string Usuario;
		public string Password;
		public string Nombre;
		public int AluId;
		public Guid AluNovaId;
		public string NovaLicencia = "";
	}
}
