/*
 * Button that records which question and answer it stands for, both -1 until set, and whose Texto
 * property also updates the visible Text.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace NovaSmartPhone
{
	public class BotonRespuesta : Button
	{
		private string _Texto = "";

		public IxlaNex.Pregunta Pregunta;
		public int nRespuesta = -1;
		public int nPregunta = -1;

		public BotonRespuesta(Context Context)
			: base(Context)
		{
		}

		public string Texto
		{
			get
			{
				return _Texto;
			}
			set
			{
				_Texto = value;
				this.Text = value;
			}
		}
	}
}
