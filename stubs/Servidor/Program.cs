// Sustituto del servidor back-end de Nova: arranque en local, el servicio SOAP bajo las tres direcciones y las páginas (fotos, estadística, web).
using System.IO.Compression;
using System.Net;
using System.Text;
using IxlaNex.WS;
using Servidor;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter((Categoria, Nivel) => Nivel >= LogLevel.Warning || Categoria == "Microsoft.Hosting.Lifetime");
var FicheroDatos = Environment.GetEnvironmentVariable("NOVA_DATOS") ?? Path.Combine(AppContext.BaseDirectory, "Datos.json");
var Datos = DatosServidor.Carga(FicheroDatos);
builder.Services.AddSingleton(Datos);
builder.Services.AddSingleton(new Almacen());
builder.Services.AddHttpContextAccessor();
builder.Services.AddSoapCore();
builder.Services.AddScoped<IServicioNova, ServicioNova>();
var app = builder.Build();

string[] Entornos = { "produccion", "preproduccion", "prerelease" };
foreach (var Entorno in Entornos)
{
	((IApplicationBuilder)app).UseSoapEndpoint<IServicioNova>(o =>
	{
		o.Path = "/" + Entorno + "/ServicioNova.asmx";
		o.EncoderOptions = new[] { new SoapEncoderOptions() };
		o.SoapSerializer = SoapSerializer.XmlSerializer;
		o.CaseInsensitivePath = true;
	});
}

app.MapGet("/{entorno}/Foto.aspx", (string entorno, string Id, string Size) =>
{
	Guid Foto;
	if (!Entornos.Contains(entorno) || !Guid.TryParse(Id, out Foto) || !Datos.Fotos().Contains(Foto))
	{
		return Results.NotFound();
	}
	// Any known photo Id is served as a blank white PNG, 640×480 when Size is "H" and 320×240
	// otherwise; the photo named in the data is never read.
	return Results.Bytes(Size == "H" ? Imagen.Png(640, 480) : Imagen.Png(320, 240), "image/png");
});

app.MapGet("/{entorno}/Estadistica.aspx", (string entorno, HttpRequest Peticion, Almacen Almacen) =>
{
	var Q = Peticion.Query;
	if (Q["Logout"] == "S")
	{
		return Results.Content(Pagina("Estadística", "<p>Sesión cerrada.</p>"), "text/html; charset=utf-8");
	}
	Guid AluNovaId;
	Guid.TryParse(Q["AluNovaId"], out AluNovaId);
	int idPrueba;
	int.TryParse(Q["idPrueba"], out idPrueba);
	var Prueba = Datos.Prueba(idPrueba);
	if (Prueba == null)
	{
		return Results.Content(Pagina("Estadística", "<p>Prueba desconocida.</p>"), "text/html; charset=utf-8");
	}
	var Hechos = Almacen.De(ServicioNova.Clave(AluNovaId, Q["DeviceId"].ToString()), idPrueba);
	var Html = new StringBuilder();
	Html.Append("<h2>" + WebUtility.HtmlEncode(Prueba.Nombre) + "</h2>");
	Html.Append("<p>Tests realizados: " + Hechos.Count + ". Aptos: " + Hechos.Count(h => h.Apto) + ". Preguntas acertadas: "
		+ Hechos.Sum(h => h.Acertadas) + " de " + Hechos.Sum(h => h.Preguntas.Count) + ".</p>");
	if (Hechos.Count > 0)
	{
		Html.Append("<table><tr><th>Fecha</th><th>Test</th><th>Acertadas</th><th>Minutos</th><th>Resultado</th></tr>");
		foreach (var Hecho in Hechos)
		{
			Html.Append("<tr><td>" + Hecho.Fecha.ToString("dd/MM/yyyy HH:mm") + "</td><td>" + WebUtility.HtmlEncode(Hecho.Nombre) + "</td><td>" + Hecho.Acertadas + "/" + Hecho.Preguntas.Count
				+ "</td><td>" + Hecho.Tiempo + "</td><td>" + (Hecho.Apto ? "Apto" : "No apto") + "</td></tr>");
		}
		Html.Append("</table>");
	}
	return Results.Content(Pagina("Estadística", Html.ToString()), "text/html; charset=utf-8");
});

app.MapGet("/web", () => Results.Content(Pagina("Nova", "<h1>Nova</h1><p>Tests de autoescuela: " + string.Join(", ", Datos.Pruebas.Select(p => WebUtility.HtmlEncode(p.Nombre)))
	+ ".</p>"), "text/html; charset=utf-8"));

app.Run();

static string Pagina(string Titulo, string Cuerpo)
{
	return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Titulo + "</title></head><body>" + Cuerpo + "</body></html>";
}

namespace Servidor
{
	// Imágenes de relleno: PNG en blanco del tamaño pedido.
	public static class Imagen
	{
		public static byte[] Png(int Ancho, int Alto)
		{
			var Crudo = new byte[(Ancho * 3 + 1) * Alto];
			for (int i = 0; i < Crudo.Length; i++)
			{
				Crudo[i] = i % (Ancho * 3 + 1) == 0 ? (byte)0 : (byte)255;
			}
			var Comprimido = new MemoryStream();
			using (var Z = new ZLibStream(Comprimido, CompressionLevel.Optimal, true))
			{
				Z.Write(Crudo, 0, Crudo.Length);
			}
			var Salida = new MemoryStream();
			Salida.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var Cabecera = new byte[13];
			Escribe(Cabecera, 0, (uint)Ancho);
			Escribe(Cabecera, 4, (uint)Alto);
			Cabecera[8] = 8;
			Cabecera[9] = 2;
			Trozo(Salida, "IHDR", Cabecera);
			Trozo(Salida, "IDAT", Comprimido.ToArray());
			Trozo(Salida, "IEND", new byte[0]);
			return Salida.ToArray();
		}

		private static void Escribe(byte[] Destino, int Posicion, uint Valor)
		{
			Destino[Posicion] = (byte)(Valor >> 24);
			Destino[Posicion + 1] = (byte)(Valor >> 16);
			Destino[Posicion + 2] = (byte)(Valor >> 8);
			Destino[Posicion + 3] = (byte)Valor;
		}

		private static void Trozo(Stream Salida, string Tipo, byte[] Contenido)
		{
			var Largo = new byte[4];
			Escribe(Largo, 0, (uint)Contenido.Length);
			Salida.Write(Largo);
			var Cuerpo = Encoding.ASCII.GetBytes(Tipo).Concat(Contenido).ToArray();
			Salida.Write(Cuerpo);
			uint Crc = 0xFFFFFFFF;
			foreach (var b in Cuerpo)
			{
				Crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					Crc = (Crc & 1) != 0 ? 0xEDB88320 ^ (Crc >> 1) : Crc >> 1;
				}
			}
			var Fin = new byte[4];
			Escribe(Fin, 0, ~Crc);
			Salida.Write(Fin);
		}
	}
}
