/*
 * Shows a test's question grid, optionally with the result summary, and returns the user's choice
 * to the calling activity through SetResult. The boolean "Resumen" extra picks the mode: true
 * shows only the grid. False also fills in the score, pass colour and time from
 * FormTest.CurrentTest and wires the share, review and finish buttons. Each grid button carries
 * its 1-based question number, which is returned as "Posicion". Finalizar, and Back outside
 * summary mode, return "Finalizado", while Repasar returns Canceled. Sharing asks the current test
 * for its result text and, when one arrives, hands it to Comun's share helpers.
 */
using Android.App;
using Android.Content;
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Util;

using IxlaNex;

namespace NovaSmartPhone.Android
{	
	[Activity (Label = "Nova SmartPhone", NoHistory = false, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]		
	public class FormResumen : NovaActivity
	{
		public static Selector CurrentSelector;

		private LinearLayout LayoutResultado;
		private LinearLayout LayoutBotones;
		private TableLayout LayoutPreguntas;

		private LinearLayout BtlCompartir;
		private LinearLayout BtlFacebook;
		private LinearLayout BtlTwitter;

		private bool Resumen;

		protected override void OnCreate(Bundle bundle)
		{
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Resultado);

			AddReciclar();

			Resumen = Intent.Extras.GetBoolean ("Resumen");

			RelativeLayout LayoutTitulo = (RelativeLayout)FindViewById (Resource.Id.LayoutTitulo);
			RedimensionLayout (LayoutTitulo);

			((TextView)FindViewById (Resource.Id.TituloPrincipal)).Text = FormTest.CurrentTest.Nombre;

			LayoutResultado = (LinearLayout)FindViewById (Resource.Id.LayoutResultado);
			LayoutPreguntas = (TableLayout)FindViewById (Resource.Id.LayoutPreguntas);
			LayoutBotones = (LinearLayout)FindViewById (Resource.Id.LayoutBotones);

			if (Resumen)
			{
				// In summary-only mode the result and button panels are hidden and the scroll
				// view's bottom margin is set to 0, so the scroll view reaches the bottom edge.
				LayoutResultado.Visibility = ViewStates.Gone;
				LayoutBotones.Visibility = ViewStates.Gone;

				ScrollView scrollView1 = (ScrollView)FindViewById (Resource.Id.ScrollView1);
				(scrollView1.LayoutParameters as ViewGroup.MarginLayoutParams).BottomMargin = 0;
				scrollView1 = null;
			}
			else
			{

				BtlCompartir = (LinearLayout)FindViewById (Resource.Id.BtlCompartir);
				BtlFacebook = (LinearLayout)FindViewById(Resource.Id.BtlFacebook);
				BtlTwitter = (LinearLayout)FindViewById(Resource.Id.BtlTwitter);

				BtlCompartir.Click += 
					(object sender, EventArgs e) => {

						Comun.ShowWait ();

						// Every share button follows the same order. It shows the wait indicator,
						// calls LimpiaResultadoCompartirCargado, subscribes its own handler to
						// ResultadoCompartirCargado, and then requests the text with
						// ResultadoCompartir.
						FormTest.CurrentTest.LimpiaResultadoCompartirCargado();
						FormTest.CurrentTest.ResultadoCompartirCargado += ResultadoCompartirCargado;
						FormTest.CurrentTest.ResultadoCompartir ();

					};

				BtlFacebook.Click += 
					(object sender, EventArgs e) => {

						Comun.ShowWait ();

						FormTest.CurrentTest.LimpiaResultadoCompartirCargado();
						FormTest.CurrentTest.ResultadoCompartirCargado += ResultadoCompartirCargado_Facebook;
						FormTest.CurrentTest.ResultadoCompartir ();

					};
					
				BtlTwitter.Click += 
					(object sender, EventArgs e) => {

						Comun.ShowWait ();

						FormTest.CurrentTest.LimpiaResultadoCompartirCargado();
						FormTest.CurrentTest.ResultadoCompartirCargado += ResultadoCompartirCargado_Twitter;
						FormTest.CurrentTest.ResultadoCompartir ();

					};

				((TextView)FindViewById(Resource.Id.TextViewTexto)).Text = FormTest.CurrentTest.TextoResultado;
				// The result text is green for a pass and red otherwise.
				if (FormTest.CurrentTest.Aprobado)
					((TextView)FindViewById(Resource.Id.TextViewTexto)).SetTextColor(Color.Green);
				else
					((TextView)FindViewById(Resource.Id.TextViewTexto)).SetTextColor(Color.Red);

				((TextView)FindViewById(Resource.Id.TextViewAcertadas)).Text = FormTest.CurrentTest.Acertadas.ToString();
				((TextView)FindViewById(Resource.Id.TextViewFalladas)).Text = FormTest.CurrentTest.Falladas.ToString();
				((TextView)FindViewById(Resource.Id.TextViewNoContestadas)).Text = FormTest.CurrentTest.NoContestadas.ToString();
				((TextView)FindViewById(Resource.Id.TextViewTiempo)).Text = FormTest.CurrentTest.TiempoEmpleado.ToString();
				((TextView)FindViewById(Resource.Id.TextViewPuntuacion)).Text = FormTest.CurrentTest.PuntuacionAprobar.ToString();
				((TextView)FindViewById(Resource.Id.TextViewConseguidos)).Text = FormTest.CurrentTest.PuntuacionConseguida.ToString();

				((Button)FindViewById(Resource.Id.BtnRepasar)).Click += new EventHandler(Repasar_Click);
				((Button)FindViewById(Resource.Id.BtnFinalizar)).Click += new EventHandler(Finalizar_Click);
			}

			LayoutPreguntas.RemoveAllViews();

			int PxButton = PxToRl(42);
			int PxButtonHeight = PxToRlH(42);
			int PxButtonText = PxToRl(18);

			TableRow l = null;
			// Example: 12 questions start rows at i = 0, 5 and 10. The first two rows are added
			// when the next row starts, and the row holding 11 and 12 is added after the loop.
			// With no questions, no row is added.
			for (int i = 0; i < FormTest.CurrentTest.nPreguntas ; i++) 
			{
				Pregunta mPregunta = FormTest.CurrentTest.Preguntas[i];

				// A new TableRow starts every 5 buttons and the previous row is added then. The
				// last row is added after the loop, when there is one.
				if (i%5 == 0) {
					if(l != null)
						LayoutPreguntas.AddView(l);

					l = new TableRow(this);
					l.SetGravity(GravityFlags.CenterHorizontal);
				}

				Button nuevoBoton = new Button (this);
				nuevoBoton.SetBackgroundResource (ColorPregunta (mPregunta));
				nuevoBoton.Text = ((int)(i+1)).ToString();

				TableRow.LayoutParams layout = new TableRow.LayoutParams(PxButtonHeight, PxButton);
				nuevoBoton.LayoutParameters = layout;
				ViewGroup.MarginLayoutParams c = nuevoBoton.LayoutParameters as ViewGroup.MarginLayoutParams;	
				c.BottomMargin = PxToRl(2);
				c.LeftMargin = PxToRlH(12);
				c.RightMargin = PxToRlH(12);
				c.TopMargin = PxToRl(2);

				// Question numbers from 100 up get a text size 10 px smaller.
				if ((i+1) < 100)
					nuevoBoton.SetTextSize(ComplexUnitType.Px, PxButtonText);
				else
					nuevoBoton.SetTextSize(ComplexUnitType.Px, PxButtonText - 10);

				// The boxed 1-based number stored in Tag is what MyBoton_Click sends back as
				// "Posicion".
				nuevoBoton.Tag = (Java.Lang.Object)(i+1);
				nuevoBoton.Click += new EventHandler(MyBoton_Click);
				l.AddView(nuevoBoton, layout);

				nuevoBoton.Dispose();
			}
			if (l != null)
				LayoutPreguntas.AddView (l);
			l = null;
		}

		void MyBoton_Click(object sender, EventArgs e)
		{
			Button b = (Button)sender;

			Intent intent = new Intent();
			intent.PutExtra("Posicion", (int)b.Tag);

			SetResult (Result.Ok, intent);
			Finish ();
		}

		void Finalizar_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent();
			intent.PutExtra("Finalizado", true);

			SetResult (Result.Ok, intent);
			Finish ();
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent evento)
		{

			// Outside summary mode, Back acts like Finalizar and is consumed; in summary mode the
			// default handling applies.
			if (keyCode == Keycode.Back && !Resumen) {
				Finalizar_Click(null, null);

				return true;
			}

			return base.OnKeyDown(keyCode, evento);
		}

