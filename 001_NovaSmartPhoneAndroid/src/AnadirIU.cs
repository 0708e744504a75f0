/*
 * Builds the views for a question screen: a scaled image, question and answer text views, a
 * horizontal row for each answer, and lettered answer buttons styled by answer state. Every
 * factory uses NovaActivity.CurrentActivity as context and reads sizes from
 * FormMain.CurrentRalnoDex, so both must be set before any call. BotonRespuesta applies its first
 * state through CambiaBoton, which can also restyle a button later.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace NovaSmartPhone.Android {
	class AnadirIU
	{

		/// <summary>
		/// Wraps the question's image URL and photo bytes in an ImagenWeb centered in a 4:3 box
		/// whose height is the image-size setting; Posicion is stored in Tag for the caller to read
		/// back.
		/// </summary>
		public static ImageView Imagen(IxlaNex.Pregunta mPregunta, int Posicion)
		{
			ImagenWeb mImag = new ImagenWeb(NovaActivity.CurrentActivity, mPregunta.UrlImagen, mPregunta.FotoData);
			mImag.Id = 2131099765;

			int mAlto = FormMain.CurrentRalnoDex.ValorTamanoImagen;
			// Multiplying before the integer division keeps precision: a height of 300 gives 400
			// by 300, and 100 gives 133 by 100.
			global::Android.Widget.FrameLayout.LayoutParams mLp = new FrameLayout.LayoutParams((mAlto*4)/3, mAlto);
			mLp.Gravity = GravityFlags.CenterHorizontal;

			mImag.LayoutParameters = mLp;
			mImag.Tag = Posicion;
			return mImag;
		}

		public static TextView Texto(string mTexto)
		{
			return TextoPregunta(mTexto, false, false);
		}

		/// <summary>
		/// Both kinds use full width (-1) and wrapped height (-2); Titulo adds a left margin in
		/// place of vertical fill gravity, and sHtml sets the text with a Spannable buffer instead
		/// of plain Text.
		/// </summary>
		public static TextView TextoPregunta(string mTexto, bool Titulo, bool sHtml)
		{
			TextView mTxt = new TextView(NovaActivity.CurrentActivity);

			if (sHtml)
				mTxt.SetText(mTexto, TextView.BufferType.Spannable);
			else
				mTxt.Text = mTexto;

			global::Android.Widget.LinearLayout.LayoutParams mLp = new LinearLayout.LayoutParams(-1, -2);
			mLp.RightMargin = NovaActivity.CurrentActivity.SpToRl(4);
			if (Titulo)
				mLp.LeftMargin = NovaActivity.CurrentActivity.SpToRl(6);
			else
				mLp.Gravity = GravityFlags.FillVertical;

			mTxt.LayoutParameters = mLp;
			mTxt.SetTextColor(Color.White);
			// The size setting is in tenths of a pixel, so 180 becomes an 18 px font.
			mTxt.SetTextSize(global::Android.Util.ComplexUnitType.Px, FormMain.CurrentRalnoDex.ValorTamanoText / 10f);
			mTxt.Typeface = Typeface.SansSerif;

			return mTxt;
		}

		public static LinearLayout LayoutRespuesta()
		{
			LinearLayout mL = new LinearLayout(NovaActivity.CurrentActivity);
			mL.Orientation = Orientation.Horizontal;

			global::Android.Widget.LinearLayout.LayoutParams mLp = new LinearLayout.LayoutParams(-1, -2);
			mLp.TopMargin = NovaActivity.CurrentActivity.SpToRl(4);
			mLp.RightMargin = NovaActivity.CurrentActivity.SpToRl(4);
			mLp.LeftMargin = NovaActivity.CurrentActivity.SpToRl(2);
			mL.LayoutParameters = mLp;

			return mL;
		}

		/// <summary>
		/// Scales by screen dpi over the 160 dpi baseline and rounds: 40 dp is 80 px at 320 dpi and
		/// 60 px at 240 dpi.
		/// </summary>
		public static int DpToPx(int dp)
		{
			return (int)System.Math.Round(dp * (float)NovaActivity.CurrentActivity.DensityDpi / (float)global::Android.Util.DisplayMetricsDensity.Default);
		}

		/// <summary>
		/// Creates a 40 dp square, top-aligned button labelled with LetraTest's letter for the
		/// answer index, and stores both indexes on it for later lookup.
		/// </summary>
		public static BotonRespuesta BotonRespuesta(int nPregunta, int nRespuesta, IxlaNex.EstadoBoton Estado)
		{
			string mLetraRespuesta = IxlaNex.Comun.LetraTest(nRespuesta);

			BotonRespuesta mButton = new BotonRespuesta(NovaActivity.CurrentActivity);
			mButton.nPregunta = nPregunta;
			mButton.nRespuesta = nRespuesta;

			int mTam = FormMain.CurrentRalnoDex.ValorTamanoText;

			int Px = DpToPx(40);

			global::Android.Widget.LinearLayout.LayoutParams mLp = new LinearLayout.LayoutParams(Px, Px);
			mLp.Gravity = GravityFlags.Top;

			mButton.LayoutParameters = mLp;
			mButton.SetTextSize(global::Android.Util.ComplexUnitType.Dip, 22);
			mButton.Texto = mLetraRespuesta;
			mButton.Typeface = Typeface.SansSerif;
			CambiaBoton(mButton, Estado);

			return mButton;
		}

		public static TextView TextoRespuesta(string mTexto)
		{
			TextView mTxt = new TextView(NovaActivity.CurrentActivity);
			mTxt.Text = mTexto;

			global::Android.Widget.LinearLayout.LayoutParams mLp = new LinearLayout.LayoutParams(-1, -2);
			mLp.Gravity = GravityFlags.Bottom;

			mTxt.LayoutParameters = mLp;
			mTxt.Gravity = GravityFlags.CenterVertical;
			mTxt.SetMinHeight(DpToPx(40));
			mTxt.SetBackgroundColor(Color.Red);
			mTxt.SetTextColor(Color.White);
			mTxt.SetTextSize(global::Android.Util.ComplexUnitType.Px, FormMain.CurrentRalnoDex.ValorTamanoText / 10f);
			mTxt.Typeface = Typeface.SansSerif;

			return mTxt;
		}

		/// <summary>
		/// Normal and Seleccionado rebuild the letter from Tag, which must be a string holding an
		/// integer; the other three states clear the text and show only a background. An unlisted
		/// state changes nothing.
		/// </summary>
		public static void CambiaBoton(Button MyButton, IxlaNex.EstadoBoton Estado)
		{
			switch (Estado)
			{
				case IxlaNex.EstadoBoton.Normal:
					MyButton.Text = IxlaNex.Comun.LetraTest(Convert.ToInt32((string)MyButton.Tag));
					MyButton.SetBackgroundResource(2131034127);
					break;
				case IxlaNex.EstadoBoton.Seleccionado:
					MyButton.Text = IxlaNex.Comun.LetraTest(Convert.ToInt32((string)MyButton.Tag));
					MyButton.SetBackgroundResource(2131034125);
					break;
				case IxlaNex.EstadoBoton.NoValida:
					MyButton.Text = "";
					MyButton.SetBackgroundResource(2131034126);
					break;
				case IxlaNex.EstadoBoton.RespuestaCorrecta:
					MyButton.Text = "";
					MyButton.SetBackgroundResource(2131034128);
					break;
				case IxlaNex.EstadoBoton.RespuestaNoValida:
					MyButton.Text = "";
					MyButton.SetBackgroundResource(2131034129);
					break;
			}
		}
	}
}
