/*
 * Shows a screen where the user picks how to take a test. Two buttons only explain help mode and
 * exam mode in a message, and two others start the test in that mode. OnCreate builds a Selector
 * from the launching Intent's extras (an optional Id and a TipoSelector number) and stores it in
 * the static CurrentSelector. It then shows the selector's Titulo, and each start button hands the
 * selector, its Id and the chosen ModoTest to LanzadorTest.
 */
using System;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Views;

using IxlaNex;

namespace NovaSmartPhone.Android
{
    [Activity(Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class FormBotonesSelector : NovaActivity
    {
        /// <summary>
        /// Public and static, so the selector built in OnCreate can be reached outside this
        /// instance; each OnCreate replaces it with a new one.
        /// </summary>
        public static Selector CurrentSelector;

        protected override void OnCreate(Bundle bundle)
        {
            // Fullscreen is requested before base.OnCreate and SetContentView, the same order
            // FormSubSelector and FormTest use.
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.FormBotonesSelector);
            AddReciclar();

            RelativeLayout Raiz = FindViewById<RelativeLayout>(Resource.Id.Raiz);
            RedimensionLayout(Raiz);

            CurrentSelector = new Selector(FormMain.CurrentRalnoDex);

            // Id is optional here: without it the selector keeps the Id it already had, and that
            // is the value both start buttons pass to LanzadorTest.
            if (Intent.Extras.ContainsKey("Id"))
                CurrentSelector.Id = new Guid(Intent.Extras.GetString("Id"));

            // Bundle.GetInt returns 0 when the key is missing, so a missing TipoSelector becomes
            // the enum value 0.
            CurrentSelector.TipoSelector = (TipoSelector)Intent.Extras.GetInt("TipoSelector");

            TextView Texto = FindViewById<TextView>(Resource.Id.Titulo);
            Texto.Text = CurrentSelector.Titulo;            

            Button BtnModoAyuda = FindViewById<Button>(Resource.Id.BtnAyuda);
            Button BtnModoExamen = FindViewById<Button>(Resource.Id.BtnHacerModoExamen);

            Button BtnModoAyudaTxt = FindViewById<Button>(Resource.Id.BtnModoAyuda);
            Button BtnModoExamenTxt = FindViewById<Button>(Resource.Id.BtnModoExamen);


            BtnModoAyudaTxt.Click += (e, s) =>
                {
                    String Msg = "Cada vez que contestes a una pregunta se te mostrará la respuesta correcta, "
                        + "también tendrás preguntas con ayuda disponible.\n\nEs la mejor opción para ir "
                        + "adquiriendo conocimientos.\n\nRecuerda que podrás navegar entre las preguntas arrastrando lateralmente";

                    Comun.ShowMessage(Msg, "test en modo ayuda");
                };

            BtnModoExamenTxt.Click += (e, s) =>
                {
                    String Msg = "Podrás cambiar la respuesta tantas veces como quieras, pero no "
                        + "sabrás la respuesta correcta hasta que finalices el test.\n\n"
                        + "Vas a  realizar el test de la misma forma en que tendrás que "
                        + "enfrentarte al examen oficial.\n\n"
                        + "Recuerda que podrás navegar entre las pregunta arrastrando lateralmente";

                    Comun.ShowMessage(Msg, "test en modo examen");
                };

            BtnModoAyuda.Click += (e, s) =>
            {
                LanzadorTest(CurrentSelector, CurrentSelector.Id, ModoTest.Ayuda);
            };

            BtnModoExamen.Click += (e, s) =>
            {
                LanzadorTest(CurrentSelector, CurrentSelector.Id, ModoTest.Examen);
            };
        }
    }
}
