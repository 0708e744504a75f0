// Ayuda de las pruebas del núcleo contra el sustituto del servidor: un hilo de interfaz con su SynchronizationContext, como el del teléfono.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace NovaSmartPhone.Tests
{
	/// <summary>
	/// Un hilo con su SynchronizationContext, como el hilo de la interfaz del teléfono: las
	/// respuestas del cliente SOAP vuelven a él, de una en una.
	/// </summary>
	public class HiloInterfaz : SynchronizationContext, IDisposable
	{
		readonly BlockingCollection<Action> Cola = new BlockingCollection<Action>();

		public HiloInterfaz()
		{
			var Hilo = new Thread(() =>
			{
				SetSynchronizationContext(this);
				foreach (var Accion in Cola.GetConsumingEnumerable())
					Accion();
			}) { IsBackground = true };
			Hilo.Start();
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			Cola.Add(() => d(state));
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			var Hecho = new ManualResetEvent(false);
			Post(s => { d(s); Hecho.Set(); }, state);
			Hecho.WaitOne();
		}

		public override SynchronizationContext CreateCopy()
		{
			return this;
		}

		public void Dispose()
		{
			Cola.CompleteAdding();
		}
	}
}
