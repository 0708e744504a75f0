/*
 * Keeps the list of tests a student may take and the student's display settings, and downloads the
 * selected test with its collections and images for offline use. RalnoDex reads and writes its
 * settings through the static NucleoStorage. CargaDatos runs InicioV2 and then RalnoDexV2 against
 * the web service, or reads the stored "Nucleo.xml" container when offline. MyWS_RalnoDexCompleted
 * applies either container to Items and raises DatosCargados. DescargaTest chains asynchronous
 * loads: image ids, the collection selector, each collection's tests, each test, then images in
 * batches. It reports through EventoProgreso and marks the test as downloaded only when progress
 * ends exactly at its computed maximum.
 */
using System;
using System.Collections.Generic;
using IxlaNex.WS;
using System.Xml.Serialization;
using System.Threading;
using System.ComponentModel;
using System.Net;

namespace IxlaNex
{
    /// <summary>
    /// Holds the test list, the current selection, the server-provided texts and flags, and the
    /// load sequence that fills them. It shares the storage object and the server flags with the
    /// other classes here.
    /// </summary>
    public class RalnoDex : BaseWS
    {
        /// <summary>
        /// Static and shared with DescargaTest, which reads the "Prueba"+id flags through it. The
        /// constructor assigns it, and every settings property below reads or writes it.
        /// </summary>
        public static INucleoStorage NucleoStorage;

        /// <summary>
        /// Server-provided license text from the last applied container. TextoLicencia appends it
        /// after its own list.
        /// </summary>
        private string _TextoLicencia;
        /// <summary>
        /// Fallback text that TextoLicenciaPruebas returns when no item is enabled.
        /// </summary>
        private string _TextoLicenciaPruebas;
        public bool BotonEstadistica;
        /// <summary>
        /// Failed-question count copied from the last container. nErrores formats it and HayErrores
        /// tests it.
        /// </summary>
        public int nPreguntasErrores;
        /// <summary>
        /// Raw server flag. BotonAleatorias also requires the selected item to be enabled and the
        /// object to be online.
        /// </summary>
        private bool _BotonAleatorias;
        public bool _TieneFamilia;
        public bool _TieneIdiomas;

        /// <summary>
        /// Rebuilt from each applied container. _SelectedIndex indexes into it.
        /// </summary>
        public List<ItemPrueba> Items;
        public DescargaTest DescargaTest;
        public DatosLogin mDatosLogin;

        /// <summary>
        /// Index into Items with no range check. SelectedItem and ReCheckItem throw when it does
        /// not fit the list, for example while Items is still empty.
        /// </summary>
        private int _SelectedIndex;

        /// <summary>
        /// When true, the first applied container does not raise DatosCargados. CargaDatos runs a
        /// second time instead, and that second result raises the event.
        /// </summary>
        public bool AutoInicio;

        /// <summary>
        /// Watchdog for the InicioV2 request. It is created in CargaDatos and disposed either by
        /// its own tick or by the InicioV2 completion handler.
        /// </summary>
        private Timer TimerTimeOut;

        /// <summary>
        /// Stores the three text sizes by Tamano slot: 0 is Pequeno, 1 is Mediano, 2 is Grande.
        /// ValorTamanoText returns 0 until this is called.
        /// </summary>
        public void CfgValoresTamanoTexto(int Pequeno, int Mediano, int Grande)
        {
            _CfgValoresTamanoTexto[0]=Pequeno;
            _CfgValoresTamanoTexto[1]=Mediano;
            _CfgValoresTamanoTexto[2]=Grande;
        }

        /// <summary>
        /// Same three-slot layout as the text sizes, read by ValorTamanoImagen.
        /// </summary>
        public void CfgValoresTamanoImagen(int Pequeno, int Mediano, int Grande)
        {
            _CfgValoresTamanoImagen[0]=Pequeno;
            _CfgValoresTamanoImagen[1]=Mediano;
            _CfgValoresTamanoImagen[2]=Grande;
        }

        /// <summary>
        /// Uses the Tamano value as an array index. With the default stored value 1 it returns
        /// whatever was passed as Mediano. Any value outside 0..2 throws IndexOutOfRangeException.
        /// </summary>
        public int ValorTamanoText
        {
            get
            {
                return _CfgValoresTamanoTexto[(int)this.TamanoTexto];
            }
        }

        public int ValorTamanoImagen
        {
            get
            {
                return _CfgValoresTamanoImagen[(int)this.TamanoImagen];
            }
        }

        /// <summary>
        /// Both arrays start as zeros until the configuration methods fill them.
        /// </summary>
        private int[] _CfgValoresTamanoTexto=new int[3];
        private int[] _CfgValoresTamanoImagen=new int[3];

        /// <summary>
        /// int.MaxValue means "not yet read". The first get loads "TamanoTexto" from storage,
        /// defaulting to 1, and caches it. Later gets skip storage.
        /// </summary>
        private int _TamanoTexto=int.MaxValue;
        public Tamano TamanoTexto
        {
            get
            {
                if(_TamanoTexto==int.MaxValue)
                {
                    _TamanoTexto=NucleoStorage.Read("TamanoTexto", 1);
                }
                return (Tamano)_TamanoTexto;
            }
            set
            {
                // The setter writes storage and the cache together, so a later get returns the new
                // value without reading storage again.
                NucleoStorage.Write("TamanoTexto", (int)value);
                _TamanoTexto=(int)value;
            }
        }

        /// <summary>
        /// Same lazy cache as _TamanoTexto, under the "TamanoImagen" key with default 1.
        /// </summary>
        private int _TamanoImagen=int.MaxValue;
        public Tamano TamanoImagen
        {
            get
            {
                if(_TamanoImagen==int.MaxValue)
                {
                    _TamanoImagen=NucleoStorage.Read("TamanoImagen", 1);
                }
                return (Tamano)_TamanoImagen;
            }
            set
            {
                NucleoStorage.Write("TamanoImagen", (int)value);
                _TamanoImagen=(int)value;
            }
        }