		void Repasar_Click(object sender, EventArgs e)
		{
			// Repasar ends with Canceled and no data, which the caller can tell apart from the Ok
			// results of the grid and Finalizar.
			SetResult (Result.Canceled);
			Finish ();
		}

		public int ColorPregunta (Pregunta mPregunta)
		{
			// Unanswered questions (Respondio not above 0) keep Button5. In Examen mode an
			// answered question is only shown as answered, whatever its correctness. In other
			// modes Respondio is compared with Correcta: 2 and 2 give ButtonAcertada, while 3 and
			// 2 give ButtonFallada.
			int ColorRecurso = Resource.Drawable.Button5;
			if (mPregunta.Respondio > 0) {

				if (FormTest.CurrentTest.ModoTest == ModoTest.Examen)
					ColorRecurso = Resource.Drawable.ButtonRespondida;
				else if (mPregunta.Respondio == mPregunta.Correcta)
					ColorRecurso = Resource.Drawable.ButtonAcertada;
				else
					ColorRecurso = Resource.Drawable.ButtonFallada;
			} 

			return (int)ColorRecurso;
		}

		private void ResultadoCompartirCargado(object sender, EventArgs e)
		{
			// The wait indicator closes first. The result text, carried as sender, is then shared
			// on the UI thread, and a null sender shares nothing.
			Comun.ShowWaitClose();

			if(sender != null)				
			{
				RunOnUiThread(
					() => { 
						Comun.Compartir("Nova SmartPhone", sender.ToString());
					});
			}
		}

		private void ResultadoCompartirCargado_Facebook(object sender, EventArgs e)
		{
			// Same flow, but through the Facebook share helper.
			Comun.ShowWaitClose();

			if(sender != null)				
			{
				RunOnUiThread(
					() => { 
						Comun.CompartirFacebook("Nova SmartPhone", sender.ToString());
					});
			}
		}

		private void ResultadoCompartirCargado_Twitter(object sender, EventArgs e)
		{
			// Same flow, through the Twitter share helper.
			Comun.ShowWaitClose();

			if(sender != null)				
			{
				RunOnUiThread(	() => { 
					Comun.CompartirTwitter("Nova SmartPhone", sender.ToString());
				});
			}
		}
	}
}
