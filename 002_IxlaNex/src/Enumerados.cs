namespace IxlaNex
{
	public enum ModoTest
	{
		Ayuda,
		Examen,
		Repaso,
		Finalizado
	}

	/// <summary>
	/// Estado de un botón de respuesta. Pregunta.Estado usa los primeros nombres y AnadirIU los
	/// segundos, que valen lo mismo (btn_custom, btn_buena, btn_correcta, btn_errada, btn_examen).
	/// </summary>
	public enum EstadoBoton
	{
		Nada,
		Acertada,
		Correcta,
		Errada,
		Respondido,
		Normal = Nada,
		Seleccionado = Acertada,
		NoValida = Correcta,
		RespuestaCorrecta = Errada,
		RespuestaNoValida = Respondido
	}

	/// <summary>
	/// Los mismos miembros y en el mismo orden que IxlaNex.WS.TipoSelector, que se convierte a este.
	/// </summary>
	public enum TipoSelector
	{
		Familia,
		Coleccion,
		TestColeccion,
		Aleatorio,
		Errores,
		Repaso,
		TestRepaso
	}

	public enum Tamano
	{
		Pequeño,
		Mediano,
		Grande
	}

	public enum SO
	{
		Android
	}
}
