/*
 * Holds one answer of a question: its Guid, its text, whether it is correct and whether the user
 * chose it.
 */
using System;
using IxlaNex.WS;

namespace IxlaNex
{
	public class Respuesta
	{
		public Guid Id { get; set; }
		public String Texto { get; set; }
		public bool Correcta { get; set; }
		public bool Respondida { get; set; }

		public Respuesta()
		{
		}
		public Respuesta(Guid Id, String Texto, bool Correcta, bool Respondida)
		{
			this.Id = Id;
			this.Texto = Texto;
			this.Correcta = Correcta;
			this.Respondida = Respondida;
		}
	}
}
