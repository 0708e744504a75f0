using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

namespace IxlaNex
{
	public static class Comun
	{
		public static void Log(string Etiqueta, string Mensaje)
		{
			Debug.WriteLine(Etiqueta + ": " + Mensaje);
		}

		/// <summary>
		/// El Id entero de una prueba como Guid: 3 da 00000003-0000-0000-0000-000000000000.
		/// </summary>
		public static Guid intToGuid(int Id)
		{
			return new Guid(Id, 0, 0, new byte[8]);
		}

		public static string GuidToFileName(Guid Id)
		{
			return Id.ToString("N") + ".xml";
		}

		public static void Concadena(ref string Texto, string Anadir)
		{
			Texto = Texto + Anadir;
		}

		/// <summary>
		/// Añade con el separador entre medias; un texto vacío no lleva separador delante.
		/// </summary>
		public static void Concadena(ref string Texto, string Anadir, string Separador)
		{
			if (string.IsNullOrEmpty(Texto))
				Texto = Anadir;
			else
				Texto = Texto + Separador + Anadir;
		}

		/// <summary>
		/// Error de red, de tiempo agotado o de falta de conexión, en el error o en los internos.
		/// </summary>
		public static bool EsErrorComunicaciones(Exception Ex)
		{
			for (var e = Ex; e != null; e = e.InnerException)
			{
				if (e is System.Net.WebException || e is WebException || e is SocketException
					|| e is TimeoutException || e is IOException)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Letra de una respuesta: 1 da "A".
		/// </summary>
		public static string LetraTest(int Numero)
		{
			return ((char)('A' + Numero - 1)).ToString();
		}
	}
}