        /// <summary>
        /// Not cached: every get reads storage, defaulting to true when the key is absent.
        /// </summary>
        public bool EstiloNova
        {
            get
            {
                return NucleoStorage.Read("EstiloNova", true);
            }
            set
            {
                NucleoStorage.Write("EstiloNova", value);
            }
        }

        /// <summary>
        /// Uncached like EstiloNova. It defaults to true.
        /// </summary>
        public bool BtnAdminVisible
        {
            get
            {
                return NucleoStorage.Read("BtnAdminVisible", true);
            }
            set
            {
                NucleoStorage.Write("BtnAdminVisible", value);
            }
        }

        /// <summary>
        /// Stored under "VerPerson.ver" with default "0". The setter turns an empty string into
        /// "0", so storage never holds an empty value from this setter.
        /// </summary>
        public string VerPerson
        {
            get
            {
                return NucleoStorage.Read("VerPerson.ver", "0");
            }
            set
            {
                var v=value;
                if(v.Length==0)
                {
                    v="0";
                }
                NucleoStorage.Write("VerPerson.ver", v);
            }
        }

        /// <summary>
        /// Login type sent with every RalnoDexV2 request.
        /// </summary>
        public WS.TipoNovaLogin mTipoNovaLogin= WS.TipoNovaLogin.NovaSmartPhone;

        /// <summary>
        /// -1 means "not yet read". The first get loads "idIdioma" with default 1 and caches it.
        /// The value is sent with RalnoDexV2.
        /// </summary>
        private int _idIdioma=-1;
        public int idIdioma
        {
            get
            {
                if (_idIdioma == -1)
                {
                    _idIdioma = NucleoStorage.Read("idIdioma", 1);
                }

                return _idIdioma;
            }
            set
            {
                _idIdioma=value;
                NucleoStorage.Write("idIdioma", value);
            }
        }


        private string _AddTextoLicencia="";
        /// <summary>
        /// A non-empty value is turned into HTML: "$" is removed, each newline becomes
        /// "&lt;br&gt;", and a trailing "&lt;br&gt;" is added. For example, "a$b\nc" becomes
        /// "ab&lt;br&gt;c&lt;br&gt;". An empty string is stored as is.
        /// </summary>
        public string AddTextoLicencia
        {
            get
            {
                return _AddTextoLicencia;
            }
            set
            {
                if (value==string.Empty)
                {
                    _AddTextoLicencia=value;
                    return;
                }
                _AddTextoLicencia=value.Replace("$", "").Replace("\n", "<br>") +"<br>";
            }
        }

        /// <summary>
        /// Indent of five non-breaking spaces placed before each test name in the HTML lists.
        /// </summary>
        string Tabulador="&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
        /// <summary>
        /// Builds HTML from Items. Names of store-bought items are joined through Comun.Concadena
        /// with "&lt;br/&gt;" as separator and placed under a bold header, followed by
        /// _TextoLicencia. With no store-bought item, the header is dropped and AddTextoLicencia
        /// plus _TextoLicencia is used instead.
        /// </summary>
        public string TextoLicencia
        {
            get
            {
                // Texto inicial.
                var TextoAdd="<b>pruebas adquiridas por pago seguro :</b><br/>";
                var Lista="";
                
                foreach(var Item in Items)
                {
                    if(Item.CompradaTienda)
                    {
                        Comun.Concadena(ref Lista, Tabulador+Item.Nombre, "<br/>");
                    }
                }
                if(Lista!=string.Empty)
                {
                    TextoAdd=TextoAdd +Lista+"<br/>"+_TextoLicencia;
                }
                else
                {
                    TextoAdd=_AddTextoLicencia+_TextoLicencia;
                }

                #region                 Ajustes
                // Preproduction is tested first, so when both server flags are set only the
                // preproduction note is added.
                if(GetPreproduccion())
                {
                    Comun.Concadena(ref TextoAdd, "<br/>Servidor de preproducción");
                }
                else if(GetPrerelease())
                {
                    Comun.Concadena(ref TextoAdd, "<br/>Servidor de prerelease");
                }

                #endregion                
                return TextoAdd;
            }
        }

        /// <summary>
        /// Lists enabled items under a header. With none enabled it returns the server's
        /// _TextoLicenciaPruebas, which is null until a container has been applied.
        /// </summary>
        public string TextoLicenciaPruebas
        {
            get
            {
                var Lista="";
                // Texto inicial.
                var TextoAdd="<b>pruebas con licencia:</b><br/>";

                foreach (var Item in Items)
                {
                    if(Item.Enabled)
                    {
                        Comun.Concadena(ref Lista, Tabulador+Item.Nombre, "<br/>");
                    }
                }
                if(Lista!=string.Empty)
                {
                    return TextoAdd +Lista;
                }
                return _TextoLicenciaPruebas;
            }
        }
        /// <summary>
        /// Marks every item with the given Id as enabled and store-bought, in memory only. An Id
        /// not in Items changes nothing. The next container load rebuilds Items from the container.
        /// </summary>
        public void PruebaCompra(int Id)
        {
            foreach(var Item in Items)
            {
                if(Item.Id==Id)
                {
                    Item.Enabled=true;
                    Item.CompradaTienda=true;
                }
            }
        }

        public bool TieneIdiomas
        {
            get
            {
                return _TieneIdiomas;
            }
        }

        public bool TieneFamilia
        {
            get
            {
                return _TieneFamilia;
            }
        }

        /// <summary>
        /// BaseWS.Preproduccion is a static nullable shared by all BaseWS objects. It is loaded
        /// from storage with default false only while it has no value.
        /// </summary>
        public bool GetPreproduccion()
        {
            if(!BaseWS.Preproduccion.HasValue)
            {
                BaseWS.Preproduccion=NucleoStorage.Read("Preproduccion", false);
            }
            return BaseWS.Preproduccion==true;
        }
        /// <summary>
        /// Updates the shared static and storage together, so later reads do not reload a stale
        /// value.
        /// </summary>
        public void SetPreproduccion(bool value)
        {
            BaseWS.Preproduccion=value;
            NucleoStorage.Write("Preproduccion", value);
        }

