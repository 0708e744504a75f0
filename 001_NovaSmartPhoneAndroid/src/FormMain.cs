/*
 * Runs the app's main menu screen. OnCreate builds the shared RalnoDex core from device data and
 * storage, subscribes to its load and download-progress events, and looks up every view. Inicio
 * then starts the first CargaDatos on a pool thread and wires the handlers while that load runs.
 * Each finished load passes through RalnoDex_DatosCargados, which runs the maintenance check when
 * online, and then UiThreadRalnoDex_DatosCargados, which repaints buttons, texts and the
 * online/offline toggle, handles a start-up link and, on the first load only, starts a Login whose
 * completion calls CargaDatos again. Returning child screens, licence registration, the toggle and
 * the hidden server switch all end in another CargaDatos, and the flags BtlOnOff_Check and
 * BtlOnOff_Enabled keep the toggle locked between a request and its result.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using IxlaNex.WS;
using SelectorPrueba = IxlaNex.TipoSelector;

namespace NovaSmartPhone.Android
{
    [Activity(Label = "Nova SmartPhone", ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class FormMain : NovaActivity
    {
        /// <summary>
        /// Request codes given to StartActivityForResult and compared in OnActivityResult; only the
        /// fact that the three differ matters to this class.
        /// </summary>
        private const int CodigoRefrescar = 2131230722;
        private const int CodigoSeleccionIdioma = 2131230725;
        private const int CodigoSeleccionPrueba = 2131230726;

        /// <summary>
        /// The scroll view the user swipes: its ScrollChanged drives the two parallax scrolls and
        /// its Touch snaps each drag to a whole page.
        /// </summary>
        private Controls.ObservableScrollView horizontalScrollViewPrincipal; 
        /// <summary>
        /// Width of one panorama page, from PxToRlH(293); a successful swipe moves exactly this
        /// far.
        /// </summary>
        private int BasePanorama;
        /// <summary>
        /// Start offsets of the six pages, 0 to 5 × BasePanorama, used to find the current page
        /// when a drag begins without a Down event.
        /// </summary>
        private int[] BasesPanorama;
        /// <summary>
        /// Minimum drag, from PxToRl(50), before a release changes page; shorter drags snap back to
        /// the starting page.
        /// </summary>
        private int DesplazCambioPanorama;
        /// <summary>
        /// Static, so it lives beyond this instance; OnActivityResult finishes the activity when it
        /// is null.
        /// </summary>
        public static IxlaNex.RalnoDex CurrentRalnoDex; 
        /// <summary>
        /// Created on the first tap of the hidden gesture; ten taps must land before it elapses
        /// after 5 seconds and clears cuentaClickModoConexion.
        /// </summary>
        private System.Timers.Timer timerModoConexion;
        private int cuentaClickModoConexion;
        /// <summary>
        /// Set by OnActivityResult after the test-type picker returns, so the following load can
        /// open the language picker; every load clears it at the end.
        /// </summary>
        private bool VieneDeSeleccionPrueba;
        /// <summary>
        /// False while a load started by the toggle or at start-up is in flight: BtlOnOff_Click
        /// ignores taps and BtlOnOff_Pinta dims the control.
        /// </summary>
        private bool BtlOnOff_Enabled = true;
        private IxlaNex.Registrar CurrentRegistrar;
        /// <summary>
        /// Online state the toggle shows; SwitchConexion flips it and each finished load overwrites
        /// it with the core's OnLine.
        /// </summary>
        private bool BtlOnOff_Check;
        /// <summary>
        /// Backing field of PrimeraCarga; starts true so the first online load of the session
        /// starts a login.
        /// </summary>
        private bool _primeraCarga = true;
        /// <summary>
        /// ScrollX where the current drag started; int.MinValue means no drag is being tracked.
        /// </summary>
        int InicialX = int.MinValue;
        /// <summary>
        /// Parallax ratios in percent: at x = 1000 the background scrolls to 440 and the title to
        /// 480.
        /// </summary>
        int RelacionMovimientoFondo = 44; //44%
        int RelacionMovimientoTitulo = 48; //48%

        /// <summary>
        /// Installed packages, read once on the first LicenciasPagadas and reused by every later
        /// load.
        /// </summary>
        IList<PackageInfo> pkgAppsList;

        public static ImageView nova_smartphone_pa;
        public static ImageView panoramabackground;

        #region "Botones "

        private Button BtnPrueba;
        private Button BtnComprar;
        private Button BtnAleatorias;
        private Button BtnColeccion;
        private Button BtnErrores;
        private Button BtnRepaso;
        private Button BtnRegistrar;
        private Button BtnDescarga;

        private Button AyuPrueba;
        private Button AyuComprar;
        private Button AyuAleatorias;
        private Button AyuColeccion;
        private Button AyuErrores;
        private Button AyuRepaso;
        private Button AyuConexion;
        private Button AyuDescarga;
        private Button AyuRegistrar;

        private TextView TituloMenu;
        private TextView Licencia;
        private TextView nErrores;
        private RadioButton TamanoImageP, TamanoImageM, TamanoImageG;
        private RadioButton FuenteTextoP, FuenteTextoM, FuenteTextoG;
        private TextView TextoDescargando;
        private TextView TextoDescarga;
        private ProgressBar progressDescarga;
        private LinearLayout BtlEstadistica;
        private LinearLayout BtlCompartir;
        private LinearLayout BtlFacebook;
        private LinearLayout BtlTwitter;
        private LinearLayout BtlOnOff;
        private TextView TextOnOff;
        private TextView BtnModoConexion;
        private TextView TxtAcercaDe;
        private ImageView ImageOnOff;
        private Button BtnContactar;
        private Button BtnWeb;

        #endregion 

        #region "Funciones "
        /// <summary>
        /// Resets the time difference, labels the server mode and shows the wait dialog before the
        /// load is queued, so the dialog is already up when the load finishes.
        /// </summary>
        void Inicio()
        {
            
            IxlaNex.BaseWS.ResetDiferenciaHora();
            MostrarModoPreproduccion();
            Comun.ShowWait("Conectando con el servidor...");
            //En otro hilo ara que aparezia la ventan de Espera desde el inicio
            ThreadPool.QueueUserWorkItem((state) => { CurrentRalnoDex.CargaDatos(); });
            // Handlers are attached while the load runs on the pool thread; SetComponentes reads
            // the stored text and image sizes from the core.
            SetComponentes();
            // Example: if PxToRlH(293) returns 300, BasesPanorama becomes {0, 300, 600, 900, 1200,
            // 1500}.
            BasePanorama = PxToRlH(293);
            DesplazCambioPanorama = PxToRl(50);
            BasesPanorama = new int[] { 0, BasePanorama, BasePanorama * 2, BasePanorama * 3, BasePanorama * 4, BasePanorama * 5 };
            horizontalScrollViewPrincipal = FindViewById<Controls.ObservableScrollView>(Resource.Id.horizontalScrollViewPrincipal);
            this.horizontalScrollViewPrincipal.ScrollChanged += this.horizontalScrollViewPrincipal_ScrollChanged;
            this.horizontalScrollViewPrincipal.Touch += this.horizontalScrollViewPrincipal_Touch;
            // The toggle starts as online but disabled; UiThreadRalnoDex_DatosCargados sets the
            // real state and enables it when the first load ends.
            BtlOnOff_Enabled = false;
            BtlOnOff_Check = true;
            this.BtlOnOff.Click += this.BtlOnOff_Click;
            BtlOnOff_Pinta();
        }

        /// <summary>
        /// Attaches every click handler and sets the size radio buttons from the stored values; it
        /// needs all views found by OnCreate first.
        /// </summary>
        private void SetComponentes()
        {
            BtnModoConexion.Click += this.BtnModoConexion_Click;
            BtnDescarga.Click += this.BtnDescarga_Click;
            // Manejo de eventos

            BtnPrueba.Click += (s, e) =>
            {
                Intent act = new Intent(this, typeof(FormSeleccionPrueba));
                // Started for a result so that OnActivityResult reloads the core and later offers
                // the language picker.
                StartActivityForResult(act, CodigoSeleccionPrueba);
            };
            BtnComprar.Click += (s, e) =>
            {
                Intent act = new Intent(this, typeof(FormComprarPrueba));
                // Uses the CodigoSeleccionIdioma code, so on return it takes the same branch as
                // the language picker: a plain reload.
                StartActivityForResult(act, CodigoSeleccionIdioma);
            };

            this.BtlEstadistica.Click += this.BtlEstadistica_Click;
            BtlCompartir.Click += (s, e) =>
            {
                Comun.Compartir("Nova SmartPhone", IxlaNex.Utils.Literales.CompartirCuerpo);
            };

            BtlFacebook.Click += (s, e) =>
            {
                Comun.CompartirFacebook("Nova SmartPhone", IxlaNex.Utils.Literales.CompartirCuerpo);
            };

            BtlTwitter.Click += (s, e) =>
            {
                Comun.CompartirTwitter("Nova SmartPhone", IxlaNex.Utils.Literales.CompartirCuerpo);
            };
            AyuPrueba.Click += (s, e) =>
            {
                // The help buttons only show fixed texts; they change no state.
                Comun.ShowMessage("Podrás cambiar el tipo de prueba al que te enfrentas, de la licencia que tengas depende poder acceder a los diferentes tipos de pruebas\n\nLo más común es que te enfrentes a \"Prueba Teórico Común\""
            , "cambiar prueba");
            };
            AyuComprar.Click += (s, e) =>
            {
                Comun.ShowMessage("Podrás comprar nuevos test y ver cuáles tienes comprados"
                , "comprar prueba");
            };
            AyuDescarga.Click += (s, e) =>
            {
                Comun.ShowMessage("Puedes descargarte los test para seguir trabajando cuando no tengas conexión y minimizarás las comunicaciones con el servidor incluso en el modo online (las fotografías se guardan en el teléfono), sólo el zoom de las fotografías generará comunicaciones significativas."
                + "\n\nAsegúrate de tener espacio libre en tu teléfono." +
                "\n\nTe aconsejamos que lo hagas sólo si estás conectado por WIFI, la descarga tardará varios minutos"
, "descargar tests");
            };
            AyuRegistrar.Click += (s, e) =>
            {
                // Shows the core's TextoLicencia, to which mLogin_DatosCargados can add the
                // Autoescuela value or a "$" warning.
                InfoLicencia();
            };
            AyuConexion.Click += (s, e) =>
            {
                Comun.ShowMessage("Esta aplicación trabaja normalmente conectada a nuestro servidor, pero tienes la posibilidad de descargarte los test y trabajar offline."
+ "\n\nAccede desde herramientas cuando estés conectado por WIFI."
+ "\n\nEn modo offline sólo podrás realizar test de colección, únicamente se requiere conexión para el zoom de las fotografías"
, "modo de conexión");
            };
            AyuAleatorias.Click += (s, e) =>
            {
                Comun.ShowMessage("Te encontrarás con preguntas escogidas de manera aleatoria, esto permite un mejor aprendizaje al no repetirse la misma pregunta. Podrás elegir la plantilla (algunas pruebas no disponen de test aleatorios)"
+ "\n\n Ejemplo:"
+ "\n\tSeñales"
+ "\n\tNormativa"
+ "\n\tAleatorio de examen"
, "preguntas aleatorias");
            };
            AyuColeccion.Click += (s, e) =>
            {
                Comun.ShowMessage("Las preguntas están ordenadas por temas, lo que te ayudará a afianzar los conocimientos relativos a un tema concreto. Podrás elegir la colección en función de tu licencia"
+ "\n\nEjemplo:"
+ "\n\tAprender a conducir"
+ "\n\tPreguntas oficiales"
+ "\n\tMás test de examen"
, "test de colección");
            };
            AyuErrores.Click += (s, e) =>
            {
                Comun.ShowMessage("Se genera un test con las preguntas que hayas ido fallando en otros test, al contestarlas correctamente te vas superando a ti mismo"
, "test de errores");
            };

            AyuRepaso.Click += (s, e) =>
            {
                Comun.ShowMessage("Tienes la oportunidad de repasar los test realizados previamente, comprueba tus contestaciones y respuestas correctas, así podrás aprender de tus errores"
, "test de repaso");
            };
            BtnRegistrar.Click += this.BtnRegistrar_Click;

            // Manejo de eventos
            BtnAleatorias.Click += (s, e) =>
            {
                Intent act = new Intent(this, typeof(FormSelector));
                // The selector kind travels as an int extra under the key "TipoSelector".
                act.PutExtra("TipoSelector", (int)(SelectorPrueba.Aleatorio));
                this.StartActivity(act);
            };
            BtnColeccion.Click += (s, e) =>
            {
                Intent act = new Intent(this, typeof(FormSelector));
                // The collection button opens the Familia selector when the current test type has
                // families, otherwise the Coleccion selector.
                if (CurrentRalnoDex.TieneFamilia)
                    act.PutExtra("TipoSelector", (int)(SelectorPrueba.Familia));
                else
                    act.PutExtra("TipoSelector", (int)(SelectorPrueba.Coleccion));
                this.StartActivity(act);
            };
            BtnErrores.Click += (s, e) =>
            {
                // Errors use FormBotonesSelector instead of FormSelector and also pass a title.
                Intent act = new Intent(this, typeof(FormBotonesSelector));
                act.PutExtra("TipoSelector", (int)(SelectorPrueba.Errores));
                act.PutExtra("Titulo", "test de errores");
                this.StartActivity(act);
            };
            BtnRepaso.Click += (s, e) =>
            {
                Intent act = new Intent(this, typeof(FormSelector));
                act.PutExtra("TipoSelector", (int)(SelectorPrueba.Repaso));
                this.StartActivity(act);
            };
            BtnContactar.Click += (s, e) =>
            {
                Comun.Contacto();
            };
            BtnWeb.Click += (s, e) =>
            {
                // Opens BaseWS.ServerWeb with the system's ACTION_VIEW handler.
                var uri = global::Android.Net.Uri.Parse(IxlaNex.BaseWS.ServerWeb);
                var intent = new Intent(Intent.ActionView, uri);
                this.StartActivity(intent);
            };

            TxtAcercaDe.LongClick += (s, e) =>
            {
                // A long press on the about text shows the server, the version name and the device
                // id.
                Comun.ShowMessage(IxlaNex.BaseWS.Server + "\n" + Comun.PackageVersionName + "\n" + Comun.DeviceId);
            };

            // Each radio button keeps its Tamano as an int in Tag; the click handlers cast it back
            // to store it in the core.
            FuenteTextoP.Tag = (int)IxlaNex.Tamano.Pequeño;
            FuenteTextoM.Tag = (int)IxlaNex.Tamano.Mediano;
            FuenteTextoG.Tag = (int)IxlaNex.Tamano.Grande;
            // Checks the radio matching the stored size; a value outside the three cases leaves
            // all three unchecked.
            switch (CurrentRalnoDex.TamanoTexto)
            {
                case IxlaNex.Tamano.Pequeño:
                    FuenteTextoP.Checked = true;
                    break;
                case IxlaNex.Tamano.Mediano:
                    FuenteTextoM.Checked = true;
                    break;
                case IxlaNex.Tamano.Grande:
                    FuenteTextoG.Checked = true;
                    break;
            }
            TamanoImageP.Tag = (int)IxlaNex.Tamano.Pequeño;
            TamanoImageM.Tag = (int)IxlaNex.Tamano.Mediano;
            TamanoImageG.Tag = (int)IxlaNex.Tamano.Grande;
            switch (CurrentRalnoDex.TamanoImagen)
            {
                case IxlaNex.Tamano.Pequeño:
                    TamanoImageP.Checked = true;
                    break;
                case IxlaNex.Tamano.Mediano:
                    TamanoImageM.Checked = true;
                    break;
                case IxlaNex.Tamano.Grande:
                    TamanoImageG.Checked = true;
                    break;
            }

            // One handler per group keeps the three buttons exclusive by comparing ids.
            FuenteTextoP.Click += TamanoLetra_Click;
            FuenteTextoM.Click += TamanoLetra_Click;
            FuenteTextoG.Click += TamanoLetra_Click;

            TamanoImageP.Click += TamanoImage_Click;
            TamanoImageM.Click += TamanoImage_Click;
            TamanoImageG.Click += TamanoImage_Click;

            // True shows the download button and its help and hides the progress; false does the
            // reverse.
            EstadoDescarga(CurrentRalnoDex.DescargaTest.Activo);
        }

        private void BtlEstadistica_Click(object sender, EventArgs e)
        {
            Intent act = new Intent(this, typeof(FormEstadistica));
            this.StartActivity(act);
        }

        private void InfoLicencia()
        {
            Comun.ShowMessage(CurrentRalnoDex.TextoLicencia, "información licencia", true);
        }

        private void BtnDescarga_Click(object sender, EventArgs e)
        {
            // The accept handler starts the download; null is passed for the cancel action.
            Comun.ShowPregunta($"¿Estás seguro de descargar los test de \"{CurrentRalnoDex.SelectedText}\"?\n Aconsejamos que sólo se realice cuando estés conectado por WIFI, la descarga tardará varios minutos.\nAsegúrate de tener espacio libre en tu teléfono", "descargar tests", BtnDescarga_Aceptado, null);
        }

        /// <summary>
        /// Runs on a thread-pool thread; zeroes the tap count and stops the timer until the next
        /// tap enables it again.
        /// </summary>
        void timerModoConexion_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            cuentaClickModoConexion = 0;
            timerModoConexion.Enabled = false;
        }

        /// <summary>
        /// Hidden gesture: ten taps while the timer runs switch the server, flip the connection
        /// mode, reload with PrimeraCarga set and restart the app.
        /// </summary>
        private void BtnModoConexion_Click(object sender, EventArgs e)
        {
            if (timerModoConexion == null)
            {
                timerModoConexion = new System.Timers.Timer(5000);
                timerModoConexion.Elapsed += new System.Timers.ElapsedEventHandler(timerModoConexion_Elapsed);
            }
            timerModoConexion.Enabled = true;
            cuentaClickModoConexion++;
            if (cuentaClickModoConexion >= 10)
            {
                cuentaClickModoConexion = 0;
                CurrentRalnoDex.CambiarServidor();
                // Flips the toggle, reloads without the wait dialog and marks the load as a first
                // load before the restart.
                SwitchConexion(true, false);
                ReinicioAplicacion(null, null);
            }
        }

        /// <summary>
        /// Hides the button and shows the progress before starting, so a second tap cannot start
        /// another download.
        /// </summary>
        void BtnDescarga_Aceptado(object sender, EventArgs e)
        {
            EstadoDescarga(false);
            CurrentRalnoDex.DescargaTest.Descarga();
        }

        /// <summary>
        /// The progress event can come from outside the UI thread, so all view updates are posted
        /// to it.
        /// </summary>
        void DescargaTest_EventoProgreso(object sender, EventArgs e)
        {
            RunOnUiThread(() => UiThreadDescargaTest_EventoProgreso());
        }

        private void UiThreadDescargaTest_EventoProgreso()
        {
            // Bar range and value come straight from the download; EstadoDescarga(Activo) swaps
            // the button and the progress back when it reports so.
            progressDescarga.Max = CurrentRalnoDex.DescargaTest.Maximum;
            progressDescarga.Progress = CurrentRalnoDex.DescargaTest.Progreso;
            EstadoDescarga(CurrentRalnoDex.DescargaTest.Activo);
            // Only when the download has a message for the user are the downloaded-tests text
            // refreshed and the message shown as a toast.
            if (CurrentRalnoDex.DescargaTest.MensajeUsuario != string.Empty)
            {
                TextoDescarga.SetText(global::Android.Text.Html.FromHtml(CurrentRalnoDex.DescargaTest.TextPruebasDescargadas), TextView.BufferType.Spannable);
                Comun.ShowToast(CurrentRalnoDex.DescargaTest.MensajeUsuario);
            }
        }

        private void EstadoDescarga(bool Visible)
        {
            if (!Visible)
            {
                BtnDescarga.Visibility = ViewStates.Gone;
                AyuDescarga.Visibility = ViewStates.Gone;
                TextoDescargando.Visibility = ViewStates.Visible;
                progressDescarga.Visibility = ViewStates.Visible;
            }
            else
            {
                BtnDescarga.Visibility = ViewStates.Visible;
                AyuDescarga.Visibility = ViewStates.Visible;
                TextoDescargando.Visibility = ViewStates.Gone;
                progressDescarga.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Handles the link the app was started with: scheme "nova" opens the test that TestDirecto
        /// finds for the host, scheme "novasn" registers the host as a licence. The finally clears
        /// DataArranque, so a link is handled once even when it throws.
        /// </summary>
        private void CompruebaEnlaceDirecto()
        {
            if (SplashActivity.DataArranque != null)
            {
                try
                {
                    var scheme = SplashActivity.DataArranque.Scheme;
                    var host = SplashActivity.DataArranque.Host;
                    if (scheme == "nova") //Lanzaría directamente el test
                    {
                        Guid? codigoTest = null;
                        try
                        {
                            codigoTest = CurrentRalnoDex.TestDirecto(host);
                        }
                        catch (Exception exp)
                        {
                            // A TestDirecto failure is shown to the user and ends the link
                            // handling; errors from the other steps are swallowed by the outer
                            // catch.
                            RunOnUiThread(() => { Comun.ShowMessage(exp.Message, "Nova SmartPhone"); });
                            return;
                        }
                        // A null code means there is no test to open.
                        if (codigoTest == null) return;
                        Intent act1 = new Intent(this, typeof(FormBotonesSelector));
                        act1.PutExtra("TipoSelector", (int)(SelectorPrueba.Coleccion));
                        act1.PutExtra("Id", codigoTest.ToString());
                        this.StartActivity(act1);
                    }
                    if (scheme == "novasn") //Activa la licencia
                    {
                        // The host is passed as sender, because BtnRegistrar_Finalizado reads the
                        // licence from sender.ToString().
                        BtnRegistrar_Finalizado(host, null);
                    }
                }
                catch
                {
                }
                finally
                {
                    SplashActivity.DataArranque = null;
                }
            }
        }

        /// <summary>
        /// Each time the screen comes back, the web cache is cleared and LiberarRecursos runs.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            CacheWeb.BorrarCache();
            LiberarRecursos();
        }

        /// <summary>
        /// Meant for a pool thread: waits 500 ms, then asks on the UI thread for a restart, with
        /// ReinicioAplicacion as the accept action.
        /// </summary>
        private void NuevoImagesPerson()
        {
            System.Threading.Thread.Sleep(500);
            RunOnUiThread(() => { 
                Comun.ShowPregunta("Se ha cargado la personalización de Autoescuela, es necesario reiniciar la aplicación","Reinicio", ReinicioAplicacion); 
            });
        }

        /// <summary>
        /// With no core there is nothing to reload, so the activity closes. Every known request
        /// code ends in a reload, apart from the restart prompt on CodigoRefrescar.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (CurrentRalnoDex == null)
            {
                this.Finish();
                return;
            }
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == CodigoSeleccionPrueba)
            {
                // Online sets ShowWaitPendiente instead of opening the wait dialog; offline opens
                // it at once.
                if (CurrentRalnoDex.OnLine)
                {
                    ShowWaitPendiente = true;
                }
                else
                {
                    Comun.ShowWait();
                }
                // Set before the load so that its completion can open the language picker.
                VieneDeSeleccionPrueba = true;
                CurrentRalnoDex.CargaDatos();
            }
            if (requestCode == CodigoRefrescar)
            {
                // Result.FirstUser from the child leads to the restart prompt instead of a reload.
                if (resultCode == Result.FirstUser)
                {
                    ThreadPool.QueueUserWorkItem((state) => { NuevoImagesPerson(); });
                }
                else
                {
                    ShowWaitPendiente = true;
                    CurrentRalnoDex.CargaDatos();
                }
            }
            if (requestCode == CodigoSeleccionIdioma)
            {
                if (CurrentRalnoDex.OnLine)
                {
                    ShowWaitPendiente = true;
                }
                else
                {
                    Comun.ShowWait();
                }
                CurrentRalnoDex.CargaDatos();
            }
        }

        /// <summary>
        /// The typed text reaches BtnRegistrar_Finalizado as its sender.
        /// </summary>
        private void BtnRegistrar_Click(object sender, EventArgs e)
        {
            Comun.ShowInputPrompt("Escriba la licencia en minúsculas", "registro licencia", BtnRegistrar_Finalizado);
        }

        /// <summary>
        /// Null or blank input does nothing. A fresh Registrar is made for each attempt; with
        /// GeneraExcepcion false its errors are checked by TratamientoExcepcionComunicaciones when
        /// the load ends, and DatosCargados_Asignado keeps the handler from being attached twice.
        /// </summary>
        private void BtnRegistrar_Finalizado(object sender, EventArgs e)
        {
            if (sender == null || sender.ToString().Trim() == string.Empty) return;
            CurrentRegistrar = new IxlaNex.Registrar();
            CurrentRegistrar.GeneraExcepcion = false;
            if (!CurrentRegistrar.DatosCargados_Asignado)
                CurrentRegistrar.DatosCargados += new EventHandler(CurrentRegistrar_DatosCargados);
            CurrentRegistrar.Licencia = sender.ToString();
            Comun.ShowWait();
            CurrentRegistrar.CargaDatos();
        }

        private void CurrentRegistrar_DatosCargados(object sender, EventArgs e)
        {
            RunOnUiThread(() => UiThreadCurrentRegistrar_DatosCargados());
        }

        /// <summary>
        /// Runs on the UI thread. A non-empty Resultado is shown as the message; an empty one
        /// counts as success and sets PrimeraCarga, so the next load resets the time difference and
        /// logs in again. Either way the core reloads.
        /// </summary>
        private void UiThreadCurrentRegistrar_DatosCargados()
        {
            Comun.ShowWaitClose();
            if (TratamientoExcepcionComunicaciones(CurrentRegistrar))
            {
                if (CurrentRegistrar.Resultado != string.Empty)
                {
                    Comun.ShowMessage(CurrentRegistrar.Resultado, "registro licencia");
                }
                else
                {
                    Comun.ShowToast("Licencia registrada con éxito");
                    PrimeraCarga = true;
                }
                CurrentRalnoDex.CargaDatos();
            }
        }

        /// <summary>
        /// The toggle stays disabled until the load ends and UiThreadRalnoDex_DatosCargados enables
        /// it. PrimeraCarga is set before CargaDatos because the completion reads it.
        /// </summary>
        private void SwitchConexion(bool primeraCarga, bool mostrarWait)
        {
            BtlOnOff_Check = !BtlOnOff_Check;
            CurrentRalnoDex.OnLine = BtlOnOff_Check;
            MostrarModoPreproduccion();
            BtlOnOff_Enabled = false;
            BtlOnOff_Pinta();
            if (mostrarWait)
            {
                Comun.ShowWait();
            }
            this.PrimeraCarga = primeraCarga;
            CurrentRalnoDex.CargaDatos();
        }

        /// <summary>
        /// Preproduction wins over prerelease; with neither, the label shows no suffix.
        /// </summary>
        private void MostrarModoPreproduccion()
        {
            string NombreServidor = "Modo de conexión";
            if (CurrentRalnoDex.GetPreproduccion())
            {
                BtnModoConexion.Text = NombreServidor + " (preprod.)";
            }
            else
            {
                if (CurrentRalnoDex.GetPrerelease())
                {
                    BtnModoConexion.Text = NombreServidor + " (prerelease)";
                }
                else
                {
                    BtnModoConexion.Text = NombreServidor;
                }
            }
        }
        /// <summary>
        /// Taps while a load is in flight are ignored.
        /// </summary>
        private void BtlOnOff_Click(object sender, EventArgs e)
        {
            if (BtlOnOff_Enabled)
            {
                SwitchConexion(true, true);
            }
        }

        /// <summary>
        /// Four looks: online or offline, each enabled or disabled. Disabled uses alpha 119 instead
        /// of 255; offline drops the icon and shows a translucent background with alpha 187, or 119
        /// when disabled.
        /// </summary>
        private void BtlOnOff_Pinta()
        {
            if (BtlOnOff_Check)
            {
                TextOnOff.Text = "online";
                if (BtlOnOff_Enabled)
                {
                    ImageOnOff.SetImageResource(Resource.Drawable.find);
                    TextOnOff.SetTextColor(global::Android.Graphics.Color.Argb(255, 255, 255, 255));
                }
                else
                {
                    ImageOnOff.SetImageResource(Resource.Drawable.find2);
                    TextOnOff.SetTextColor(global::Android.Graphics.Color.Argb(119, 255, 255, 255));
                }
            }
            else
            {
                TextOnOff.Text = "offline";
                ImageOnOff.SetImageBitmap(null);
                if (BtlOnOff_Enabled)
                {
                    ImageOnOff.SetBackgroundColor(global::Android.Graphics.Color.Argb(187, 255, 255, 255));
                    TextOnOff.SetTextColor(global::Android.Graphics.Color.Argb(255, 255, 255, 255));
                }
                else
                {
                    ImageOnOff.SetBackgroundColor(global::Android.Graphics.Color.Argb(119, 255, 255, 255));
                    TextOnOff.SetTextColor(global::Android.Graphics.Color.Argb(119, 255, 255, 255));
                }
            }
        }

        /// <summary>
        /// Stores the size from the clicked button's Tag, then checks only the button whose id
        /// matches the clicked one.
        /// </summary>
        private void TamanoLetra_Click(object sender, EventArgs e)
        {
            var i = ((RadioButton)sender).Id;
            CurrentRalnoDex.TamanoTexto = (IxlaNex.Tamano)(int)((RadioButton)sender).Tag;
            FuenteTextoP.Checked = (FuenteTextoP.Id == i);
            FuenteTextoM.Checked = (FuenteTextoM.Id == i);
            FuenteTextoG.Checked = (FuenteTextoG.Id == i);
        }

        private void TamanoImage_Click(object sender, EventArgs e)
        {
            var i = ((RadioButton)sender).Id;
            CurrentRalnoDex.TamanoImagen = (IxlaNex.Tamano)(int)((RadioButton)sender).Tag;
            TamanoImageP.Checked = (TamanoImageP.Id == i);
            TamanoImageM.Checked = (TamanoImageM.Id == i);
            TamanoImageG.Checked = (TamanoImageG.Id == i);
        }

        /// <summary>
        /// Setting true also resets the time difference; UiThreadRalnoDex_DatosCargados clears it
        /// after each successful load.
        /// </summary>
        public bool PrimeraCarga
        {
            get { return _primeraCarga; }
            set
            {
                _primeraCarga = value;
                if (_primeraCarga)
                {
                    IxlaNex.BaseWS.ResetDiferenciaHora();
                }
            }
        }

        /// <summary>
        /// Must not run on the UI thread: when online it blocks until the posted action has started
        /// the maintenance check, and only then posts the menu refresh.
        /// </summary>
        private void RalnoDex_DatosCargados(object sender, EventArgs e)
        {
            if (CurrentRalnoDex.OnLine)
            {
                System.Threading.ManualResetEventSlim mre = new System.Threading.ManualResetEventSlim(false);
                RunOnUiThread(() => { ComprobarMantenimientoProgramado(); mre.Set(); });
                mre.Wait();
            }
            RunOnUiThread(() => UiThreadRalnoDex_DatosCargados());
        }

        /// <summary>
        /// A new check is made for each load; its result arrives in
        /// MantenimientoProgramado_DatosCargados.
        /// </summary>
        private void ComprobarMantenimientoProgramado()
        {
            MantenimientoProgramado mMantProgramado = new MantenimientoProgramado();
            mMantProgramado.DatosCargados += new EventHandler(MantenimientoProgramado_DatosCargados);
            mMantProgramado.CargaDatos();
        }

        /// <summary>
        /// Acts only while the toggle shows online. During maintenance, with no offline data the
        /// user gets a prompt whose accept action closes the app; otherwise the mode switches to
        /// offline as a non-first load. Outside maintenance a non-null text is still shown as a
        /// notice.
        /// </summary>
        private void MantenimientoProgramado_DatosCargados(object sender, EventArgs e)
        {
            MantenimientoProgramado mMantenimientoProgramado;
            if (BtlOnOff_Check)
            {
                mMantenimientoProgramado = (MantenimientoProgramado)sender;
                if (mMantenimientoProgramado.enMantenimiento)
                {
                    Comun.ShowMessage(mMantenimientoProgramado.textoMantenimiento);
                    System.Threading.Thread.Sleep(500);
                    if (!CurrentRalnoDex.OffLineDisponible)
                    {
                        RunOnUiThread(() => { Comun.ShowPregunta(mMantenimientoProgramado.textoMantenimiento, "Aviso", CierraAplicacion); });
                    }
                    else
                    {
                        SwitchConexion(false, false);
                    }
                }
                else
                {
                    if (mMantenimientoProgramado.textoMantenimiento != null)
                    {
                        Comun.ShowMessage(mMantenimientoProgramado.textoMantenimiento);
                    }
                }
            }
        }

        /// <summary>
        /// OnEvent del Login.
        /// Realiza un CargaDatos de la instancia RalnoDex
        /// </summary>
        void mLogin_DatosCargados(object sender, EventArgs e)
        {
            // Once the login completes, the three stored login entries are overwritten with empty
            // strings.
            IxlaNex.RalnoDex.NucleoStorage.Write("LoginAutoescuela", "");
            IxlaNex.RalnoDex.NucleoStorage.Write("LoginUsuario", "");
            IxlaNex.RalnoDex.NucleoStorage.Write("LoginPassword", "");
            if (!string.IsNullOrEmpty(CurrentRalnoDex.Autoescuela))
            {
                // The Autoescuela value is added to the licence text and announced in a toast.
                CurrentRalnoDex.AddTextoLicencia = "<b>Autoescuela :</b> " + CurrentRalnoDex.Autoescuela;
                RunOnUiThread(() => Comun.ShowToast("Conectado en la autoescuela :\n" + CurrentRalnoDex.Autoescuela + "\nCompartes la estadística con las demás aplicaciones Nova tanto en el aula como en la web"));
            }
            IxlaNex.Login mLogin = (IxlaNex.Login)sender;
            // A warning starting with "$" goes into the licence text and opens the licence info;
            // any other warning is shown as a toast.
            if (mLogin.Warning != string.Empty)
            {
                if (!mLogin.Warning.StartsWith("$"))
                {
                    RunOnUiThread(() => Comun.ShowToast(mLogin.Warning));
                }
                else
                {
                    CurrentRalnoDex.AddTextoLicencia = mLogin.Warning;
                    RunOnUiThread(() => InfoLicencia());
                }
            }
            // New personalised images lead to the restart prompt from a pool thread.
            if ((mLogin).ImagesPerson)
            {
                ThreadPool.QueueUserWorkItem((state) => { NuevoImagesPerson(); });
            }
            // This reload passes through UiThreadRalnoDex_DatosCargados again, but PrimeraCarga is
            // already false by then, so no second login starts.
            CurrentRalnoDex.TestFinalizadosPendientes();
            CurrentRalnoDex.CargaDatos();
        }

        /// <summary>
        /// Runs on the UI thread after every core load. If the communication check fails, it only
        /// re-syncs the toggle; VieneDeSeleccionPrueba is cleared on every path.
        /// </summary>
        private void UiThreadRalnoDex_DatosCargados()
        {
            if (TratamientoExcepcionComunicaciones(CurrentRalnoDex))
            {
                try
                {
                    // Registers the installed licence packages before the licence texts are read.
                    LicenciasPagadas();
                    TituloMenu.Text = CurrentRalnoDex.SelectedText;
                    Licencia.SetText(global::Android.Text.Html.FromHtml(CurrentRalnoDex.TextoLicenciaPruebas), TextView.BufferType.Spannable);
                    nErrores.Text = CurrentRalnoDex.nErrores;
                    TextoDescarga.SetText(global::Android.Text.Html.FromHtml(CurrentRalnoDex.DescargaTest.TextPruebasDescargadas), TextView.BufferType.Spannable);
                    BtnPrueba.Enabled = true;
                    BtnComprar.Enabled = true;

                    // Repaso, Registrar and Descarga need the connection; Descarga also needs the
                    // selected item to be enabled.
                    BtnAleatorias.Enabled = CurrentRalnoDex.BotonAleatorias;
                    BtnColeccion.Enabled = true;
                    BtnErrores.Enabled = CurrentRalnoDex.HayErrores;
                    BtnRepaso.Enabled = CurrentRalnoDex.OnLine;
                    if (CurrentRalnoDex.BotonEstadistica)
                    {
                        BtlEstadistica.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        BtlEstadistica.Visibility = ViewStates.Gone;
                    }
                    BtnDescarga.Enabled = CurrentRalnoDex.OnLine && CurrentRalnoDex.SelectedItem.Enabled;
                    BtnRegistrar.Enabled = CurrentRalnoDex.OnLine;
                    // Warns when the user asked for online but the load ended offline.
                    if (BtlOnOff_Check && !CurrentRalnoDex.OnLine)
                    {
                        Comun.ShowToast("No hay conexión con el servidor\nEstás en modo offline");
                    }
                    BtlOnOff_Check = CurrentRalnoDex.OnLine;
                    BtlOnOff_Enabled = true;
                    BtlOnOff_Pinta();

                    Comun.ShowWaitClose();
                    // The start-up link is handled only after the wait dialog is closed and the
                    // buttons are set.
                    CompruebaEnlaceDirecto();
                    // A login starts only on the first load, online, with the selected item
                    // enabled. PrimeraCarga is cleared right after, so the reload from
                    // mLogin_DatosCargados does not start another login.
                    if (PrimeraCarga && CurrentRalnoDex.OnLine && (CurrentRalnoDex.SelectedItem.Enabled))
                    {
                        IxlaNex.Login mLogin = new IxlaNex.Login(CurrentRalnoDex);
                        mLogin.DatosCargados += new EventHandler(mLogin_DatosCargados);
                        mLogin.Autoescuela = IxlaNex.RalnoDex.NucleoStorage.Read("LoginAutoescuela", "");
                        mLogin.Usuario = IxlaNex.RalnoDex.NucleoStorage.Read("LoginUsuario", "");
                        mLogin.Password = IxlaNex.RalnoDex.NucleoStorage.Read("LoginPassword", "");
                        mLogin.mTipoNovaLogin = IxlaNex.WS.TipoNovaLogin.Ninguna;
                        mLogin.CargaDatos();
                    }
                    PrimeraCarga = false;
                    // The language picker opens only after a test-type selection, online, and only
                    // for tests that have languages.
                    if (CurrentRalnoDex.TieneIdiomas && VieneDeSeleccionPrueba && CurrentRalnoDex.OnLine)
                    {
                        Intent act1 = new Intent(this, typeof(FormSeleccionIdioma));
                        StartActivityForResult(act1, CodigoSeleccionIdioma);
                    }
                    if (CurrentRalnoDex.AcionNotificacion != IxlaNex.WS.AcionesNotificacion.Ninguna)
                    {
                        // La notificación se toma y se marca hecha al programarla: los refrescos de los 2 s siguientes no la repiten.
                        var AcionNotificacion = CurrentRalnoDex.AcionNotificacion;
                        var TextoNotificacion = CurrentRalnoDex.TextoNotificacion;
                        CurrentRalnoDex.NotificacionRealizada();
                        LanzaEnOtroHilo(2000, true, (sender, e) =>
                        {
                            // CierreAplicacion puts CierraAplicacion on OK. ActualizarAplicacion
                            // opens the store page for this package and adds a cancel button. Any
                            // other action leaves OnOkClick null.
                            bool CancelButton = false;
                            EventHandler OnOkClick = null;
                            if (AcionNotificacion == IxlaNex.WS.AcionesNotificacion.CierreAplicacion)
                            {
                                OnOkClick = CierraAplicacion;
                            }
                            if (AcionNotificacion == IxlaNex.WS.AcionesNotificacion.ActualizarAplicacion)
                            {
                                OnOkClick = (s, a) =>
                                {
                                    try
                                    {
                                        // A failure to open the store page is swallowed.
                                        this.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("market://details?id=" + Comun.PackageName)));
                                    }
                                    catch { }
                                };
                                CancelButton = true;
                            }
                            Comun.ShowPregunta(TextoNotificacion, "Nova SmartPhone", OnOkClick, null, null, CancelButton);
                        });
                    }
                }
                catch (Exception exp)
                {
                    // Any failure while repainting closes the wait dialog and shows the exception
                    // text.
                    Comun.ShowWaitClose();
                    Comun.ShowMessage(exp.Message, "Nova SmartPhone");
                }
            }
            else
            {
                // Sin descargas el núcleo vuelve a online: el interruptor se repinta y se puede volver a pulsar.
                // El error ya se ha mostrado: se borra para que el siguiente refresco pinte el menú.
                CurrentRalnoDex.LastEx = null;
                BtlOnOff_Check = CurrentRalnoDex.OnLine;
                BtlOnOff_Enabled = true;
                BtlOnOff_Pinta();
            }
            VieneDeSeleccionPrueba = false;
        }

        /// <summary>
        /// Handled stays false during the drag so the view scrolls normally. Example with
        /// BasePanorama 300, DesplazCambioPanorama 50 and InicialX 300: release at 370 gives 600,
        /// at 330 it snaps back to 300, and at 240 it gives 0.
        /// </summary>
        private void horizontalScrollViewPrincipal_Touch(object sender, EventArgs e)
        {
            var motionEvent = (View.TouchEventArgs)e;
            motionEvent.Handled = false;
            if (this.InicialX == int.MinValue && motionEvent.Event.Action == MotionEventActions.Down)
            {
                this.InicialX = horizontalScrollViewPrincipal.ScrollX;
            }
            if (this.InicialX == int.MinValue && motionEvent.Event.Action == MotionEventActions.Move)
            {
                // When Down was missed, the first Move takes the drag start from NumeroMaxCercado
                // over the page offsets.
                this.InicialX = Comun.NumeroMaxCercado(horizontalScrollViewPrincipal.ScrollX, BasesPanorama);
            }
            if (this.InicialX != int.MinValue && motionEvent.Event.Action == MotionEventActions.Up)
            {
                int x = this.InicialX;
                if (horizontalScrollViewPrincipal.ScrollX - this.InicialX > DesplazCambioPanorama)
                {
                    x = this.InicialX + BasePanorama;
                }
                else if (horizontalScrollViewPrincipal.ScrollX - this.InicialX < -DesplazCambioPanorama)
                {
                    x = this.InicialX - BasePanorama;
                }
                horizontalScrollViewPrincipal.SmoothScrollTo(x, 0);
                motionEvent.Handled = true;
                // The release is marked handled and tracking resets, so the next drag records a
                // fresh start.
                this.InicialX = int.MinValue;
            }
        }

        private void horizontalScrollViewPrincipal_ScrollStop(object sender, int x, int y)
        {
        }

        /// <summary>
        /// Parallax: integer division truncates, so at x = 333 the background scrolls to 146 and
        /// the title to 159. Both views are looked up on every call.
        /// </summary>
        private void horizontalScrollViewPrincipal_ScrollChanged(object sender, int x, int y, int oldx, int oldy)
        {
            var hsLazyFondo = (HorizontalScrollView)this.FindViewById(Resource.Id.lazyFondoPrincipalScrollView);
            int p = (x * RelacionMovimientoFondo) / 100;
            hsLazyFondo.ScrollTo(p, 0);
            var hsLazyTitulo = (HorizontalScrollView)this.FindViewById(Resource.Id.lazyTituloScrollView);
            p = (x * RelacionMovimientoTitulo) / 100;
            hsLazyTitulo.ScrollTo(p, 0);
        }

        private void LicenciasPagadas()
        {
            PkgIntalado("com.sellebex.android.NovaSmartPhone.licencia");
        }

        /// <summary>
        /// For each installed package whose name starts with pkg, the rest of the name is read as
        /// an int and passed to PruebaCompra; a prefix followed by 12 gives PruebaCompra(12). A
        /// rest that is empty or not a number throws, which ends the scan inside the catch.
        /// </summary>
        private void PkgIntalado(string pkg)
        {
            try
            {
                if (pkgAppsList == null)
                {
                    pkgAppsList = PackageManager.GetInstalledPackages(0);
                }
                foreach (PackageInfo packageInfo in pkgAppsList)
                {
                    if (packageInfo.PackageName.StartsWith(pkg))
                    {
                        CurrentRalnoDex.PruebaCompra(Convert.ToInt32(packageInfo.PackageName.Replace(pkg, "")));
                    }
                }
            }
            catch { }
        }
        #endregion
        #region "Arranque "

        /// <summary>
        /// The fullscreen flag is set before base.OnCreate and SetContentView. Both core events are
        /// subscribed and GeneraExcepcion is set false before Inicio starts loading, so the load
        /// can report its errors through DatosCargados. Every view is found before Inicio, because
        /// SetComponentes attaches handlers to them.
        /// </summary>
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);
            // Una nueva instancia de la aplicación Nova Smartphone
            SetContentView(Resource.Layout.FormMain);

            Comun.LoadHardInfo();
            CurrentRalnoDex = new IxlaNex.RalnoDex(
                new IxlaNex.Dispositivo(
                Comun.DeviceId,
                IxlaNex.SO.Android,
                Comun.OSVersion,
                Comun.Fabricante,
                Comun.Modelo,
                Comun.PackageVersionCode,
                Comun.PackageVersionName),
                new AndroidStorage()
                );
            CurrentRalnoDex.DatosCargados += new EventHandler(RalnoDex_DatosCargados);
            CurrentRalnoDex.DescargaTest.EventoProgreso += new EventHandler(DescargaTest_EventoProgreso);
            CurrentRalnoDex.GeneraExcepcion = false;

            var MainLayout = FindViewById<RelativeLayout>(Resource.Id.FormMain);
            RedimensionLayout(MainLayout);
            nova_smartphone_pa = FindViewById<ImageView>(Resource.Id.nova_smartphone_pa);
            panoramabackground = FindViewById<ImageView>(Resource.Id.panoramabackground);

            this.BtnModoConexion = FindViewById<TextView>(Resource.Id.BtnModoConexion);
            this.BtlOnOff = FindViewById<LinearLayout>(Resource.Id.BtlOnOff);
            this.TextOnOff = FindViewById<TextView>(Resource.Id.TextOnOff);
            this.ImageOnOff = FindViewById<ImageView>(Resource.Id.ImageOnOff);
            this.BtnWeb = FindViewById<Button>(Resource.Id.BtnWeb);
            this.BtnContactar = FindViewById<Button>(Resource.Id.BtnContactar);
            this.BtlEstadistica = FindViewById<LinearLayout>(Resource.Id.BtlEstadistica);
            this.BtlCompartir = FindViewById<LinearLayout>(Resource.Id.BtlCompartir);
            this.BtlFacebook = FindViewById<LinearLayout>(Resource.Id.BtlFacebook);
            this.BtlTwitter = FindViewById<LinearLayout>(Resource.Id.BtlTwitter);

            this.progressDescarga = FindViewById<ProgressBar>(Resource.Id.progressDescarga);
            this.TextoDescargando = FindViewById<TextView>(Resource.Id.TextoDescargando);
            this.TextoDescarga = FindViewById<TextView>(Resource.Id.TextoDescarga);
            this.BtnDescarga = FindViewById<Button>(Resource.Id.BtnDescarga);
            this.AyuDescarga = FindViewById<Button>(Resource.Id.AyuDescarga);

            this.TituloMenu = FindViewById<TextView>(Resource.Id.TituloMenu);
            this.Licencia = FindViewById<TextView>(Resource.Id.Licencia);
            this.nErrores = FindViewById<TextView>(Resource.Id.nErrores);

            this.BtnPrueba = FindViewById<Button>(Resource.Id.BtnPrueba);
            this.BtnComprar = FindViewById<Button>(Resource.Id.BtnComprar);
            this.AyuPrueba = FindViewById<Button>(Resource.Id.AyuPrueba);
            this.AyuComprar = FindViewById<Button>(Resource.Id.AyuComprar);

            this.BtnAleatorias = FindViewById<Button>(Resource.Id.BtnAleatorias);
            this.AyuAleatorias = FindViewById<Button>(Resource.Id.AyuAleatorias);
            this.BtnColeccion = FindViewById<Button>(Resource.Id.BtnColeccion);
            this.AyuColeccion = FindViewById<Button>(Resource.Id.AyuColeccion);
            this.BtnErrores = FindViewById<Button>(Resource.Id.BtnErrores);
            this.AyuErrores = FindViewById<Button>(Resource.Id.AyuErrores);
            this.BtnRepaso = FindViewById<Button>(Resource.Id.BtnRepaso);
            this.AyuRepaso = FindViewById<Button>(Resource.Id.AyuRepaso);
            this.AyuConexion = FindViewById<Button>(Resource.Id.AyuConexion);

            this.BtnRegistrar = FindViewById<Button>(Resource.Id.BtnRegistrar);
            this.AyuRegistrar = FindViewById<Button>(Resource.Id.AyuRegistrar);

            this.TamanoImageP = FindViewById<RadioButton>(Resource.Id.TamanoImageP);
            this.TamanoImageM = FindViewById<RadioButton>(Resource.Id.TamanoImageM);
            this.TamanoImageG = FindViewById<RadioButton>(Resource.Id.TamanoImageG);
            this.FuenteTextoP = FindViewById<RadioButton>(Resource.Id.FuenteTextoP);
            this.FuenteTextoM = FindViewById<RadioButton>(Resource.Id.FuenteTextoM);
            this.FuenteTextoG = FindViewById<RadioButton>(Resource.Id.FuenteTextoG);
            this.TxtAcercaDe = FindViewById<TextView>(Resource.Id.TxtAcercaDe);

            Inicio();
        }
        #endregion

    }
}
