/*
 * Loads the languages for FormMain.CurrentRalnoDex in the background and records the one the user
 * taps. OnCreate starts Idiomas.CargaDatos behind the wait dialog. Its DatosCargados event is
 * moved onto the UI thread, where the dialog is closed, a communications error ends the screen's
 * work, and otherwise the result is bound to CustomListAdapter. A tap writes the item's Id to the
 * shared idIdioma, which the adapter also reads to mark the language in use.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using IxlaNex;
using IxlaNex.WS;

namespace NovaSmartPhone.Android
{
    /// <summary>
    /// Lists the languages of the selected test type and stores the chosen one in idIdioma.
    /// FormMain opens it for a result and reloads the menu whatever the result.
    /// </summary>
    [Activity(Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class FormSeleccionIdioma : NovaActivity
    {
        /// <summary>
        /// Stays null until a load succeeds; the list is empty until then, so no item click can
        /// reach it.
        /// </summary>
        CustomListAdapter listAdapter;
        ListView listView;
        Idiomas CurrentIdiomas;

        protected override void OnCreate(Bundle bundle)
        {
            this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FormSeleccionIdioma);
            // Registers the window's views so the pictures of any ImagenWeb in them are released
            // by the next LiberarRecursos.
            AddReciclar();

            RelativeLayout Raiz = FindViewById<RelativeLayout>(Resource.Id.Raiz);
            // Scales every fixed size under the root from the 320 x 480 design screen to this one.
            RedimensionLayout(Raiz);

            listView = FindViewById<ListView>(Resource.Id.listView1);
            listView.ItemClick += listView_ItemClick;

            Comun.ShowWait();
            CurrentIdiomas = new Idiomas(FormMain.CurrentRalnoDex);
            // Errors are checked in UiThreadDatosCargados.
            CurrentIdiomas.GeneraExcepcion = false;
            if (!CurrentIdiomas.DatosCargados_Asignado)
                CurrentIdiomas.DatosCargados += DatosCargados;
            // Started only after the handler is attached, so the completion cannot be raised
            // before anyone listens.
            CurrentIdiomas.CargaDatos();
        }

        private void DatosCargados(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread; views are only touched inside the posted
            // call.
            RunOnUiThread(() => UiThreadDatosCargados());
        }

        private void UiThreadDatosCargados()
        {
            Comun.ShowWaitClose();
            // On an error the message has already been shown, and the list stays empty with
            // listAdapter null.
            if (!TratamientoExcepcionComunicaciones(CurrentIdiomas))
                return;

            listAdapter = new CustomListAdapter(this, CurrentIdiomas.Resultado);
            listView.Adapter = listAdapter;
        }

        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes items directly, since GetItemId maps each row to its own
            // position.
            FormMain.CurrentRalnoDex.idIdioma = listAdapter.GetItemAtPosition(e.Position).Id;
            SetResult(Result.Ok);
            Finish();
        }

        public class CustomListAdapter : BaseAdapter
        {
            Activity context;
            public List<ContenedorSelectorIdioma> items;

            public CustomListAdapter(Activity context, List<ContenedorSelectorIdioma> items)
                : base()
            {
                this.context = context;
                this.items = items;
            }

            public override int Count
            {
                get { return items.Count; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ContenedorSelectorIdioma item = items[position];
                // convertView is not reused: every call inflates a fresh row.
                View view = context.LayoutInflater.Inflate(Resource.Layout.ItemPrueba, parent, false) as LinearLayout;
                TextView textCell = view.FindViewById(Resource.Id.textItemPrueba) as TextView;
                ImageView image = view.FindViewById(Resource.Id.imageItemPrueba) as ImageView;

                // The language in use is checked.
                if (FormMain.CurrentRalnoDex.idIdioma == item.Id)
                {
                    image.SetBackgroundResource(Resource.Drawable.boton_check_rest);
                    // Eight design pixels by the smaller scale: on a 480 x 800 screen PxToRl(8)
                    // gives 13 and PxToRlH(8) gives 12, so the padding is 12.
                    image.SetPadding(NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8),
                        NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8));
                }
                textCell.Text = item.Nombre;
                return view;
            }

            public ContenedorSelectorIdioma GetItemAtPosition(int position)
            {
                return items[position];
            }
        }
    }
}
