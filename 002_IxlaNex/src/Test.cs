/*
 * Holds one test's questions and scoring weights, loaded either from a stored ContenedorTest when
 * offline or from the TestV2 web call. Both load paths go through MyWS_TestCompleted, which copies
 * the data and then raises DatosCargados. Counts, score and pass state are recomputed from
 * Preguntas on every read. When the test ends, InfomaContenedor snapshots the answers into
 * ContenedorTestFinalizado, which is sent through TestFinalizadoV2 or written to storage and
 * listed under the TestFinalizadoPendientes key. TestFinalizadosPendientes later resends each
 * listed file, and the success handler deletes the file and removes its name from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaNex.WS;

namespace IxlaNex
{
    public class Test : BaseWS
    {
        public Guid Id;
        public string Nombre;

        /// <summary>
        /// Supplies the OnLine flag, NucleoStorage, BBDD, idAlumno and SelectedItem used by loading
        /// and by sending results.
        /// </summary>
        protected RalnoDex RalnoDex;

        /// <summary>
        /// Set only in the constructor; it decides whether ReadContenedor may use storage
        /// (Coleccion only) and is passed to the web calls.
        /// </summary>
        private WS.TipoTest TipoTest;
        /// <summary>
        /// Passed to TestV2Async; when a returned question has no FotoData, the photo may still be
        /// read from storage.
        /// </summary>
        public bool ConFotoData;

        /// <summary>
        /// Weights stay at 0 until a load copies them from the result, so before loading every
        /// score is 0 and Aprobado is true.
        /// </summary>
        public float PuntuacionAprobar = 0;
        public float PuntuacionAcertadas = 0;
        public float PuntuacionFalladas = 0;
        public float PuntuacionNoContestadas = 0;

        /// <summary>
        /// When true, TestFinalizado stores the visited flags and returns without building, saving
        /// or sending anything.
        /// </summary>
        public bool DesactivaEnvio = false;

        public ModoTest ModoTest { get; set; }
        public List<Pregunta> Preguntas = new List<Pregunta>();

        /// <summary>
        /// Set on load as the minutes padded to at least two digits plus ":00", and parsed back by
        /// InfomaContenedor.
        /// </summary>
        public string TiempoEmpleado = "";

        /// <summary>
        /// Maps the selector to the service's test type, folding TestColeccion into Coleccion and
        /// TestRepaso into Repaso; any other selector leaves TipoTest at its enum default.
        /// </summary>
        public Test(RalnoDex RalnoDex, TipoSelector TipoSelector)
        {
            this.RalnoDex = RalnoDex;
            switch (TipoSelector)
            { 
                case TipoSelector.Aleatorio:
                    TipoTest = IxlaNex.WS.TipoTest.Aleatorio;
                    break;
                case TipoSelector.Coleccion:
                case TipoSelector.TestColeccion:
                    TipoTest = IxlaNex.WS.TipoTest.Coleccion;
                    break;
                case TipoSelector.Errores:
                    TipoTest = IxlaNex.WS.TipoTest.Errores;
                    break;
                case TipoSelector.Repaso:
                case TipoSelector.TestRepaso:
                    TipoTest = IxlaNex.WS.TipoTest.Repaso;
                    break;
            }
        }

        

        public int nPreguntas
        {
            get
            {
                return Preguntas.Count;
            }
        }

        /// <summary>
        /// Weighted sum of the three counts, e.g. 8 right at 1, 2 wrong at -0.5 and 0 unanswered
        /// gives 8 - 1 + 0 = 7.
        /// </summary>
        public float PuntuacionConseguida
        {

            get 
            {
                float Puntuacion = 0;
                Puntuacion += Acertadas * PuntuacionAcertadas;
                Puntuacion += Falladas * PuntuacionFalladas;
                Puntuacion += NoContestadas * PuntuacionNoContestadas;
                return Puntuacion;
            }
        }

        

        public int Acertadas
        {

            get
            {
                int n = 0;
                foreach (Pregunta Pregunta in Preguntas)
                {
                    if ( Pregunta.Acertada )
                    {
                        n++;
                    }
                }
                return n;
            }

        }

        /// <summary>
        /// A question counts as failed only if Respondio is above 0 and it is not Acertada.
        /// </summary>
        public int Falladas
        {

            get
            {
                int n = 0;
                foreach (Pregunta Pregunta in Preguntas)
                {
                    if (Pregunta.Respondio > 0 && !Pregunta.Acertada)
                    {
                        n++;
                    }
                }
                return n;
            }

        }

        /// <summary>
        /// Inclusive comparison: with PuntuacionAprobar 7, a score of exactly 7 passes.
        /// </summary>
        public bool Aprobado
        {
            get
            {
                return PuntuacionConseguida >= PuntuacionAprobar;
            }
        }

        public string TextoResultado
        {
            get
            {
                if (Aprobado)
                    return "Aprobado";
                else
                    return "Suspenso";
            }
        }

        public string ColorResultado
        {
            get
            {
                if ( Aprobado)
                    return "#00FF00";
                else
                    return "#FF0000";
            }
        }

        /// <summary>
        /// In Repaso mode the test counts as finished at once; otherwise only when no question is
        /// left unanswered, which also holds for an empty list.
        /// </summary>
        public bool Finaliado
        {
            get
            {
                if (ModoTest == ModoTest.Repaso)
                    return true;
                else
                    return this.TodoContestado;
            }
        }

        public int Contestadas
        {

            get
            {
                int n = 0;
                foreach (Pregunta Pregunta in Preguntas)
                {
                    if (Pregunta.Contestada)
                    {
                        n++;
                    }
                }
                return n;
            }

        }

        public int NoContestadas
        {

            get
            {
                int n = 0;
                foreach (Pregunta Pregunta in Preguntas)
                {
                    if (Pregunta.Contestada == false)
                    {
                        n++;
                    }
                }
                return n;
            }

        }

        /// <summary>
        /// True for an empty Preguntas list, since NoContestadas is then 0.
        /// </summary>
        public bool TodoContestado
        {

            get
            {
                return this.NoContestadas == 0;
            }
        }

        public bool AlgoContestado
        {

            get
            {
                return this.Contestadas > 0;
            }
        }

        #region DatosCargados
        /// <summary>
        /// Lets callers check whether anyone has subscribed to DatosCargados.
        /// </summary>
        public bool DatosCargados_Asignado
        {
            get
            {
                return (this.DatosCargados != null);
            }
        }
        public event EventHandler DatosCargados;
        #endregion

        #region Carga de Datos
        /// <summary>
        /// Runs the base setup first, then loads from storage when ReadContenedor succeeds;
        /// otherwise it starts the TestV2 web call, whose result arrives in MyWS_TestCompleted.
        /// </summary>
        public override void CargaDatos()
        {
            base.CargaDatos();
            if (!ReadContenedor())
            {
                IniciaWS(false);
                // A new handler is attached on every call that reaches the web service.
                CurrentWS.TestV2Completed += new TestV2CompletedEventHandler(MyWS_TestCompleted);
                CurrentWS.TestV2Async(this.Id, this.TipoTest, this.ConFotoData, this.RalnoDex.BBDD, this.RalnoDex.idAlumno);
            }
        }

        /// <summary>
        /// Protected so derived classes can turn off both the stored-test path and the stored-photo
        /// fallback.
        /// </summary>
        protected bool LeerStorage = true;
        /// <summary>
        /// Shared by the web and storage paths. Data is copied only when TratamientoExcepcion
        /// accepts e.Error. The questions are cleared and rebuilt, each Pregunta getting this test
        /// in its constructor.
        /// </summary>
        protected virtual void MyWS_TestCompleted(object server, TestV2CompletedEventArgs e)
        {
            if (TratamientoExcepcion(e.Error, null))
            {
                this.Nombre = e.Result.Nombre;
                this.PuntuacionAprobar = e.Result.PuntuacionAprobar;
                this.PuntuacionAcertadas = e.Result.PuntuacionAcertadas;
                this.PuntuacionFalladas = e.Result.PuntuacionFalladas;
                this.PuntuacionNoContestadas = e.Result.PuntuacionNoContestadas;
                this.Preguntas.Clear();
                
                // E.g. 5 becomes "05:00", while 120 stays "120:00" because PadLeft only fills up
                // to two characters.
                this.TiempoEmpleado = e.Result.TiempoEmpleado.ToString().PadLeft(2, '0') + ":00";

                foreach (IxlaNex.WS.Pregunta Pregunta in e.Result.Preguntas)
                {
                    Pregunta NuevaPregunta = new Pregunta(this);
                    NuevaPregunta.Id = Pregunta.Id;
                    NuevaPregunta.Foto = Pregunta.Foto;
                    NuevaPregunta.FotoData = Pregunta.FotoData;
                    // When the result has no photo bytes, the photo's file is read from storage if
                    // it exists; any read error is swallowed and FotoData stays null.
                    if ((NuevaPregunta.FotoData == null) && LeerStorage)
                        if (RalnoDex.NucleoStorage.FileExists(Comun.GuidToFileName(NuevaPregunta.Foto)))
                            try
                            { NuevaPregunta.FotoData = (byte[])this.RalnoDex.ReadObject(Comun.GuidToFileName(NuevaPregunta.Foto), typeof(byte[])); }
                            catch (Exception) { }
                    NuevaPregunta.TextoPregunta = Pregunta.TextoPregunta;
                    foreach (IxlaNex.WS.Respuesta Respuesta in Pregunta.Respuestas)
                    {
                        NuevaPregunta.Respuestas.Add(new Respuesta(
                            Respuesta.Id,
                            Respuesta.Texto,
                            Respuesta.Correcta,
                            Respuesta.Respondida
                            ));
                    }
                    foreach (IxlaNex.WS.Ayuda Ayuda in Pregunta.Ayudas)
                    {
                        // The page number is turned into display text, e.g. 12 becomes "Página
                        // 12".
                        NuevaPregunta.Ayudas.Add(new Ayuda(
                            Ayuda.Texto,
                            "Página " + Ayuda.Pagina,
                            Ayuda.Libro
                            ));
                    }
                }
            }
            // DatosCargados is raised whether or not data was copied, unless a reconnection is
            // pending.
            if (!this.ReintentarConexion)
            {
                if (this.DatosCargados != null)
                {
                    this.DatosCargados(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Returns true only if the test was filled from storage. This needs offline mode,
        /// LeerStorage set, a Coleccion test and an existing file named from Id.
        /// </summary>
        private bool ReadContenedor()
        {
            if (this.RalnoDex.OnLine)
                return false;
            if (!LeerStorage)
                return false;
            if (TipoTest != TipoTest.Coleccion)
                return false;
            if (RalnoDex.NucleoStorage.FileExists(Comun.GuidToFileName(this.Id)))
            {

                try
                {
                    ContenedorTest ContenedorTest = (ContenedorTest)ReadObject(Comun.GuidToFileName(this.Id), typeof(ContenedorTest));
                    // Wraps the stored container as a successful, non-cancelled result so it takes
                    // the same path as web data, including raising DatosCargados.
                    MyWS_TestCompleted(this, new TestV2CompletedEventArgs(new object[] { ContenedorTest }, null,false, null));
                    return true;

                }
                catch
                {
                    return false;
                }

            }
            return false;
        }

        #endregion

        #region Test Finalizado

        private ContenedorTestFinalizado ContenedorTestFinalizado;

        /// <summary>
        /// Rebuilds ContenedorTestFinalizado from the current answers. It must run before
        /// mContenedorTestFinalizadoV2 is read, because that property only wraps this field.
        /// </summary>
        private void InfomaContenedor()
        {
            ContenedorTestFinalizado = new ContenedorTestFinalizado();

            ContenedorTestFinalizado.Id = Id;
            ContenedorTestFinalizado.idPrueba = RalnoDex.SelectedItem.Id;

            // "05:00" gives Tiempo 5; without a colon, as with the empty default, Tiempo is left
            // unset.
            if (TiempoEmpleado.Contains(":"))
                ContenedorTestFinalizado.Tiempo = Convert.ToInt32(this.TiempoEmpleado.Split(':')[0]);

            ContenedorTestFinalizado.Apto = this.Aprobado;
            
            // Only ids, Respondio and each answer's Respondida and Correcta flags are sent; texts,
            // photos and help entries are left out.
            List<IxlaNex.WS.Pregunta> PreguntasContenedor = new List<IxlaNex.WS.Pregunta>();
            
            foreach (Pregunta Pregunta in this.Preguntas)
            {
                IxlaNex.WS.Pregunta Actual = new IxlaNex.WS.Pregunta();
                Actual.Id = Pregunta.Id;
                Actual.Respondio = Pregunta.Respondio;
                List<IxlaNex.WS.Respuesta> RespuestasContenedor = new List<IxlaNex.WS.Respuesta>();
                foreach (Respuesta Respuesta in Pregunta.Respuestas)
                {
                    IxlaNex.WS.Respuesta RespuestaContenedor = new IxlaNex.WS.Respuesta();
                    RespuestaContenedor.Id = Respuesta.Id;
                    RespuestaContenedor.Respondida = Respuesta.Respondida;
                    RespuestaContenedor.Correcta = Respuesta.Correcta;
                    RespuestasContenedor.Add(RespuestaContenedor);
                }
                Actual.Respuestas = RespuestasContenedor.ToArray();
                PreguntasContenedor.Add(Actual);
            }
            ContenedorTestFinalizado.Preguntas = PreguntasContenedor.ToArray();
            ContenedorTestFinalizado.TipoTest = TipoTest;
        }

        #region ResultadoCompartir
        public bool ResultadoCompartirCargado_Asignado
        {
            get
            {
                return (this.ResultadoCompartirCargado != null);
            }
        }

        public void LimpiaResultadoCompartirCargado()
        {
            this.ResultadoCompartirCargado = null;
        }

        public event EventHandler ResultadoCompartirCargado;
        /// <summary>
        /// Builds a fresh snapshot and sends it to ResultadoCompartido with GeneraExcepcion turned
        /// off; the outcome is reported through ResultadoCompartirCargado.
        /// </summary>
        public void ResultadoCompartir()
        {
            this.GeneraExcepcion = false;
            InfomaContenedor();
                             
            IniciaWS(false);
            CurrentWS.ResultadoCompartidoCompleted += new ResultadoCompartidoCompletedEventHandler(MyWS_ResultadoCompartidoCompleted);
            CurrentWS.ResultadoCompartidoAsync(ContenedorTestFinalizado);
        }

        /// <summary>
        /// On success the event's sender is e.Result; on error the sender is null, so subscribers
        /// must check for null.
        /// </summary>
        private void MyWS_ResultadoCompartidoCompleted(object server, ResultadoCompartidoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (this.ResultadoCompartirCargado != null)
                {
                    this.ResultadoCompartirCargado(e.Result, new EventArgs());
                }
            }
            else
                if (this.ResultadoCompartirCargado != null)
                {
                    this.ResultadoCompartirCargado(null, new EventArgs());
                }
        }
        #endregion

        /// <summary>
        /// Pairs a finished-test container with the per-question visited flags.
        /// </summary>
        private struct TodoTestFinalizado
        {
            public ContenedorTestFinalizado ContenedorTestFinalizado;

            public bool[] bPreguntasVisitadas;

            public TodoTestFinalizado(ContenedorTestFinalizado ContenedorTestFinalizado, bool[] bPreguntasVisitadas)
            {
                this.ContenedorTestFinalizado = ContenedorTestFinalizado;
                this.bPreguntasVisitadas = bPreguntasVisitadas;
            }
        }

        public bool[] PreguntasVisitadas;

        /// <summary>
        /// Builds a new wrapper on each read from the current ContenedorTestFinalizado and
        /// PreguntasVisitadas, so later changes to either show up in later reads.
        /// </summary>
        private ContenedorTestFinalizadoV2 mContenedorTestFinalizadoV2
        {
            get
            {
                ContenedorTestFinalizadoV2 Contenedor = new ContenedorTestFinalizadoV2();
                Contenedor.ContenedorTestFinalizado = this.ContenedorTestFinalizado;
                Contenedor.PreguntasVisitadas = this.PreguntasVisitadas;

                return Contenedor;
                
            }
        }

        /// <summary>
        /// Entry point when the user finishes. Offline, the snapshot goes straight to storage as
        /// pending; online, it is sent, and failures are handled in MyWS_TestFinalizadoCompleted.
        /// </summary>
        public void TestFinalizado(bool[] PreguntasVisitadas)
        {

            this.PreguntasVisitadas = PreguntasVisitadas;

            this.GeneraExcepcion = false;

            if (this.DesactivaEnvio)
                return;

            InfomaContenedor();
            
            if (!this.RalnoDex.OnLine)
            {
                GrabaContenidos( this.mContenedorTestFinalizadoV2 );
            }
            else
            {

                IniciaWS(false);
                CurrentWS.TestFinalizadoV2Completed += new TestFinalizadoV2CompletedEventHandler(MyWS_TestFinalizadoCompleted);
                CurrentWS.TestFinalizadoV2Async( this.mContenedorTestFinalizadoV2, this.RalnoDex.BBDD, this.RalnoDex.idAlumno);
                
            }
        }

        /// <summary>
        /// Resends one stored result. The file name travels as the call's user state so the success
        /// handler can delete it. If not authenticated, the container is saved again under a new
        /// file name.
        /// </summary>
        public void TestFinalizado(ContenedorTestFinalizadoV2 ContenedorTestFinalizadoV2, string TestFinalizadoFichero)
        {
            if (this.Autentificado)
            {
                IniciaWS(false);
                CurrentWS.TestFinalizadoV2Completed += new TestFinalizadoV2CompletedEventHandler(MyWS_TestFinalizadoCompleted);
                CurrentWS.TestFinalizadoV2Async(ContenedorTestFinalizadoV2, this.RalnoDex.BBDD, this.RalnoDex.idAlumno,TestFinalizadoFichero);
                
            }
            else
            {
                GrabaContenidos(ContenedorTestFinalizadoV2);
            }
        }

        /// <summary>
        /// Allows one resend after a communication error; reset to 1 after each success.
        /// </summary>
        int ReintentosTestFinalizado = 1;

        /// <summary>
        /// A communication error first triggers one resend, and a second failure stores the result
        /// as pending. Any other error is rethrown.
        /// </summary>
        private void MyWS_TestFinalizadoCompleted(object server, TestFinalizadoV2CompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (Comun.EsErrorComunicaciones(e.Error))
                {
                    
                    
                    if ( ReintentosTestFinalizado > 0)
                    {
                        ReintentosTestFinalizado--;

                        // The resend rebuilds the container from this test's fields and passes no
                        // file name.
                        CurrentWS.TestFinalizadoV2Async(this.mContenedorTestFinalizadoV2, this.RalnoDex.BBDD, this.RalnoDex.idAlumno);
                    }
                    else
                        GrabaContenidos( this.mContenedorTestFinalizadoV2);
                
                }
                else
                    throw e.Error;
            }
            else
            {
                // A file name is present only for resent pending results; plain sends leave it
                // null, so nothing is deleted.
                string TestFinalizadoFichero = e.UserState as string;
                if (TestFinalizadoFichero != null)
                {
                    RalnoDex.NucleoStorage.DeleteFile(TestFinalizadoFichero);
                    string TestFinalizadoPendientes = RalnoDex.NucleoStorage.Read("TestFinalizadoPendientes", string.Empty);
                    // Removes the "name|" entry so the same file is not resent, e.g. "a|b|" minus
                    // b gives "a|".
                    TestFinalizadoPendientes = TestFinalizadoPendientes.Replace(TestFinalizadoFichero + "|", "");
                    RalnoDex.NucleoStorage.Write("TestFinalizadoPendientes", TestFinalizadoPendientes);
                }
                ReintentosTestFinalizado = 1;
                // The service's returned number is stored on RalnoDex, which then raises its own
                // data-loaded notification.
                RalnoDex.nPreguntasErrores = e.Result;
                RalnoDex.Invocar_DatosCargados();
            }
        }

        /// <summary>
        /// Null containers are ignored. Otherwise the container is written under a new GUID-based
        /// name and that name is appended to the pending list.
        /// </summary>
        public void GrabaContenidos(ContenedorTestFinalizadoV2 ContenedorTestFinalizadoVuelta)
        {
            
            if ( ContenedorTestFinalizadoVuelta != null )
            {
                string TestFinalizadoFichero = Comun.GuidToFileName(System.Guid.NewGuid());
                WriteObject(TestFinalizadoFichero, ContenedorTestFinalizadoVuelta);

                string TestFinalizadoPendientes = RalnoDex.NucleoStorage.Read("TestFinalizadoPendientes", string.Empty);
                // Each entry ends in "|", e.g. "" becomes "a|" and then "a|b|".
                TestFinalizadoPendientes = TestFinalizadoPendientes + TestFinalizadoFichero + "|";
                RalnoDex.NucleoStorage.Write("TestFinalizadoPendientes", TestFinalizadoPendientes);

            }

        }


        /// <summary>
        /// Resends every pending file in list order. Each successful send removes its own entry in
        /// the completion handler, not here.
        /// </summary>
        public void TestFinalizadosPendientes()
        {
            string TestFinalizadoPendientes = RalnoDex.NucleoStorage.Read("TestFinalizadoPendientes", string.Empty);
            // RemoveEmptyEntries drops the empty piece after the trailing "|".
            string[] TestFinalizadoPendientesArray = TestFinalizadoPendientes.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < TestFinalizadoPendientesArray.Length; i++)
                TestFinalizadoReadContenedor(TestFinalizadoPendientesArray[i]);
        }

        /// <summary>
        /// Returns false for a missing file, a read or cast error, or a container without
        /// ContenedorTestFinalizado; in those cases the file name stays in the pending list.
        /// </summary>
        private bool TestFinalizadoReadContenedor(string TestFinalizadoFichero)
        {
            if (RalnoDex.NucleoStorage.FileExists(TestFinalizadoFichero))
            {
                try
                {
                    ContenedorTestFinalizadoV2 ContenedorTestFinalizadoV2 = (ContenedorTestFinalizadoV2)ReadObject(TestFinalizadoFichero, typeof(ContenedorTestFinalizadoV2));
                    if (ContenedorTestFinalizadoV2.ContenedorTestFinalizado == null)
                        return false;
                    TestFinalizado(ContenedorTestFinalizadoV2, TestFinalizadoFichero);
                    return true;

                }
                catch
                {
                    return false;
                }

            }
            return false;
        }

        #endregion
    }
}
