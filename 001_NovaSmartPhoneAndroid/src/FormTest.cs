/*
 * Runs one test: questions load in the background and are shown one at a time with up to four
 * answer buttons. Swipes or repeated answer taps move between questions with wrap-around, elapsed
 * time is counted, and finishing leads to a summary. OnCreate reads TipoSelector, ModoTest,
 * DesactivaEnvio and Id from the Intent, builds the static CurrentTest and calls CargaDatos. Its
 * DatosCargados event returns to the UI thread, which allocates the visited flags and sets
 * NumeroPregunta to 1; changing NumeroPregunta redraws a question through CambioPregunta. A
 * pool-thread timer posts mm:ss text to the UI, pausing in OnPause and resuming in OnResume.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Support.V4.View;
using Android.Graphics.Drawables;

using IxlaNex;

namespace NovaSmartPhone.Android
{
    [Activity(Label = "Nova SmartPhone", NoHistory = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class FormTest : NovaActivity, GestureDetector.IOnGestureListener, View.IOnTouchListener
    {
        /// <summary>
        /// Swipe limits in pixels and pixels per second: a fling counts when it moves more than 150
        /// px sideways, drifts no more than 150 px vertically and travels faster than 200 px/s.
        /// </summary>
        private readonly int SWIPE_MIN_DISTANCE = 150;
        private static int SWIPE_MAX_OFF_PATH = 150;
        private static int SWIPE_THRESHOLD_VELOCITY = 200;

        private GestureDetectorCompat gestureDetector;
                
        /// <summary>
        /// Static so it can be reached outside this instance; each OnCreate replaces it with a new
        /// Test.
        /// </summary>
        public static Test CurrentTest;
        /// <summary>
        /// Constructed with only a callback, so it has no due time and does not tick until Change
        /// is called. It stays null for a test opened already Finalizado.
        /// </summary>
        private System.Threading.Timer TimerReloj;
        private TextView Tiempo;
        private TextView Pregunta;
        private ScrollView ScrollViewPregunta;
        private Button BtnAyudaPregunta, BtnResumen, BtnFinalizar, BtnAyuda;
        private LinearLayout LayoutPregunta;
        private FrameLayout LayoutImagen;
        private List<Button> TodosBotones = new List<Button>();

        /// <summary>
        /// One flag per question, indexed by NumeroPregunta - 1. It must be allocated before
        /// NumeroPregunta is first set, since CambioPregunta writes into it.
        /// </summary>
        private bool[] PreguntasVisitadas;
        private int _NumeroPregunta;
        /// <summary>
        /// One-based question number, 0 until loading ends. The setter runs CambioPregunta only on
        /// a real change, so assigning the current number redraws nothing.
        /// </summary>
        protected int NumeroPregunta
        {
            get
            {
                return _NumeroPregunta;
            }
            set
            {
                if (value != _NumeroPregunta)
                {
                    _NumeroPregunta = value;
                    CambioPregunta();
                }
            }
        }

        /*
         *  Segundos transcurridos 
         */
        private int SegTracurridos = 0;
                
        protected override void OnCreate(Bundle bundle)
        {
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);
            LiberarRecursos();
           
            SetContentView(Resource.Layout.FormTest);
            AddReciclar();
                       
            Comun.ShowWait();

            LayoutPregunta = FindViewById<LinearLayout>(Resource.Id.LayoutPregunta);            
            LayoutPregunta.Visibility = ViewStates.Gone;
            
            FormMain.CurrentRalnoDex.CfgValoresTamanoImagen(PxToRl(117), PxToRl(160), PxToRl(200));
            FormMain.CurrentRalnoDex.CfgValoresTamanoTexto(PxToRl(146), PxToRl(173), PxToRl(200));

            RelativeLayout Raiz = FindViewById<RelativeLayout>(Resource.Id.Raiz);
            RedimensionLayout(Raiz);

            Tiempo = FindViewById<TextView>(Resource.Id.Tiempo);
            LayoutImagen = FindViewById<FrameLayout>(Resource.Id.LayoutImagen);
            ScrollViewPregunta = FindViewById<ScrollView>(Resource.Id.ScrollViewPregunta);
            Pregunta = FindViewById<TextView>(Resource.Id.Pregunta);
            BtnAyudaPregunta = FindViewById<Button>(Resource.Id.BtnAyudaPregunta);
            BtnResumen = FindViewById<Button>(Resource.Id.BtnResumen);
            BtnFinalizar = FindViewById<Button>(Resource.Id.BtnFinalizar);
            BtnAyuda = FindViewById<Button>(Resource.Id.BtnAyuda);
                        
            BtnAyuda.Click += (e, s) =>
            {
                String Msg = "Podrás navegar entre las preguntas arrastrando lateralmente, "
                    + "con el botón \"resumen\" verás el estado de respuestas de todo el test "
                    + "y podrás ir directamente a la pregunta que quieras."
                    + "\n\nCuando termines de contestar presiona en \"finalizar\" y obtendrás el resultado."
                    + "\n\nEn el modo ayuda dispones de \"ayuda de pregunta\", con textos de referencia, "
                    + "en la mayoría de preguntas";

                Comun.ShowMessage(Msg, "hacer test");
            };   
            BtnResumen.Click += BtnResumen_Click;
            BtnFinalizar.Click += BtnFinalizar_Click;
            BtnAyudaPregunta.Click += BtnAyudaPregunta_Click;

            TipoSelector MiTipoSelector = (TipoSelector)Intent.Extras.GetInt("TipoSelector");
            CurrentTest = new Test(FormMain.CurrentRalnoDex, MiTipoSelector);
            CurrentTest.GeneraExcepcion = false;
            CurrentTest.ModoTest = (ModoTest)Intent.Extras.GetInt("ModoTest");
            CurrentTest.DesactivaEnvio = Intent.Extras.GetBoolean("DesactivaEnvio");

            // A test opened in Finalizado mode gets no timer, and UiThreadDatosCargados then shows
            // the stored TiempoEmpleado instead of counting.
            if (CurrentTest.ModoTest != ModoTest.Finalizado)
                TimerReloj = new System.Threading.Timer(TimerReloj_Tick);

            // Read defaults to true, so the help-mode explanation appears on the first help-mode
            // test; the false written next suppresses it afterwards. The exam-mode block below
            // works the same way with its own key.
            if (CurrentTest.ModoTest == ModoTest.Ayuda && RalnoDex.NucleoStorage.Read("AyudaPrineraVezModoAyuda", true))
            {
                RalnoDex.NucleoStorage.Write("AyudaPrineraVezModoAyuda", false);
                Comun.ShowMessage("Cada vez que contestes a una pregunta se te mostrará la respuesta correcta, también tendrás preguntas con ayuda disponible.\n\nEs la mejor opción para ir adquiriendo conocimientos.\n\nRecuerda que podrás navegar entre las preguntas arrastrando lateralmente", "test en modo ayuda");
            }

            if (CurrentTest.ModoTest == ModoTest.Examen && RalnoDex.NucleoStorage.Read("AyudaPrineraVezModoExamen", true))
            {
                RalnoDex.NucleoStorage.Write("AyudaPrineraVezModoExamen", false);
                Comun.ShowMessage("Podrás cambiar la respuesta tantas veces como quieras, pero no sabrás la respuesta correcta hasta que finalices el test.\n\nVas a  realizar el test de la misma forma en que tendrás que enfrentarte al examen oficial.\n\nRecuerda que podrás navegar entre las pregunta arrastrando lateralmente", "test en modo examen");
            }
                     
            CurrentTest.Id = new Guid(Intent.Extras.GetString("Id"));
            
            // Subscribed before CargaDatos so the completion event is not missed, and skipped when
            // the test already reports a handler.
            if (!CurrentTest.DatosCargados_Asignado)
            {
                CurrentTest.DatosCargados += new EventHandler(DatosCargados);
            }
            
            CurrentTest.CargaDatos();

            gestureDetector = new GestureDetectorCompat(this, this);
                        
            // Touches over the scroll view are also routed to the gesture detector, so swipes over
            // the question area can change question.
            ScrollViewPregunta.SetOnTouchListener(this);
             
        }
                  
        public override bool OnTouchEvent(MotionEvent e)
        {
            // On the activity's own touch path the gesture detector sees the event first, and the
            // base handler runs only if the detector did not consume it.
            return gestureDetector.OnTouchEvent(e) || base.OnTouchEvent(e);
        }

        #region IOnGestureListener Members

        bool GestureDetector.IOnGestureListener.OnDown(MotionEvent e)
        {
            return false;
        }

        /// <summary>
        /// Only mostly horizontal flings count. Example: diffX -220, diffY 60, velocityX -900 is
        /// horizontal, its drift of 60 is within 150, its distance of 220 exceeds 150 and its speed
        /// of 900 exceeds 200. Because diffX is negative (leftward), it calls SiguientePregunta; a
        /// rightward fling calls AnteriorPregunta.
        /// </summary>
        bool GestureDetector.IOnGestureListener.OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            bool result = false;
            try
            {
                float diffY = e2.GetY() - e1.GetY();
                float diffX = e2.GetX() - e1.GetX();
                if (Math.Abs(diffX) > Math.Abs(diffY))
                {
                    if (Math.Abs(diffY) > SWIPE_MAX_OFF_PATH)
                    {
                        return false;
                    }
                    if (Math.Abs(diffX) > SWIPE_MIN_DISTANCE && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
                    {
                        if (diffX > 0)
                        {
                            AnteriorPregunta();
                        }
                        else
                        {
                            SiguientePregunta();
                        }
                        result = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception raised while navigating is written to the console, and the fling
                // is then reported as not handled.
                System.Console.WriteLine(exception.Message);
            }
            return result;
        }

        void GestureDetector.IOnGestureListener.OnLongPress(MotionEvent e)
        {
        }

        bool GestureDetector.IOnGestureListener.OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        void GestureDetector.IOnGestureListener.OnShowPress(MotionEvent e)
        {
        }

        bool GestureDetector.IOnGestureListener.OnSingleTapUp(MotionEvent e)
        {
            return false;
        }

        #endregion

        #region IOnTouchListener Members

        bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
        {
            // Returns true only when the detector did not take the event and the activity's base
            // OnTouchEvent handles it.
            return !gestureDetector.OnTouchEvent(e) && base.OnTouchEvent(e);
        }

        #endregion
        
        #region Ciclo de vida Activity 
       
        protected override void OnResume()
        {
            base.OnResume();
            // Restarts the one-second tick only once questions are loaded and while the test is not
            // finished; before that UiThreadDatosCargados starts it.
            if (CurrentTest.Preguntas.Count > 0 && TimerReloj != null && CurrentTest.ModoTest != ModoTest.Finalizado)
            {
                TimerReloj.Change(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void BtnAyudaPregunta_Click(object sender, EventArgs e)
        {
            Intent myIntent = new Intent(this, typeof(FormAyuda));
            // FormAyuda receives a zero-based position, so question 1 is sent as 0.
            myIntent.PutExtra("Posicion", NumeroPregunta - 1);
            StartActivity(myIntent);
        }

        private void BtnResumen_Click(object sender, EventArgs e)
        {
            // Opens the summary with Resumen true while the test is in progress. It uses the same
            // request code as the end-of-test summary, so OnActivityResult handles both alike.
            Intent myIntent = new Intent(this, typeof(FormResumen));
            myIntent.PutExtra("Resumen", true);
            StartActivityForResult(myIntent, 2131230725);
        }
        private void BtnFinalizar_Click(object sender, EventArgs e)
        {
            // While the test is not finished, the user is asked to confirm with the count of
            // unanswered questions, and IrFinalizar is given as the callback.
            if (!CurrentTest.Finaliado)
            {
                string PreguntaAux = string.Format("Aún quedan {0} preguntas sin contestar.\n¿Seguro que deseas dar por finalizado el test?", CurrentTest.NoContestadas);
                Comun.ShowPregunta(PreguntaAux, "¿Finalizar test?", new EventHandler(IrFinalizar), null);
            }
            else
            {
                IrFinalizar(null, null);
            }
        }
        private void IrFinalizar(object sender, EventArgs e)
        {
            // With nothing answered, the activity just closes. Otherwise the first call records
            // the displayed time, switches to Finalizado, stops the timer and calls TestFinalizado
            // with the visited flags; later calls skip that and only reopen the summary.
            if (CurrentTest.AlgoContestado)
            {
                if (CurrentTest.ModoTest != ModoTest.Finalizado)
                {
                    // The on-screen mm:ss text is stored as it is, so the saved time is exactly
                    // what was last displayed.
                    CurrentTest.TiempoEmpleado = Tiempo.Text;
                    CurrentTest.ModoTest = ModoTest.Finalizado;
                    if (TimerReloj != null) TimerReloj.Change(Timeout.Infinite, Timeout.Infinite);
                    CurrentTest.TestFinalizado(PreguntasVisitadas);
                }

                // Una vez que el test ha finalizado abrimos la ventana de resumen
                Intent myIntent = new Intent(this, typeof(FormResumen));
                myIntent.PutExtra("Resumen", false);
                StartActivityForResult(myIntent, 2131230725);
            }
            else
            {
                Finish();
            }
        }
       
        #endregion

        #region Eventos control 
        public override bool OnKeyDown(Keycode keyCode, KeyEvent evento)
        {
            // Back goes through the same confirm-and-finish path as BtnFinalizar, and returning
            // true stops the default back handling.
            if (keyCode == Keycode.Back)
            {
                BtnFinalizar_Click(null, null);
                return true;
            }            

            return base.OnKeyDown(keyCode, evento);
        }
        protected override void OnPause()
        {
            base.OnPause();
            if (TimerReloj != null)
            {
                // Change(Infinite, Infinite) stops the timer, so time does not add up while the
                // activity is in the background.
                TimerReloj.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }
        #endregion
        
        #region Evento OnActivityResult (Retorno del activity)
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only OK results from the summary act. Finalizado true closes the test; otherwise
            // Posicion (default 1) selects a one-based question, and picking the question already
            // shown changes nothing because the setter ignores equal values.
            if (requestCode == 2131230725 && resultCode == Result.Ok)
            {
                if (!data.GetBooleanExtra("Finalizado", false))
                {
                    NumeroPregunta = data.GetIntExtra("Posicion", 1);                   
                }
                else
                {
                    Finish();
                }
            }
        }
        #endregion
        
        #region Carga datos

        /// <summary>
        /// CargaDatos completion may be raised off the UI thread, so this handler only posts
        /// UiThreadDatosCargados.
        /// </summary>
        private void DatosCargados(System.Object sender, System.EventArgs e)
        {
            RunOnUiThread(() =>
            {
                UiThreadDatosCargados();
            });
        }
        private void UiThreadDatosCargados()
        {
            // No genera excepción por lo que habrá que comprobarlo aquí 
            if (!TratamientoExcepcionComunicaciones(CurrentTest))
                return;

             // Allocated before NumeroPregunta = 1, because that assignment runs CambioPregunta,
             // which writes PreguntasVisitadas[0].
             PreguntasVisitadas = new bool[CurrentTest.Preguntas.Count];

            Pregunta.Tag = 1;
            // _NumeroPregunta is still 0 here, so this counts as a change and draws question 1.
            NumeroPregunta = 1;

            Comun.ShowWaitClose();

            if (TimerReloj != null)
            {
                // First tick after 100 ms, then every second; ticks run on a thread-pool thread.
                TimerReloj.Change(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(1));
            }
            else
            {
                Tiempo.Text = CurrentTest.TiempoEmpleado;
            }
        }
        #endregion

        #region Métodos generales 
        /// <summary>
        /// Blocks the calling thread, polling every 100 ms until the animation reports it has
        /// ended.
        /// </summary>
        private void EsperaAnimacion(global::Android.Views.Animations.Animation animation)
        {
            while (!animation.HasEnded)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
        public void SiguientePregunta()
        {
            // Wraps around: from the last question (for example 20 of 20) it goes back to 1.
            if (NumeroPregunta == CurrentTest.Preguntas.Count)
                NumeroPregunta = 1;
            else
                NumeroPregunta = NumeroPregunta + 1;
        }
        public void AnteriorPregunta()
        {
            // From question 1 it wraps to the last question.
            if (NumeroPregunta == 1)
                NumeroPregunta = CurrentTest.Preguntas.Count;
            else
                NumeroPregunta = NumeroPregunta - 1;
        }
        public void CambioPregunta()
        {
            Pregunta.Text = "Pregunta " + NumeroPregunta.ToString();
            // Marks the question as visited on every display; these flags go to TestFinalizado
            // when the test ends.
            PreguntasVisitadas[NumeroPregunta - 1] = true;
            RellenaPregunta();

            // Prefetches the next question's photo. Preguntas[NumeroPregunta] is the question
            // after the current one, so on question 3 it checks index 3, which is question 4. This
            // runs only online, when a next question exists, has a Foto and its FotoData is still
            // null.
            if (FormMain.CurrentRalnoDex.OnLine)
                if (NumeroPregunta < CurrentTest.Preguntas.Count)
                    if (CurrentTest.Preguntas[NumeroPregunta].Foto != Guid.Empty)
                        if (CurrentTest.Preguntas[NumeroPregunta].FotoData == null)
                        {
                            CacheWeb img = new CacheWeb();
                            string Url = IxlaNex.BaseWS.Server + "/Foto.aspx?Id=" + CurrentTest.Preguntas[NumeroPregunta].Foto.ToString();
                            img.Carga(Url);
                        }

            EstadoBotonAyuda();
        }

        private void RellenaPregunta()
        {
            // The index is NumeroPregunta - 1, so question 1 is Preguntas[0].
            Pregunta CurrentPregunta = CurrentTest.Preguntas[NumeroPregunta - 1];

            ImageView ImagenLocal = LayoutImagen.FindViewById(Resource.Id.Imagen0) as ImageView;
            ImagenWeb ImagenWeb = ImagenLocal as ImagenWeb;
            // A previous ImagenWeb is recycled before its view is removed; a plain ImageView is
            // only removed.
            if (ImagenWeb != null)
                ImagenWeb.Reciclar();
            // hay veces que se redibuja la imagen equivocada, lo 
            // corregimos eliminando la imagen ya redibujada
            LayoutImagen.RemoveView(ImagenLocal);            

            // A new image view is added only when the question has a Foto; otherwise the image
            // area stays empty.
            if (CurrentPregunta.Foto != Guid.Empty)
            {
                ImageView MyImage = AnadirIU.Imagen(CurrentPregunta, NumeroPregunta);
                MyImage.Click += new EventHandler(MyImage_Click);
                LayoutImagen.AddView(MyImage);
            }       
            
            TextView TextoPregunta = LayoutPregunta.FindViewById(Resource.Id.TxtPregunta) as TextView;
            TextoPregunta.Text = CurrentPregunta.TextoPregunta;
            // ValorTamanoText is divided by 10 to get a pixel size, so a value of 173 gives 17.3
            // px.
            TextoPregunta.SetTextSize(global::Android.Util.ComplexUnitType.Px, FormMain.CurrentRalnoDex.ValorTamanoText / 10f);

            /// Oculta todos los botones de respuesta y los vuelve a mostrar en función de la IU necesaria
            LinearLayout Respuesta1 = LayoutPregunta.FindViewById(Resource.Id.LayoutRespuesta1) as LinearLayout;
            LinearLayout Respuesta2 = LayoutPregunta.FindViewById(Resource.Id.LayoutRespuesta2) as LinearLayout;
            LinearLayout Respuesta3 = LayoutPregunta.FindViewById(Resource.Id.LayoutRespuesta3) as LinearLayout;
            LinearLayout Respuesta4 = LayoutPregunta.FindViewById(Resource.Id.LayoutRespuesta4) as LinearLayout;

            Respuesta1.Visibility = ViewStates.Gone;
            Respuesta2.Visibility = ViewStates.Gone;
            Respuesta3.Visibility = ViewStates.Gone;
            Respuesta4.Visibility = ViewStates.Gone;

            // The nth answer fills slot n (LayoutRespuesta, BtnRespuesta and Respuesta n). Slots
            // with no matching answer keep the Gone set just above.
            int contador = 0;
            // Botones is rebuilt for the question being shown, so Boton_Click repaints only the
            // current question's buttons.
            CurrentPregunta.Botones.Clear();
            foreach (Respuesta Respuesta in CurrentPregunta.Respuestas)
            {
                contador++;
                int IdLinearLayout = 0, IdBoton = 0, IdTextView = 0;
                switch (contador)
                {
                    case 1:
                        IdLinearLayout = Resource.Id.LayoutRespuesta1;
                        IdBoton = Resource.Id.BtnRespuesta1;
                        IdTextView = Resource.Id.Respuesta1;
                        break;
                    case 2:
                        IdLinearLayout = Resource.Id.LayoutRespuesta2;
                        IdBoton = Resource.Id.BtnRespuesta2;
                        IdTextView = Resource.Id.Respuesta2;
                        break;
                    case 3:
                        IdLinearLayout = Resource.Id.LayoutRespuesta3;
                        IdBoton = Resource.Id.BtnRespuesta3;
                        IdTextView = Resource.Id.Respuesta3;
                        break;
                    case 4:
                        IdLinearLayout = Resource.Id.LayoutRespuesta4;
                        IdBoton = Resource.Id.BtnRespuesta4;
                        IdTextView = Resource.Id.Respuesta4;
                        break;
                }

                View LayoutRespuesta = LayoutPregunta.FindViewById(IdLinearLayout) as LinearLayout;
                LayoutRespuesta.Visibility = ViewStates.Visible;

                Button BtnRespuesta = LayoutRespuesta.FindViewById(IdBoton) as Button;

                AnadirIU.CambiaBoton(BtnRespuesta, CurrentPregunta.Estado(contador));

                // The same Button objects are reused for every question, so removing before adding
                // keeps a single Boton_Click subscription per button.
                BtnRespuesta.Click -= Boton_Click;
                BtnRespuesta.Click += Boton_Click;

                CurrentPregunta.Botones.Add(BtnRespuesta);

                TextView Texto = LayoutRespuesta.FindViewById(IdTextView) as TextView;
                Texto.Text = Respuesta.Texto;
                Texto.SetTextSize(global::Android.Util.ComplexUnitType.Px, FormMain.CurrentRalnoDex.ValorTamanoText / 10f);
            }

            LayoutPregunta.Visibility = ViewStates.Visible;
        }
        private void Boton_Click(object sender, EventArgs e)
        {
            Button BtnRespuesta = (Button)sender;
            Pregunta CurrentPregunta = CurrentTest.Preguntas[NumeroPregunta - 1];
            // The button Tag holds the answer number as a string, and Estado is called with that
            // same number to decide each button's look.
            int NumRespuesta = Convert.ToInt32((string)BtnRespuesta.Tag);

            // Tapping a locked question, or the answer already chosen, moves on to the next
            // question instead of changing the answer.
            if (CurrentPregunta.Bloquedo || CurrentPregunta.Respondio == NumRespuesta)
            {                
                SiguientePregunta();              
                return;
            }

            CurrentPregunta.Respondio = NumRespuesta;
            // After Respondio changes, every button of the question is repainted from Estado, not
            // only the one tapped.
            for (int i = 0; i < CurrentPregunta.Botones.Count; i++)
            {
                Button MiBoton = (Button)CurrentPregunta.Botones[i];
                AnadirIU.CambiaBoton(MiBoton, CurrentPregunta.Estado(Convert.ToInt32((string)MiBoton.Tag)));
            }
        }
        private void MyImage_Click(object sender, EventArgs e)
        {
            ImageView MyImage = (ImageView)sender;
            Intent myIntent = new Intent(this, typeof(FormImagen));
            // The image's Tag is unboxed as an int and passed on as Posicion.
            myIntent.PutExtra("Posicion", (int)MyImage.Tag);
            StartActivity(myIntent);
        }
        #endregion
        
        #region Timer
        /// <summary>
        /// Runs on a thread-pool thread. Example: 125 seconds gives Min 2 and Seg 5, shown as
        /// 02:05; minutes are not capped at 59, so 3725 seconds shows 62:05.
        /// </summary>
        private void TimerReloj_Tick(object state)
        {
            SegTracurridos++;
            int Min = SegTracurridos / 60;
            int Seg = SegTracurridos - (Min * 60);
            string MinSeg = Min.ToString().PadLeft(2, '0') + ":" + Seg.ToString().PadLeft(2, '0');
            /* El update de cuenta atrás en Android hay que retornar al thread de la Activity */
            RunOnUiThread(() =>
            {
                Tiempo.Text = MinSeg;
            });            
        }
        private void EstadoBotonAyuda()
        {
            // Guards the state before loading ends, when NumeroPregunta is still 0 and there is no
            // question to index.
            if (NumeroPregunta != 0)
            {
                BtnAyudaPregunta.Enabled = CurrentTest.Preguntas[NumeroPregunta - 1].TieneAyuda;
            }
        }

	    #endregion

    }
}
