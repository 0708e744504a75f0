/*
 * Full-screen portrait screen listing FormMain.CurrentRalnoDex.Items. It marks the selected item
 * with a check image and greys out items not enabled for the demo. Tapping an enabled item stores
 * its position as SelectedIndex and closes the screen. Tapping a disabled one shows a licence
 * message and changes nothing. NoHistory keeps it off the back stack once left.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using IxlaNex;
using Java.Lang;
using IxlaNex.WS;

namespace NovaSmartPhone.Android
{
    [Activity(Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class FormSeleccionPrueba : NovaActivity
    {
        // Declare our stuff at the class level so that other event handlers in this class can access them.
        CustomListAdapter listAdapter;

        protected override void OnCreate(Bundle bundle)
        {
            // Tab de Notificaciones
            this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FormSeleccionPrueba);

            AddReciclar();
            RelativeLayout layoutAdView = FindViewById<RelativeLayout>(Resource.Id.RelativeLayout_adview);
            RedimensionLayout(layoutAdView);

            // Lógica
            ListView listView = FindViewById<ListView>(Resource.Id.listView1);
            // Adaptador con los datos
            listAdapter = new CustomListAdapter(this);
            // Carga adaptador
            listView.Adapter = listAdapter;
            // Asigna funciones
            listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listView_ItemClick);
        }

        private void listView_ItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            ItemPrueba elemento = listAdapter.GetItemAtPosition(e.Position);
            // Blocked items leave the screen open and the selection unchanged.
            if (!elemento.EnabledDemo)
            {
                Comun.ShowMessage("No puedes realizar esta acción, necesitas licencia");
                return;
            }
            // The adapter reads the items list directly, so a list position equals the item index,
            // and that index is what GetView compares against.
            FormMain.CurrentRalnoDex.SelectedIndex = e.Position;
            Finish();
        }

        /// <summary>
        /// Lists FormMain.CurrentRalnoDex.Items without copying them, so later changes to that
        /// list show up on the next redraw.
        /// </summary>
        public class CustomListAdapter : BaseAdapter
        {
            Activity context;
            public List<ItemPrueba> items;

            public CustomListAdapter(Activity context)
                : base()
            {
                this.context = context;
                items = FormMain.CurrentRalnoDex.Items;
            }

            public override int Count
            {
                get { return items.Count; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // Returns the boxed position rather than the item; GetItemAtPosition gives the
                // ItemPrueba.
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ItemPrueba currentItemPrueba = items[position];
                // convertView is not reused, so each row starts from the layout defaults; the
                // check image and the grey text below are only set, never cleared.
                View view = context.LayoutInflater.Inflate(Resource.Layout.ItemPrueba, parent, false) as LinearLayout;
                TextView textCell = view.FindViewById(Resource.Id.textItemPrueba) as TextView;
                ImageView image = view.FindViewById(Resource.Id.imageItemPrueba) as ImageView;

                // Compared with the shared SelectedIndex, so the check follows whatever the list
                // selection currently is.
                if (FormMain.CurrentRalnoDex.SelectedIndex == position)
                {
                    image.SetBackgroundResource(Resource.Drawable.boton_check_rest);
                    // Pads the check image equally on all four sides.
                    image.SetPadding(NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8),
                        NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8));
                }
                textCell.Text = currentItemPrueba.Nombre;
                if (!currentItemPrueba.EnabledDemo)
                {
                    textCell.SetTextColor(global::Android.Graphics.Color.Gray);
                }
                return view;

            }
            public ItemPrueba GetItemAtPosition(int position)
            {
                return items[position];
            }
        }
    }
}
