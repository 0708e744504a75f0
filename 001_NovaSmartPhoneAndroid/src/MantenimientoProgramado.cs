/*
 * Asks the web service whether scheduled maintenance has started and keeps the answer in two
 * public fields. CargaDatos resets the fields, subscribes to completion and starts the async call.
 * The completion handler fills the fields and raises DatosCargados, unless ReintentarConexion is
 * set.
 */
using System;
using IxlaNex;
using IxlaNex.WS;


namespace NovaSmartPhone.Android
{
    public class MantenimientoProgramado : BaseWS
    {
        public bool enMantenimiento;
        public String textoMantenimiento;

        public event EventHandler DatosCargados;

        public override void CargaDatos()
        {
            base.CargaDatos();
            IniciaWS(false);
            CurrentWS.GetMantenimientoProgramadoCompleted += new IxlaNex.WS.GetMantenimientoProgramadoCompletedEventHandler(MyWS_MantenimientoProgramadoCompleted);
            enMantenimiento = false;
            textoMantenimiento = "";
            CurrentWS.GetMantenimientoProgramadoAsync();
        }

        private void MyWS_MantenimientoProgramadoCompleted(object server, IxlaNex.WS.GetMantenimientoProgramadoCompletedEventArgs e)
        {
            if (!ReintentarConexion)
            {
                try
                {
                    enMantenimiento = e.Result.comenzado;
                    // An empty text is stored as null, so after a load readers see null, while ""
                    // means the result hasn't been stored yet.
                    textoMantenimiento = (string.IsNullOrEmpty(e.Result.texto) ? null : e.Result.texto);
                    if (DatosCargados != null)
                    {
                        DatosCargados(this, null);
                    }
                }
                catch (Exception)
                {
                    // Any exception, from reading the result or from a DatosCargados handler,
                    // leaves the state as not in maintenance.
                    enMantenimiento = false;
                }
            }
        }
    }
}
