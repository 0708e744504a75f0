// Sustituto del servidor back-end de Nova: lo que la app ha enviado (resultados, dispositivos, contraseñas cambiadas), en memoria.
using IxlaNex.WS;

namespace Servidor
{
	public class PreguntaGuardada
	{
		public Guid Id;
		public Guid Respondida;
		public bool Acertada;
	}

	public class Resultado
	{
		public Guid IdResultado = Guid.NewGuid();
		public string Clave;
		public int idPrueba;
		public Guid IdTest;
		public TipoTest TipoTest;
		public string Nombre;
		public Guid Grupo;
		public string NombreGrupo;
		public int Tiempo;
		public bool Apto;
		public DateTime Fecha = DateTime.Now;
		public List<PreguntaGuardada> Preguntas = new List<PreguntaGuardada>();

		public int Acertadas
		{
			get { return Preguntas.Count(p => p.Acertada); }
		}
	}

	public class Almacen
	{
		public readonly object Cerrojo = new object();
		public readonly List<Resultado> Resultados = new List<Resultado>();
		public readonly Dictionary<string, string> Dispositivos = new Dictionary<string, string>();
		// Contraseñas cambiadas con CambiaContra: autoescuela|usuario -> contraseña.
		public readonly Dictionary<string, string> Contrasenas = new Dictionary<string, string>();

		public List<Resultado> De(string Clave, int idPrueba)
		{
			lock (Cerrojo)
			{
				return Resultados.Where(r => r.Clave == Clave && r.idPrueba == idPrueba).ToList();
			}
		}

		// Preguntas de la prueba cuya última respuesta fue errónea (las no contestadas no cambian nada).
		public List<Guid> Errores(string Clave, int idPrueba)
		{
			var Ultima = new Dictionary<Guid, bool>();
			var Orden = new List<Guid>();
			foreach (var Resultado in De(Clave, idPrueba))
			{
				foreach (var Pregunta in Resultado.Preguntas.Where(p => p.Respondida != Guid.Empty))
				{
					if (!Ultima.ContainsKey(Pregunta.Id))
					{
						Orden.Add(Pregunta.Id);
					}
					Ultima[Pregunta.Id] = Pregunta.Acertada;
				}
			}
			return Orden.Where(id => !Ultima[id]).ToList();
		}
	}
}
