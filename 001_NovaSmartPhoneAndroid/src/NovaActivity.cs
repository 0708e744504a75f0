using System;
using System.Collections.Generic;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

using IxlaNex;

namespace NovaSmartPhone.Android
{
    /// <summary>
    /// Base of the app's screens: the screen on top, sizes drawn for a 320 x 480 design screen,
    /// the pictures of closed screens, and the way from a selector to the test.
    /// </summary>
    public class NovaActivity : Activity
    {
        // Pantalla de diseño
        private const int AnchoDiseno = 320;
        private const int AltoDiseno = 480;

        private static List<View> VistasReciclar = new List<View>();

        /// <summary>
        /// The screen on top; dialogs, toasts and new views are built on it.
        /// </summary>
        public static NovaActivity CurrentActivity { get; private set; }

        /// <summary>
        /// Set before a load started from OnActivityResult: the wait dialog is shown in OnResume,
        /// once this screen is back on top.
        /// </summary>
        public bool ShowWaitPendiente { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            CurrentActivity = this;
            base.OnCreate(bundle);
        }

        protected override void OnResume()
        {
            CurrentActivity = this;
            base.OnResume();
            if (ShowWaitPendiente)
            {
                ShowWaitPendiente = false;
                Comun.ShowWait();
            }
        }

        #region Tamaños

        public int ScreenWidth
        {
            get { return Resources.DisplayMetrics.WidthPixels; }
        }

        public int DensityDpi
        {
            get { return (int)Resources.DisplayMetrics.DensityDpi; }
        }

        /// <summary>
        /// Design pixels to pixels of this screen, by height: 240 on a 800 px high screen gives 400.
        /// </summary>
        public int PxToRl(int Px)
        {
            return (int)Math.Round(Px * (float)Resources.DisplayMetrics.HeightPixels / AltoDiseno);
        }

        /// <summary>
        /// Design pixels to pixels of this screen, by width.
        /// </summary>
        public int PxToRlH(int Px)
        {
            return (int)Math.Round(Px * (float)ScreenWidth / AnchoDiseno);
        }

        /// <summary>
        /// Scaled points (sp) to pixels, following the user's text size.
        /// </summary>
        public int SpToRl(int Sp)
        {
            return (int)Math.Round(Sp * Resources.DisplayMetrics.ScaledDensity);
        }

