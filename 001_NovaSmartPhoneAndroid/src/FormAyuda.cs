/*
 * Shows the help entries (Ayudas) of one test question and lets the user page through them by
 * swiping. The question is taken from FormTest.CurrentTest.Preguntas, using the "Posicion" extra
 * directly as the index. Touches on the activity and on the WebView both go to one
 * GestureDetectorCompat. Its OnFling turns a horizontal fling into OnSwipeLeft or OnSwipeRight,
 * which move the 1-based NumeroAyuda cyclically and call CargaAyuda to render that entry's HTML,
 * book and page. The question needs at least one entry, because CargaAyuda always reads an element
 * of Ayudas.
 */
using Android.App;
using Android.Content;
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Content.Res;

using IxlaNex;
using Android.Webkit;
using Android.Support.V4.View;

namespace NovaSmartPhone.Android
{	
	[Activity (Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]		
	public class FormAyuda : NovaActivity, GestureDetector.IOnGestureListener, View.IOnTouchListener
	{		
		/// <summary>
		/// Fling limits, in pixels and pixels per second: a swipe needs over 150 px of travel and
		/// over 200 px/s of speed, and a horizontal one may drift at most 150 px vertically.
		/// </summary>
		private readonly int SWIPE_MIN_DISTANCE = 150;
		private static int SWIPE_MAX_OFF_PATH = 150;
		private static int SWIPE_THRESHOLD_VELOCITY = 200;

		private int NumeroAyuda = 1;
		private GestureDetectorCompat gestureDetector;
		private Pregunta mPregunta;

		private TextView textViewTitulo2;
		private TextView TextViewPagina;
		private TextView TextViewLibro;
		private global::Android.Webkit.WebView webViewAyuda;

		protected override void OnCreate(Bundle bundle)
		{	
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Ayuda);

			AddReciclar();

			LinearLayout LayoutTitulo = (LinearLayout)FindViewById (Resource.Id.LayoutTitulo);
			RedimensionLayout (LayoutTitulo);

			mPregunta = FormTest.CurrentTest.Preguntas[Intent.Extras.GetInt ("Posicion")];
			textViewTitulo2 = (TextView)FindViewById (Resource.Id.textViewTitulo2);
			webViewAyuda = (WebView)FindViewById (Resource.Id.webViewAyuda);
			TextViewPagina = (TextView)FindViewById (Resource.Id.TextViewPagina);
			TextViewLibro = (TextView)FindViewById (Resource.Id.TextViewLibro);
			gestureDetector = new GestureDetectorCompat(this, this);

			webViewAyuda.SetOnTouchListener (this);

			textViewTitulo2.Text = "";
			if (mPregunta.Ayudas.Count > 1)
				textViewTitulo2.Text = "HAY " + mPregunta.Ayudas.Count.ToString () + " AYUDAS";

			CargaAyuda ();
		}		

		public override bool OnTouchEvent(MotionEvent e)
		{
			// The detector sees every event first. The base handler runs and decides the result
			// only when the detector did not consume the event.
			return !this.gestureDetector.OnTouchEvent(e) && base.OnTouchEvent (e);
		}

		public bool OnTouch (View v, MotionEvent e)
		{			
			// When this returns false, the WebView goes on with its own touch handling, so the
			// page can still scroll.
			return !this.gestureDetector.OnTouchEvent(e) && base.OnTouchEvent (e);
		}

		// -- implements IOnGestureListener
		public bool OnDown(MotionEvent e)
		{
			return false;
		}

		public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
		{
			bool result = false;
			try
			{
				float diffY = e2.GetY() - e1.GetY();
				float diffX = e2.GetX() - e1.GetX();
				// Example: diffX = -200, diffY = 40 and velocityX = -500 take this branch. The
				// fling passes the drift check (40 ≤ 150), the distance test (200 > 150) and the
				// speed test (500 > 200), and since diffX is negative it calls OnSwipeLeft.
				if (Math.Abs(diffX) > Math.Abs(diffY))
				{
					if (Math.Abs(diffY) > SWIPE_MAX_OFF_PATH)
						return false;

					if (Math.Abs(diffX) > SWIPE_MIN_DISTANCE && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
					{
						if (diffX > 0.0)
						{
							return this.OnSwipeRight();
						}
						else
						{
							return this.OnSwipeLeft();
						}
					}
				}
				else
				{
					if (Math.Abs(diffY) > SWIPE_MIN_DISTANCE && Math.Abs(velocityY) > SWIPE_THRESHOLD_VELOCITY)
					{
						if (Math.Abs(diffY) > SWIPE_MAX_OFF_PATH)
							return false;

						if (diffY > 0.0)
						{
							return this.OnSwipeBottom();
						}
						else
						{
							return this.OnSwipeTop();
						}
					}
				}
			}
			catch (System.Exception exception)
			{
				// Any exception is only logged to the console, and the fling counts as not
				// handled.
				Console.WriteLine(exception.Message);
			}

			return result;
		}

		public void OnLongPress(MotionEvent e)
		{
		}

		public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
		{
			return false;
		}

		public void OnShowPress(MotionEvent e)
		{
		}

		public bool OnSingleTapUp(MotionEvent e)
		{
			return false;
		}

		public bool OnSwipeLeft()
		{
			// Example with 3 entries: swiping left from 3 wraps to 1. With a single entry nothing
			// changes and false is returned.
			if (mPregunta.Ayudas.Count > 1) {
				if (NumeroAyuda == mPregunta.Ayudas.Count)
					NumeroAyuda = 1;
				else
					NumeroAyuda++;

				CargaAyuda ();
				return true;
			} else
				return false;
		}			

		public bool OnSwipeRight()
		{
			// Swiping right moves back one entry, wrapping from 1 to Ayudas.Count.
			if (mPregunta.Ayudas.Count > 1) {
				if (NumeroAyuda == 1)
					NumeroAyuda = mPregunta.Ayudas.Count;
				else
					NumeroAyuda--;

				CargaAyuda ();
				return true;
			} else
				return false;
		}

		public bool OnSwipeBottom()
		{
			return false;
		}

		public bool OnSwipeTop()
		{
			return false;
		}

		public void CargaAyuda()
		{			
			if (mPregunta.Ayudas.Count > 1)
				textViewTitulo2.Text = string.Format("Ayuda {0} de {1}",NumeroAyuda, mPregunta.Ayudas.Count);
			else
				textViewTitulo2.Text = "Ayuda de pregunta";
			
			webViewAyuda.LoadData (mPregunta.Ayudas [NumeroAyuda - 1].Texto, "text/html; charset=UTF-8", null);

			TextViewLibro.Text = mPregunta.Ayudas [NumeroAyuda - 1].Libro;
			TextViewPagina.Text = mPregunta.Ayudas [NumeroAyuda - 1].Pagina;
		}

	}
}
