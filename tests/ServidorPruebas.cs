// Ayuda de las pruebas: construye si hace falta el sustituto del servidor back-end (stubs/Servidor), lo arranca en un puerto libre de 127.0.0.1, apunta el núcleo a él y lo para.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IxlaNex;

namespace NovaSmartPhone.Tests
{
	public class ServidorPruebas : IDisposable
	{
		public int Puerto;
		Process Proceso;

		public ServidorPruebas()
		{
			Puerto = PuertoLibre();
			Arranca();
		}

		public string Host
		{
			get { return "127.0.0.1:" + Puerto; }
		}

		public static string Raiz()
		{
			for (var Carpeta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); Carpeta != null; Carpeta = Carpeta.Parent)
			{
				if (File.Exists(Path.Combine(Carpeta.FullName, "stubs", "Servidor", "Servidor.csproj")))
					return Carpeta.FullName;
			}
			throw new DirectoryNotFoundException("No se encuentra stubs/Servidor");
		}

		static int PuertoLibre()
		{
			var Escucha = new TcpListener(IPAddress.Loopback, 0);
			Escucha.Start();
			var Libre = ((IPEndPoint)Escucha.LocalEndpoint).Port;
			Escucha.Stop();
			return Libre;
		}

		static Process Lanza(string Argumentos, string Carpeta)
		{
			var Info = new ProcessStartInfo("dotnet", Argumentos) { WorkingDirectory = Carpeta, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			// Las variables de MSBuild de «dotnet test» no deben pasar a la construcción del servidor.
			foreach (var Clave in Info.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MSBUILD", StringComparison.OrdinalIgnoreCase)).ToList())
				Info.EnvironmentVariables.Remove(Clave);
			var Nuevo = Process.Start(Info);
			Nuevo.OutputDataReceived += (s, e) => { };
			Nuevo.ErrorDataReceived += (s, e) => { };
			Nuevo.BeginOutputReadLine();
			Nuevo.BeginErrorReadLine();
			return Nuevo;
		}

		/// <summary>
		/// El Servidor.dll construido; se construye antes si falta o si sus fuentes son más nuevas.
		/// </summary>
		public static string Dll()
		{
			var Fuentes = Path.Combine(Raiz(), "stubs", "Servidor");
			var Dll = Path.Combine(Fuentes, "bin", "Debug", "net10.0", "Servidor.dll");
			var Ultima = Directory.GetFiles(Fuentes).Concat(new[] { Path.Combine(Raiz(), "002_IxlaNex", "src", "WS", "Contenedores.cs") }).Max(f => File.GetLastWriteTimeUtc(f));
			if (!File.Exists(Dll) || File.GetLastWriteTimeUtc(Dll) < Ultima)
			{
				var Construye = Lanza("build Servidor.csproj -c Debug -nologo", Fuentes);
				if (!Construye.WaitForExit(600000) || Construye.ExitCode != 0 || !File.Exists(Dll))
					throw new InvalidOperationException("No se pudo construir stubs/Servidor");
			}
			return Dll;
		}

		/// <summary>
		/// Arranca el servidor en Puerto, espera a que acepte conexiones y apunta el núcleo a él.
		/// </summary>
		public void Arranca()
		{
			Proceso = Lanza("\"" + Dll() + "\" --urls http://" + Host, Path.GetDirectoryName(Dll()));
			var Limite = DateTime.UtcNow.AddSeconds(60);
			while (true)
			{
				try
				{
					using (var Cliente = new TcpClient())
					{
						Cliente.Connect(IPAddress.Loopback, Puerto);
						break;
					}
				}
				catch (SocketException)
				{
					if (Proceso.HasExited || DateTime.UtcNow > Limite)
						throw new InvalidOperationException("El servidor de pruebas no arrancó en " + Host);
					Thread.Sleep(200);
				}
			}
			Usa();
		}

		public void Usa()
		{
			BaseWS.ServidorHost = Host;
			BaseWS.Preproduccion = null;
			BaseWS.Prerelease = null;
		}

		public void Para()
		{
			if (Proceso != null && !Proceso.HasExited)
			{
				Proceso.Kill();
				Proceso.WaitForExit(10000);
			}
			Proceso = null;
		}

		public void Dispose()
		{
			Para();
		}
	}
}
