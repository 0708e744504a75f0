/*
 * Lists the child items of a selection and lets the user drill into one. OnCreate builds a
 * Selector from the Intent extras Id and TipoSelector, keeps it in the static CurrentSelector,
 * shows a wait indicator and calls CargaDatos. When DatosCargados fires, the work moves to the UI
 * thread, where the wait closes, the communications result is checked and a CustomListAdapter is
 * bound over the selector's SeleccionItems. Tapping a row passes that row's ItemSeleccion Id to
 * LanzadorSelector.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Views;

using IxlaNex;

namespace NovaSmartPhone.Android
{
    [Activity(Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class FormSubSelector : NovaActivity
    {
        private CustomListAdapter listAdapter;  
        private ListView ListView1;
        /// <summary>
        /// Static so the nested CustomListAdapter can read SeleccionItems from it; it must be
        /// assigned before the adapter is constructed.
        /// </summary>
        public static Selector CurrentSelector;

        protected override void OnCreate(Bundle bundle)
        {
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);     
            this.SetContentView(Resource.Layout.FormSubSelector);
            AddReciclar();
                      
            RelativeLayout Raiz = FindViewById<RelativeLayout>(Resource.Id.Raiz);
            RedimensionLayout(Raiz);

            ListView1 = (ListView)FindViewById<ListView>(Resource.Id.softwareList);
            // Clicks read from listAdapter, which is only created in UiThreadDatosCargados, so the
            // list has no rows to tap until loading succeeds.
            ListView1.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);

            Comun.ShowWait();

            CurrentSelector = new Selector(FormMain.CurrentRalnoDex);
            CurrentSelector.GeneraExcepcion = false;

            // Unlike FormBotonesSelector, Id is read with no ContainsKey check, so the launching
            // Intent must carry a Guid string under Id.
            CurrentSelector.Id = new Guid(Intent.Extras.GetString("Id"));
            CurrentSelector.TipoSelector = (TipoSelector)Intent.Extras.GetInt("TipoSelector");

            // Subscribes only when DatosCargados_Asignado is false. The subscription comes before
            // CargaDatos so the completion event is not missed.
            if (!CurrentSelector.DatosCargados_Asignado)
            {
                CurrentSelector.DatosCargados += new EventHandler(DatosCargados);
            }
            CurrentSelector.CargaDatos();

            TextView Texto = FindViewById<TextView>(Resource.Id.Titulo);
            Texto.Text = CurrentSelector.Titulo;

            Texto = FindViewById<TextView>(Resource.Id.TituloSeleccion);
            Texto.Text = CurrentSelector.TituloSeleccion;
        }

        private void DatosCargados(System.Object sender, System.EventArgs e)
        {
            // The event can arrive off the UI thread, so the view work is posted through
            // RunOnUiThread.
            RunOnUiThread(() =>
            {
                UiThreadDatosCargados();
            });
        }
        private void UiThreadDatosCargados()
        {
            Comun.ShowWaitClose();
            // No genera excepción por lo que habrá que comprobarlo aquí 
            if (!TratamientoExcepcionComunicaciones(CurrentSelector))
                return;

            // Reached only after the communications check passed. The adapter takes its list from
            // the static CurrentSelector set in OnCreate.
            listAdapter = new CustomListAdapter(this);

            ListView1.Adapter = listAdapter;
        }

        /// <summary>
        /// Uses the tapped row's own ItemSeleccion Id, not the current selector's Id, when calling
        /// LanzadorSelector.
        /// </summary>
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ItemSeleccion ItemSeleccion = listAdapter.GetItemAtPosition(e.Position);
            LanzadorSelector(CurrentSelector, ItemSeleccion.Id, true);            
        }

        public class CustomListAdapter : BaseAdapter
        {
            private Activity context;

            public List<ItemSeleccion> items;

            public CustomListAdapter(Activity context)
            {
                this.context = context;
                // Reads the list from the static FormSubSelector.CurrentSelector, so that field
                // must already be set when the adapter is built.
                this.items = FormSubSelector.CurrentSelector.SeleccionItems;
            }

            public override int Count
            {
                get { return items.Count; }
            }

            /// <summary>
            /// Returns the position boxed as a Java object rather than the item; GetItemAtPosition
            /// is what returns the ItemSeleccion.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Each call inflates a new row from ListItem_Selector and fills in the name and
            /// description; the status icon is set only for items attempted at least once.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ItemSeleccion item = items[position];

                View MiList = context.LayoutInflater.Inflate(Resource.Layout.ListItem_Selector, parent, false)
                            as LinearLayout;

                TextView TextoNombre = MiList.FindViewById(Resource.Id.TextoNombre) as TextView;
                TextView TextoDescripcion = MiList.FindViewById(Resource.Id.TextoDescripcion) as TextView;
                ImageView ListImageView = MiList.FindViewById(Resource.Id.ListImageView) as ImageView;

                TextoNombre.Text = item.Nombre;
                TextoDescripcion.Text = item.Descripcion;
                

                // Veces 0 leaves the icon unset. Above 0, Aprobado picks ListaApto, otherwise
                // ListaNoApto; for example, Veces 2 with Aprobado false shows ListaNoApto.
                if (item.Veces > 0)
                {                    
                    if (item.Aprobado)
                        ListImageView.SetBackgroundResource(Resource.Drawable.ListaApto);
                    else
                        ListImageView.SetBackgroundResource(Resource.Drawable.ListaNoApto);                
                }

                return MiList;
            }

            public ItemSeleccion GetItemAtPosition(int position)
            {
                return items[position];
            }
        }
    }

}