        /// <summary>
        /// Same lazy load as GetPreproduccion, for the "Prerelease" flag.
        /// </summary>
        public bool GetPrerelease()
        {
            if(!BaseWS.Prerelease.HasValue)
            {
                BaseWS.Prerelease=NucleoStorage.Read("Prerelease", false);
            }
            return BaseWS.Prerelease==true;
        }
        public void SetPrerelease(bool value)
        {
            BaseWS.Prerelease=value;
            NucleoStorage.Write("Prerelease", value);
        }
        /// <summary>
        /// Cycles the server: neither flag set, then preproduction, then prerelease, then neither.
        /// If both flags were set through the setters, the second branch runs: preproduction is
        /// cleared and prerelease stays set.
        /// </summary>
        public void CambiarServidor()
        {
            if(!GetPreproduccion() && !GetPrerelease())
            {
                SetPreproduccion(true);
                return;
            }
            if(GetPreproduccion())
            {
                SetPreproduccion(false);
                SetPrerelease(true);
                return;
            }
            SetPrerelease(false);
        }

        /// <summary>
        /// Reads SelectedItem, so it throws while Items is empty.
        /// </summary>
        public bool BotonAleatorias
        {
            get
            {
                return _BotonAleatorias && SelectedItem.Enabled && OnLine;
            }
        }

        public string TextoDescarga
        {
            get
            {
                return DescargaTest.TextPruebasDescargadas;
            }
        }

        public bool OffLineDisponible
        {
            get
            {
                return DescargaTest.HayDescargas;
            }
        }

        /// <summary>
        /// Public field that ReadContenedor writes directly, which changes the mode without
        /// resetting PrimeraVez as the property setter does.
        /// </summary>
        public bool _OnLine =true;
        public bool OnLine
        {
            get
            {
                return _OnLine;
            }
            // Changing the mode resets PrimeraVez. The next RalnoDexV2 request then sends device
            // data, and its online result is saved again.
            set
            {
                _OnLine=value;
                PrimeraVez=true;
            }
        }

        /// <summary>
        /// True until a container has been applied. It selects the device fields sent, whether the
        /// result is saved to "Nucleo.xml", and whether AutoInicio triggers a reload.
        /// </summary>
        private bool PrimeraVez=true;

        private string _TextoNotificacion = string.Empty;

        /// <summary>
        /// Loads both server flags into the BaseWS statics before any request is built. It also
        /// passes this object to DescargaTest, which reads Items and SelectedItem from it.
        /// </summary>
        public RalnoDex(Dispositivo Dispositivo, INucleoStorage NucleoStorage)
        {
            RalnoDex.NucleoStorage=NucleoStorage;
            GetPreproduccion();
            GetPrerelease();
            DescargaTest=new DescargaTest(this);
            Items=new List<ItemPrueba>();
            BaseWS.Dispositivo=Dispositivo;
        }

        // Selected
        public ItemPrueba SelectedItem
        {
            get
            {
                // Throws when Items is empty or _SelectedIndex is past its end.
                return Items[_SelectedIndex];
            }
        }

        /// <summary>
        /// The setter updates the Checked flags and stores the selected Id under "idPrueba". The
        /// next RalnoDexV2 request and ReadContenedor read that key back.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }
            set
            {
                _SelectedIndex=value;
                ReCheckItem();
                // Memoria sobre el Test Seleccionado.
                NucleoStorage.Write("idPrueba", SelectedItem.Id);
            }
        }

        /// <summary>
        /// Leaves exactly one item checked, the selected one. An empty list returns early.
        /// Otherwise an out-of-range _SelectedIndex throws here.
        /// </summary>
        private void ReCheckItem()
        {
            if(Items.Count==0)
            {
                return;
            }
            for (int ss = 0; ss < Items.Count; ss++)
            {
                Items[ss].Checked = false;
            }
            Items[_SelectedIndex].Checked = true;
        }