        /// <summary>
        /// Density-independent points (dp) to pixels.
        /// </summary>
        public int SpToRlH(int Sp)
        {
            return (int)Math.Round(Sp * Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// Design pixels to pixels by the smaller of both scales, so square sizes stay square.
        /// </summary>
        public int PxToSp(int Px)
        {
            return Math.Min(PxToRl(Px), PxToRlH(Px));
        }

        /// <summary>
        /// Scales the fixed sizes of a layout drawn for the design screen to this screen: widths by
        /// PxToRlH, heights by PxToRl. match_parent and wrap_content (negative) are kept.
        /// </summary>
        public void RedimensionLayout(View Vista)
        {
            ViewGroup.LayoutParams Parametros = Vista.LayoutParameters;
            if (Parametros != null)
            {
                if (Parametros.Width > 0)
                    Parametros.Width = PxToRlH(Parametros.Width);
                if (Parametros.Height > 0)
                    Parametros.Height = PxToRl(Parametros.Height);
            }
            ViewGroup Grupo = Vista as ViewGroup;
            if (Grupo != null)
            {
                for (int i = 0; i < Grupo.ChildCount; i++)
                    RedimensionLayout(Grupo.GetChildAt(i));
            }
        }

        #endregion

        #region Recursos

        /// <summary>
        /// Registers this screen's views; their pictures are released by the next LiberarRecursos.
        /// </summary>
        public void AddReciclar()
        {
            AddReciclar(Window.DecorView);
        }

        public void AddReciclar(View Vista)
        {
            lock (VistasReciclar)
            {
                VistasReciclar.Add(Vista);
            }
        }

        /// <summary>
        /// Releases the pictures of every registered view. Called when the screens that registered
        /// them are closed: FormMain back on top, or a new test.
        /// </summary>
        public void LiberarRecursos()
        {
            lock (VistasReciclar)
            {
                foreach (View Vista in VistasReciclar)
                    Reciclar(Vista);
                VistasReciclar.Clear();
            }
        }

        private static void Reciclar(View Vista)
        {
            ImagenWeb mImagenWeb = Vista as ImagenWeb;
            if (mImagenWeb != null)
            {
                mImagenWeb.Reciclar();
                return;
            }
            ViewGroup Grupo = Vista as ViewGroup;
            if (Grupo != null)
            {
                for (int i = 0; i < Grupo.ChildCount; i++)
                    Reciclar(Grupo.GetChildAt(i));
            }
        }

        #endregion

        #region Comunicaciones e hilos

        /// <summary>
        /// For loads made with GeneraExcepcion off: true when the last call went well. Otherwise
        /// closes the wait dialog, shows the error and returns false.
        /// </summary>
        public bool TratamientoExcepcionComunicaciones(BaseWS mBaseWS)
        {
            if (mBaseWS.LastEx == null)
                return true;

            Comun.ShowWaitClose();
            string Mensaje = mBaseWS.LastEx.Message;
            if (mBaseWS.LastEx is System.Net.WebException)
                Mensaje = "No hay conexión con el servidor, inténtalo más tarde";
            Comun.ShowMessage(Mensaje, "Nova SmartPhone");
            return false;
        }

        /// <summary>
        /// Runs Accion after Retardo milliseconds on a pool thread, or on the UI thread when
        /// EnHiloUI is set.
        /// </summary>
        public void LanzaEnOtroHilo(int Retardo, bool EnHiloUI, EventHandler Accion)
        {
            ThreadPool.QueueUserWorkItem((state) =>
            {
                Thread.Sleep(Retardo);
                if (EnHiloUI)
                    RunOnUiThread(() => Accion(this, EventArgs.Empty));
                else
                    Accion(this, EventArgs.Empty);
            });
        }

        public void CierraAplicacion(object sender, EventArgs e)
        {
            FinishAffinity();
        }

        /// <summary>
        /// Starts the app again from the splash screen, closing every screen open now.
        /// </summary>
        public void ReinicioAplicacion(object sender, EventArgs e)
        {
            Intent Reinicio = new Intent(this, typeof(SplashActivity));
            Reinicio.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(Reinicio);
        }

        #endregion

        #region Lanzadores

        /// <summary>
        /// Opens what follows the item Id of a selector: the next level in FormSubSelector
        /// (family, collection, done tests), the mode buttons when the selector has them, or else
        /// the test itself. DesdeSubSelector tells the caller is FormSubSelector; both screens go
        /// the same way.
        /// </summary>
        public void LanzadorSelector(Selector mSelector, Guid Id, bool DesdeSubSelector)
        {
            Intent act;
            if (mSelector.TieneSubSelector && mSelector.ProximoTipoSelector != mSelector.TipoSelector)
            {
                act = new Intent(this, typeof(FormSubSelector));
                act.PutExtra("TipoSelector", (int)mSelector.ProximoTipoSelector);
            }
            else if (mSelector.TieneBotonExamenAyuda)
            {
                act = new Intent(this, typeof(FormBotonesSelector));
                act.PutExtra("TipoSelector", (int)mSelector.TipoSelector);
            }
            else
            {
                LanzadorTest(mSelector, Id, mSelector.ModoTest);
                return;
            }
            act.PutExtra("Id", Id.ToString());
            StartActivity(act);
        }

        /// <summary>
        /// Opens test Id in FormTest. Review tests are only looked at, so nothing is sent.
        /// </summary>
        public void LanzadorTest(Selector mSelector, Guid Id, ModoTest mModoTest)
        {
            Intent act = new Intent(this, typeof(FormTest));
            act.PutExtra("TipoSelector", (int)mSelector.TipoSelector);
            act.PutExtra("ModoTest", (int)mModoTest);
            act.PutExtra("DesactivaEnvio", mModoTest == ModoTest.Repaso);
            act.PutExtra("Id", Id.ToString());
            StartActivity(act);
        }

        #endregion
    }
}