        /// <summary>
        /// The catch turns an empty list or a bad index into an empty string instead of an
        /// exception.
        /// </summary>
        public string SelectedText
        {
            get
            {
                try
                {
                    return Items[_SelectedIndex].Nombre;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Enabled names joined through Comun.Concadena with Environment.NewLine as separator. With
        /// no enabled item the result is "".
        /// </summary>
        public string ItemsLista
        {
            get
            {
                string s="";
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Enabled)
                    {
                        Comun.Concadena(ref s, Items[i].Nombre, Environment.NewLine);
                    }
                }
                return s;
            }
        }

        /// <summary>
        /// Offline the result is a single space. Online, 1 gives "Hay 1 pregunta fallada" and 3
        /// gives "Hay 3 preguntas falladas".
        /// </summary>
        public string nErrores
        {
            get
            {
                if(!OnLine)
                {
                    return " ";
                }
                return "Hay " + nPreguntasErrores.ToString() + (nPreguntasErrores==1 ? " pregunta fallada" : " preguntas falladas");
            }
        } 

        public bool HayErrores
        {
            get
            {
                return nPreguntasErrores > 0 && OnLine;
            }
        }

        /// <summary>
        /// Setting the event field to null removes every subscriber at once.
        /// </summary>
        public void DatosCargados_Libera()
        {
            DatosCargados=null;
        }
        public bool DatosCargados_Asignado
        {
            get
            {
                return DatosCargados!=null;
            }
        }
        public event EventHandler DatosCargados;

        // Primero inicia los datos y los servidores y luego se invoca los datos para la visualización.
        public override void CargaDatos()
        {
            // The base call runs first. Offline, the stored container is applied and the event
            // raised without any request.
            base.CargaDatos();
            if(!OnLine)
            {
                ReadContenedor(true);
                return;
            }
            // While DiferenciaHora still holds long.MaxValue, InicioV2 is called first, and the
            // timer aborts it after 10 seconds. Otherwise the completion handler is called
            // directly with null arguments, which goes straight to RalnoDexV2.
            if(DiferenciaHora==long.MaxValue)
            {
                IniciaWS(true);
                TimerTimeOut=new Timer(TimerTimeOut_Tick);
                TimerTimeOut.Change(TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
                Comun.Log("Nova", "InicioV2");
                // The handler is attached before InicioV2Async is started, so the completion event
                // cannot fire with no handler attached.
                CurrentWS.InicioV2Completed+=MyWS_InicioV2Completed;
                CurrentWS.InicioV2Async();
                return;
            }
            MyWS_InicioV2Completed(null, null);
        }

        // Desbloquear tanto para iOS como Android.
        private void TimerTimeOut_Tick(object state)
        {
            ((System.Web.Services.Protocols.WebClientProtocol)CurrentWS).Abort();
            // Runs after the pending request has been aborted. Disposing here stops the 10-second
            // period, so at most one abort comes from this timer.
            if(TimerTimeOut!=null)
            {
                TimerTimeOut.Dispose();
            }
            TimerTimeOut=null;
        }

        private void MyWS_InicioV2Completed(object server, IxlaNex.WS.InicioV2CompletedEventArgs e)
        {
            // The timer is stopped first so it cannot abort the RalnoDexV2 request started
            // below.
            if(TimerTimeOut!=null)
            {
                TimerTimeOut.Dispose();
            }
            TimerTimeOut=null;
            // A non-null e comes only from a real InicioV2 completion. When TratamientoExcepcion
            // rejects it, either a retry is pending or the code falls back to offline data, or it
            // raises the event with no data.
            if(e!=null)
            {
                if(!TratamientoExcepcion(e.Error, e))
                {
                    // Si soporta reconexión ya relanza, pero sin datos. Cargar lo que hay si no soporta reconexión.
                    if(!ReintentarConexion)
                    {
                        if(OffLineDisponible)
                        {
                            ReadContenedor(true);
                        }
                        else
                        {
                            Invocar_DatosCargados();
                        }
                    }
                    return;
                }
            }
            // Also reached with e null from CargaDatos when the InicioV2 step is skipped.
            if(e==null || e.Error==null)
            {
                IniciaWS(false);
                CurrentWS.RalnoDexV2Completed+=MyWS_RalnoDexCompleted;
                // The last selected test, or 0 if none was stored, tells the server which test to
                // preselect.
                int idPrueba=NucleoStorage.Read("idPrueba", 0);

				Comun.Log("Nova", "RalnoDexV2");
                // The first request sends true plus the device OS version, maker and model. Later
                // requests send false and empty strings.
                if(PrimeraVez)
                {
                    CurrentWS.RalnoDexV2Async(idPrueba, true, 
                        BaseWS.Dispositivo.SoVersion, BaseWS.Dispositivo.Fabricante, BaseWS.Dispositivo.Modelo, 
                        BBDD, idAlumno, mTipoNovaLogin, idIdioma,
                        PrimeraVez);
                }
                else
                {
                    CurrentWS.RalnoDexV2Async(idPrueba, false, 
                        string.Empty, string.Empty, string.Empty, 
                        BBDD, idAlumno, mTipoNovaLogin, idIdioma,
                        PrimeraVez);
                }
            }
        }

        /// <summary>
        /// Without login data, BBDD here, and Autoescuela, Usuario, NovaLicencia and idAlumno
        /// below, fall back to empty values. ReadContenedor clears mDatosLogin, so requests after
        /// an offline load carry these empty values.
        /// </summary>
        public string BBDD
        {
            get
            {
                if(mDatosLogin!=null)
                {
                    return mDatosLogin.BBDD;
                }
                return string.Empty;
            }
        }

        public string Autoescuela
        {
            get
            {
                if(mDatosLogin!=null)
                {
                    return mDatosLogin.Autoescuela;
                }
                return string.Empty;
            }
        }

        public string Usuario
        {
            get
            {
                if(mDatosLogin!=null)
                {
                    return mDatosLogin.Usuario;
                }
                return string.Empty;
            }
        }

        public string NovaLicencia
        {
            get
            {
                if(mDatosLogin!=null)
                {
                    return mDatosLogin.NovaLicencia;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Guid.Empty stands in for the student id when no login data is present.
        /// </summary>
        public Guid idAlumno
        {
            get
            {
                if(mDatosLogin!=null)
                {
                    return mDatosLogin.AluNovaId;
                }
                return Guid.Empty;
            }
        }

        public string TextoNotificacion
        {
            get
            {
                return _TextoNotificacion;
            }
        }

        private AcionesNotificacion _AcionNotificacion;
        public AcionesNotificacion AcionNotificacion
        {
            get
            {
                return _AcionNotificacion;
            }
        }

        /// <summary>
        /// Clears the pending notification so the next read of AcionNotificacion reports
        /// NoNotificar.
        /// </summary>
        public void NotificacionRealizada()
        {
            _AcionNotificacion = AcionesNotificacion.NoNotificar;
            _TextoNotificacion = string.Empty;
        }

        /// <summary>
        /// Called for server results and also by ReadContenedor with a synthesized error-free
        /// result. The container is applied when TratamientoExcepcion accepts the result, or when
        /// offline data exists and no retry is pending.
        /// </summary>
        private void MyWS_RalnoDexCompleted(object server, IxlaNex.WS.RalnoDexV2CompletedEventArgs e)
        {
            var InvokarDataCargado=true;
            if(TratamientoExcepcion(e.Error, null) || (OffLineDisponible && !ReintentarConexion))
            {
                ContenedorRalnoDex mContenedorRalnoDex;
                if(e.Error==null)
                {
                    mContenedorRalnoDex=e.Result;
                }
                else
                {
                    // On an error with offline data, the stored container is read with Invoca
                    // false to avoid re-entering this handler. ReadContenedor also switches to
                    // offline mode and clears the login data. Its null path is not reached here
                    // because OffLineDisponible checked the same HayDescargas.
                    mContenedorRalnoDex=ReadContenedor(false);
                }

                // Items is rebuilt from Id, Nombre and Enabled only, so flags set earlier, such as
                // by PruebaCompra, are not carried over.
                Items.Clear();
                foreach(var Item in mContenedorRalnoDex.Items)
                {
                    Items.Add(new ItemPrueba(Item.Id, Item.Nombre, Item.Enabled));
                }

                // Selects the last item whose Id equals the container's idPrueba. If none matches,
                // _SelectedIndex keeps its previous value.
                var idPruebaOnLine=mContenedorRalnoDex.idPrueba;
                for (int ss = 0; ss < Items.Count; ss++)
                {
                    if (Items[ss].Id == idPruebaOnLine)
                    {
                        _SelectedIndex = ss;
                    }
                }
                ReCheckItem();

				_TextoLicencia=mContenedorRalnoDex.TextoLicencia;
                _TextoLicenciaPruebas=mContenedorRalnoDex.TextoLicenciaPruebas;
                nPreguntasErrores=mContenedorRalnoDex.nPreguntasErrores;
                _BotonAleatorias=mContenedorRalnoDex.BotonAleatorias;
                BotonEstadistica=mContenedorRalnoDex.BotonEstadistica;
                _TieneFamilia=mContenedorRalnoDex.TieneFamilia;
                _TieneIdiomas=mContenedorRalnoDex.TieneIdiomas;

                _AcionNotificacion = mContenedorRalnoDex.AcionNotificacion;
                _TextoNotificacion = mContenedorRalnoDex.TextoNotificacion;

                
                // Si esta funcionando OnLine graba el contenido.
                if(PrimeraVez && OnLine)
                {
                    WriteContenedor(mContenedorRalnoDex);
                }

                // With AutoInicio, the first result calls CargaDatos again instead of raising the
                // event. PrimeraVez is false by then, so that second request sends empty device
                // fields, skips saving, and raises DatosCargados when it completes.
                if(AutoInicio && PrimeraVez)
                {
                    InvokarDataCargado=false;
                }

                PrimeraVez=false;
            }
            // Nothing is raised while a retry is pending, so subscribers see one event per
            // finished load.
            if(!ReintentarConexion)
            {
                if(InvokarDataCargado)
                {
                    Invocar_DatosCargados();
                }
                else
                {
                    CargaDatos();
                }
            }
        }

        /// <summary>
        /// Delegates to a new Test of the Coleccion selector kind, built around this object.
        /// </summary>
        public void TestFinalizadosPendientes()
        {
            var Test=new Test(this, TipoSelector.Coleccion);
            Test.TestFinalizadosPendientes();
        }

        private ContenedorRalnoDex ReadContenedor(bool Invoca)
        {
            // Switches to offline first. With no downloaded test it switches back, sets LastEx
            // with an inner WebException of this namespace's own type, raises the event, and
            // returns null.
            _OnLine=false;
            if(!DescargaTest.HayDescargas)
            {
                _OnLine=true;
                LastEx=new Exception("No hay tests descargados para trabajar offline", new WebException());
                Invocar_DatosCargados();
                return null;
            }
            LastEx=null;
            ContenedorRalnoDex mContenedorRalnoDex=(ContenedorRalnoDex)ReadObject("Nucleo.xml", typeof(ContenedorRalnoDex));

            // Activa el primero seleccionable.
            var Prim=int.MaxValue;
            var nTest=false;
            var Seleccionado=NucleoStorage.Read("idPrueba", 0);
            foreach(var item in mContenedorRalnoDex.Items)
            {
                // Each item's Enabled comes from its "Prueba"+Id download flag, replacing the
                // saved value, so offline only downloaded tests are enabled.
                item.Enabled=NucleoStorage.Read("Prueba"+item.Id.ToString(), false);
                if(Prim==int.MaxValue && item.Enabled)
                {
                    Prim=item.Id;
                }
                if(item.Id==Seleccionado && item.Enabled)
                {
                    nTest=true;
                }
            }
            mDatosLogin=null;
            // Keeps the stored selection if it was downloaded, otherwise uses the first downloaded
            // item. For example, stored id 5 not downloaded with items 2 and 7 downloaded gives 2.
            // With no enabled item, idPrueba becomes int.MaxValue.
            if(!nTest)
            {
                mContenedorRalnoDex.idPrueba=Prim;
            }
            else
            {
                mContenedorRalnoDex.idPrueba=Seleccionado;
            }
            if(Invoca)
            {
                // Invoca true feeds the container through the completion handler as an error-free,
                // not-cancelled result.
                MyWS_RalnoDexCompleted(this, new WS.RalnoDexV2CompletedEventArgs(new object[] { mContenedorRalnoDex }, null, false, null));
            }
            return mContenedorRalnoDex;
        }

        public void WriteContenedor(ContenedorRalnoDex ContenedorRalnoDex)
        {
            WriteObject("Nucleo.xml", ContenedorRalnoDex);
        }

        /// <summary>
        /// Does nothing without subscribers. An exception thrown by a subscriber is caught and
        /// ignored.
        /// </summary>
        public override void Invocar_DatosCargados()
        {
            if(DatosCargados_Asignado)
            {
                try
                {
                    DatosCargados(this, new EventArgs());
                }
                catch(Exception)
                {
                    ;
                }
            }
        }

        // Funciona para pruebas de aspirantes. idprueba+idEscuela(Guid)
        public Guid? TestDirecto(string sId)
        {
            // sId must be 32 hex digits followed by one test digit. For example,
            // "0123456789abcdef0123456789abcdef3" gives test 3 and Guid
            // 01234567-89ab-cdef-0123-456789abcdef. Malformed input returns null. A well-formed id
            // whose test is not enabled in Items reaches the throw outside the try.
            try
            {
                var idPrueba=Convert.ToInt32(sId.Substring(32, 1));
                sId=sId.Substring(0, 8) +"-" + sId.Substring(8, 4) + "-" + sId.Substring(12, 4) + "-" + sId.Substring(16, 4) + "-" + sId.Substring(20, 12);
                var Id=new Guid(sId);
                foreach (var Item in Items)
                {
                    if(Item.Id==idPrueba && Item.Enabled)
                    {
                        return Id;
                    }

                }
            }
            catch
            {
                return null;
            }
            throw new Exception("No puedes realizar esta acción, necesitas licencia");
        }
    }

    /// <summary>
    /// Sends a password change for the student logged in through RalnoDex. Nueva and Nueva2 must be
    /// set first, and RalnoDex.mDatosLogin must not be null.
    /// </summary>
    public class LoginCambiaContra : BaseWS
    {

        protected RalnoDex RalnoDex;

        public WS.TipoNovaLogin mTipoNovaLogin;

        public string Warning=string.Empty;

        public LoginCambiaContra(RalnoDex RalnoDex)
            : base()
        {
            this.RalnoDex=RalnoDex;
        }

        public string Nueva { get; set; }

        public string Nueva2 { get; set; }

        public bool DatosCargados_Asignado
        {
            get
            {
                return DatosCargados!=null;
            }
        }
        public event EventHandler DatosCargados;

        public override void CargaDatos()
        {
            base.CargaDatos();
            IniciaWS(false);
            GeneraExcepcion=false;

            CurrentWS.CambiaContraCompleted+=MyWS_CambiaContraCompleted;
            CurrentWS.CambiaContraAsync(RalnoDex.mDatosLogin.Autoescuela, RalnoDex.mDatosLogin.Usuario, 
                RalnoDex.mDatosLogin.Password, Nueva, Nueva2);
        }

        private void MyWS_CambiaContraCompleted(object server, WS.CambiaContraCompletedEventArgs e)
        {
            if(TratamientoExcepcion(e.Error, null))
            {
                // Warning holds the server's reply. An empty reply counts as success and updates
                // the stored password, so later calls send the new one.
                Warning=e.Result;
                if(e.Result== string.Empty)
                {
                    RalnoDex.mDatosLogin.Password=Nueva;
                }
            }
            // The event is raised only when no retry is pending.
            if (!ReintentarConexion)
            {
                if (DatosCargados != null)
                {
                    DatosCargados(this, new EventArgs());
                }
            }
        }

    }

    /// <summary>
    /// Drives the download of the selected test. State lives in fields across several asynchronous
    /// callbacks, so only one download should run on an instance at a time.
    /// </summary>
    public class DescargaTest
    {
        /// <summary>
        /// Progress units credited per downloaded test. Images count one unit each.
        /// </summary>
        private const int DiferenciadosTest=4;

        public bool Cancelar;

        /// <summary>
        /// True when Progreso is 0, as at start or after a cancellation, or when it has reached
        /// Maximum.
        /// </summary>
        public bool Activo {
            get
            {
                return Maximum==Progreso || Progreso==0;
            }
        }
        public int Progreso;
        public int Maximum=100;
        public string MensajeUsuario=string.Empty;

        public event EventHandler EventoProgreso;

        RalnoDex RalnoDex;

        public DescargaTest(RalnoDex RalnoDex)
        {
            this.RalnoDex=RalnoDex;
        }

        /// <summary>
        /// HayDescargas checks only test ids 0 to 29.
        /// </summary>
        const int MaxPruebas=30;

        /// <summary>
        /// True as soon as one "Prueba"+id flag in 0..29 is set.
        /// </summary>
        public bool HayDescargas
        {
            get
            {
                for(var i=0; i<MaxPruebas;i++)
                {
                    if(RalnoDex.NucleoStorage.Read("Prueba"+i.ToString(), false))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// HTML list of items whose download flag is set. It adds "Ninguna" when Items is non-empty
        /// but none are downloaded.
        /// </summary>
        public string TextPruebasDescargadas
        {
            get
            {
                var TextoAdd=new System.Text.StringBuilder();
                TextoAdd.Append("<b>pruebas descargadas:</b>");
                if (RalnoDex.Items.Count==0)
                {
                    return TextoAdd.ToString();
                }
                var S=false;
                foreach(var Item in RalnoDex.Items)
                {
                    if(RalnoDex.NucleoStorage.Read("Prueba"+Item.Id.ToString(), false))
                    {
                        TextoAdd.Append("<br>&nbsp;&nbsp;&nbsp;&nbsp;"+Item.Nombre);
                        S = true;
                    }
                }
                if(!S)
                {
                    TextoAdd.Append("<br>&nbsp;&nbsp;&nbsp;&nbsp;Ninguna");
                }
                return TextoAdd.ToString();
            }
        }

        private idImagenesPrueba midImagenesPrueba;

        private int nColecciones;
        private int nColeccionesCargadas;
        private dTest mTest;

        /// <summary>
        /// Queue of test Guids gathered from every collection and consumed from the front.
        /// </summary>
        private List<Guid> ListaTest=new List<Guid>();

        // Lanzador de descargas
        public void Descarga()
        {
            // Clears the selected test's download flag first, so an interrupted download is never
            // reported as complete. Progreso 1 out of 1000 is shown until the real maximum is
            // known.
            ListaTest=new List<Guid>();
            Cancelar=false;
            RalnoDex.NucleoStorage.Write("Prueba"+RalnoDex.SelectedItem.Id.ToString(), false);
			nColecciones=0;
            nColeccionesCargadas=0;
            midImagenesPrueba=new idImagenesPrueba();
            midImagenesPrueba.GeneraExcepcion=false;
            midImagenesPrueba.DatosCargados+=midImagenesPrueba_DatosCargados;
            midImagenesPrueba.idPruba=RalnoDex.SelectedItem.Id;
            midImagenesPrueba.CargaDatos();
            Progreso=1;
            Maximum=1000;
            InvokaProgreso(string.Empty);
        }

        private void midImagenesPrueba_DatosCargados(object sender, EventArgs e)
        {
            // Runs after the image id list arrives. It loads the collection selector for the
            // selected test, using a file name built from its integer Id.
            var mSelector=new dSelector(RalnoDex){GeneraExcepcion=false};
            mSelector.DatosCargados+=mSelector_DatosCargados;
            mSelector.TipoSelector=TipoSelector.Coleccion;
            mSelector.Fichero = Comun.GuidToFileName(Comun.intToGuid(RalnoDex.SelectedItem.Id));
            mSelector.CargaDatos();
        }

        private void mSelector_DatosCargados(object sender, EventArgs e)
        {
            var mSelector=(Selector)sender;
            if(mSelector.LastEx!=null)
            {
                Cancelado();
                return ;
            }
            // Nivel 2 de descarga.
            foreach(var IC in mSelector.SeleccionItems)
            {
                // The count grows before each request, so every collection that is still pending
                // counts toward the total that ColeccionFinalizado waits for.
                nColecciones++;
                var Id=IC.Id;
                var mSelectorTest=new dSelector(RalnoDex){GeneraExcepcion=false, Id=Id};
                mSelectorTest.DatosCargados+=mSelectorTest_DatosCargados;
                mSelectorTest.TipoSelector=TipoSelector.TestColeccion;
                mSelectorTest.Fichero=Comun.GuidToFileName(Id);
                mSelectorTest.CargaDatos();
            }
        }

        void mSelectorTest_DatosCargados(object sender, EventArgs e)
        {
            // Counted before the error check, so a failed collection still advances the count.
            nColeccionesCargadas++;
            var mSelector=(Selector)sender;
            if(mSelector.LastEx!=null)
            {
                Cancelado();
                return ;
            }
            // Nivel 3 de descarga.
            foreach(var IC in mSelector.SeleccionItems)
            {
                var Id=IC.Id;
                ListaTest.Add(Id);
            }
            ColeccionFinalizado();
        }

        // Realiza la parte principal y continúa con la imagenes.
        void ColeccionFinalizado()
        {
            // Only the last collection to finish passes this check. The maximum is then tests × 4
            // + images. For example, 10 tests and 25 images give 65.
            if(nColecciones!=nColeccionesCargadas)
            {
                return;
            }

            Maximum=(ListaTest.Count*DiferenciadosTest) +midImagenesPrueba.idImagenes.Count;
            mTest=new dTest(RalnoDex, TipoSelector.TestColeccion);
            mTest.DatosCargados+=mTest_DatosCargados;
            mTest.ConFotoData=false;
            mTest.GeneraExcepcion=false;
            Progreso=0;
            DescargaProximoTest();
        }

        /// <summary>
        /// Downloads one test at a time. Each completion calls back here for the next one.
        /// </summary>
        private void DescargaProximoTest()
        {
            // Si viene Cancelar true del test anterior, cancelar.
            if(Cancelar)
            {
                Cancelado();
                return;
            }
            // Desde Colección el número de test puede ser nulo.
            if(ListaTest.Count==0)
            {
                // With the queue empty, it moves on to images. The direct call passes a null
                // sender, so no image progress is added on this first step.
                mGetImagenes=new GetImagenes();
                mGetImagenes.DatosCargados+=DescargaProximaImagen;
                DescargaProximaImagen(null, null);
                return;
            }

            // Skips the progress event before the first test, while Progreso is still 0.
            if (Progreso>0)
            {
                InvokaProgreso(string.Empty);
            }
            var Id=ListaTest[0];
            ListaTest.RemoveAt(0);
            mTest.Id=Id;
            mTest.Fichero=Comun.GuidToFileName(Id);
            mTest.CargaDatos();
        }

        GetImagenes mGetImagenes;

        // Quedan imagenes: invocador (GetImagenes), progreso, imagenes descargadas
        private void DescargaProximaImagen(object sender, EventArgs e)
        {
            // A non-null sender means a batch has just finished, and its saved-image count is
            // added to Progreso.
            if(Cancelar)
            {
                Cancelado();
                return;
            }
            if (sender!=null)
            {
                Progreso=Progreso +mGetImagenes.ImagenesGrabadas;
            }
            // With no image ids left, success requires Progreso to equal Maximum exactly. In the
            // 65-unit example, one missed image leaves 64 and the download is reported as
            // interrupted, leaving the flag unset.
            if (midImagenesPrueba.idImagenes.Count==0)
            {
                if(Progreso>Maximum)
                {
                    Cancelado();
                    return;
                }
                if(Progreso<Maximum)
                {
                    Cancelado();
                    return;
                }
                RalnoDex.NucleoStorage.Write("Prueba"+RalnoDex.SelectedItem.Id.ToString(), true);
                InvokaProgreso("La descarga se completó con éxito");
				
                return;
            }
            // Mantiene informado el progreso de este proceso.
            InvokaProgreso(string.Empty);
            // No hace falta un máximo de imagenes ya que está informado el máximo.
            var SubLista=new List<Guid>();
            // The loop runs for i from 0 to 10 inclusive, so each batch takes up to 11 ids from
            // the front of the list.
            for(int i=0;i<=10;i++)
            {
                if(midImagenesPrueba.idImagenes.Count==0)
                {
                    break;
                }
                SubLista.Add(midImagenesPrueba.idImagenes[0]);
                midImagenesPrueba.idImagenes.RemoveAt(0);
            }
            mGetImagenes.idImagenes=SubLista;
            mGetImagenes.CargaDatos();
        }

        /// <summary>
        /// Resetting Progreso to 0 makes Activo true again.
        /// </summary>
        private void Cancelado()
        {
            Progreso=0;
            InvokaProgreso("Descarga interrumpida");
        }

        void mTest_DatosCargados(object sender, EventArgs e)
        {
            // A failed test sets Cancelar, and the next DescargaProximoTest call reports the
            // interruption.
            if(((Test)sender).LastEx!=null || Cancelar)
            {
                Cancelar=true;
                DescargaProximoTest();
                return;
            }
            Progreso=Progreso+DiferenciadosTest;
            DescargaProximoTest();
        }

        /// <summary>
        /// EventoProgreso is invoked with no null check, so a handler must be attached before
        /// Descarga is called.
        /// </summary>
        private void InvokaProgreso(string Message)
        {
            MensajeUsuario=Message;
            EventoProgreso(this, null);
        }
    }

    /// <summary>
    /// Selector that saves the web result to Fichero before handing it on. A write failure is
    /// turned into error arguments and LastEx, so the base handler and DescargaTest both see it as
    /// a failure.
    /// </summary>
    class dSelector : Selector
    {

        public string Fichero;

        public dSelector(RalnoDex RalnoDex): base(RalnoDex)
        {
            LeerStorage=false;
        }

        protected override void MyWS_SelectoresCompleted(object server, WS.SelectoresV2CompletedEventArgs e)
        {
            try
            {
                if(e.Error==null)
                {
                    RalnoDex.WriteObject(Fichero, e.Result);
                }
            }
            catch(Exception Ex)
            {
                e=new WS.SelectoresV2CompletedEventArgs(null, Ex, false, null);
                LastEx=Ex;
            }
            finally
            {
                base.MyWS_SelectoresCompleted(server, e);
            }
        }
    }

    // diferenciados test.
    class dTest : Test
    {
        public string Fichero;

        /// <summary>
        /// Test subclass that saves each web result to Fichero. In finally, the base handler always
        /// runs, receiving error arguments if the save threw.
        /// </summary>
        public dTest(RalnoDex RalnoDex, TipoSelector TipoSelector)
            : base(RalnoDex, TipoSelector)
        {
            LeerStorage=false;
        }

        private System.ComponentModel.BackgroundWorker GrabadoBack;

        Exception LocalEx;

        protected override void MyWS_TestCompleted(object server, WS.TestV2CompletedEventArgs e)
        {
            try
            {
                if(LocalEx!=null)
                {
                    e=new WS.TestV2CompletedEventArgs(null, LocalEx, false, null);
                    LastEx=LocalEx;
                }
                else if(e.Error==null)
                {
                    GC.Collect();
                    RalnoDex.WriteObject(Fichero, e.Result);
                }
            }
            catch(Exception Ex)
            {
                e=new WS.TestV2CompletedEventArgs(null, Ex, false, null);
                LastEx=Ex;
            }
            finally
            {
                base.MyWS_TestCompleted(server, e);
            }
        }

    }

    /// <summary>
    /// Fetches the image id list for idPruba. On failure, idImagenes keeps its previous contents,
    /// which start out empty.
    /// </summary>
    public class idImagenesPrueba : BaseWS
    {
        public int idPruba;

        public List<Guid> idImagenes=new List<Guid>();

        public bool DatosCargados_Asignado
        {
            get
            {
                return DatosCargados!=null;
            }
        }
        public event EventHandler DatosCargados;

        public override void CargaDatos()
        {
            base.CargaDatos();
            IniciaWS(false);
            CurrentWS.idImagenesPruebaCompleted+=MyWS_idImagenesPruebaCompleted;
            CurrentWS.idImagenesPruebaAsync(idPruba);
        }

        void MyWS_idImagenesPruebaCompleted(object server, WS.idImagenesPruebaCompletedEventArgs e)
        {
            if(TratamientoExcepcion(e.Error, null))
            {
                // Copied into a new List so DescargaTest can remove ids from it batch by batch.
                idImagenes=new List<Guid>(e.Result);
            }
            if (!ReintentarConexion)
            {
                if (DatosCargados != null)
                {
                    DatosCargados(this, new EventArgs());
                }
            }
        }

    }

    /// <summary>
    /// Downloads a batch of images and writes each one's Data under a file name built from its
    /// Guid.
    /// </summary>
    public class GetImagenes : BaseWS
    {
        public List<Guid> idImagenes;
        public int ImagenesGrabadas;

        public bool DatosCargados_Asignado
        {
            get
            {
                return DatosCargados!=null;
            }
        }
        public event EventHandler DatosCargados;

        public override void CargaDatos()
        {
            base.CargaDatos();
            IniciaWS(false);
            CurrentWS.GetImagenesCompleted+=MyWS_GetImagenesCompleted;
            // Reset before each request, so DescargaTest adds only this batch's count to its
            // progress.
            ImagenesGrabadas=0;
            var Lista1 = idImagenes.ToArray();
            CurrentWS.GetImagenesAsync(Lista1, false);
        }

        void MyWS_GetImagenesCompleted(object server, WS.GetImagenesCompletedEventArgs e)
        {
            if(TratamientoExcepcion(e.Error, null))
            {
                // Limpiando memoria
                GC.Collect();
                foreach (var Imagen in e.Result)
                {
                    WriteObject(Comun.GuidToFileName(Imagen.idImagen), Imagen.Data);
                    // Counts only images actually written. A batch that fails adds nothing.
                    ImagenesGrabadas++;
                }
            }
            if (!ReintentarConexion)
            {
                if (DatosCargados != null)
                {
                    DatosCargados(this, new EventArgs());
                }
            }
        }


    }

    /// <summary>
    /// Device description. SoVersion, Fabricante and Modelo are sent only with the first RalnoDexV2
    /// request.
    /// </summary>
    public class Dispositivo
    {
        public string DeviceId;
        public SO SO;
        public string SoVersion;
        public string Fabricante;
        public string Modelo;
        public int VersionCode;
        public string VersionName;
        public Dispositivo(string DeviceId, SO SO, string SoVersion,
            string Fabricante, string Modelo, int VersionCode, string VersionName)
        {
            this.DeviceId=DeviceId;
            this.SO=SO;
            this.SoVersion=SoVersion;
            this.Fabricante=Fabricante;
            this.Modelo=Modelo;
            this.VersionCode=VersionCode;
            this.VersionName=VersionName;
        }
    }

    /// <summary>
    /// Inside this namespace, the unqualified name WebException resolves to this class, not
    /// System.Net.WebException. ReadContenedor uses it as an inner exception.
    /// </summary>
    public class WebException : Exception
    {
        public WebException()
            : base()
        {
        }
    }

    /// <summary>
    /// Login result copied field by field, plus Password. LoginCambiaContra sends Password and
    /// replaces it after a successful change.
    /// </summary>
    public class DatosLogin : WS.ResultadoLogin
    {
        public string Password;

        /// <summary>
        /// Password is not in the login result: Login sets it to the password that signed in.
        /// </summary>
        public DatosLogin(WS.ResultadoLogin mLogin)
        {
            AluId=mLogin.AluId;
            AluNovaId=mLogin.AluNovaId;
            BBDD=mLogin.BBDD;
            NombreCompleto=mLogin.NombreCompleto;
            Autoescuela=mLogin.Autoescuela;
            Usuario=mLogin.Usuario;
            NovaLicencia=mLogin.NovaLicencia;
        }
    }

}
