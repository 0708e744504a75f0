/*
 * Lists the purchasable test licences from FormMain.CurrentRalnoDex.Items, each marked as licensed
 * or unlicensed, and sends a tap on an unlicensed item to its store page. CustomListAdapter holds
 * a reference to that same list, not a copy, and builds one row per item. The click handler reads
 * the item back through GetItemAtPosition, opens a market: URI made of a fixed package prefix plus
 * the item's Id, and closes this screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

using IxlaNex;

namespace NovaSmartPhone.Android
{
	[Activity (Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]		
	public class FormComprarPrueba : NovaActivity  
	{
		CustomListAdapter listAdapter;

		protected override void OnCreate(Bundle bundle)
		{			
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

			base.OnCreate (bundle);
			SetContentView (Resource.Layout.ComprarPrueba);

			AddReciclar();

			RelativeLayout LayoutTitulo = (RelativeLayout)FindViewById (Resource.Id.LayoutTitulo);
			RedimensionLayout (LayoutTitulo);

			TextView TituloPrincipal = FindViewById (Resource.Id.TituloPrincipal) as TextView;
			TituloPrincipal.Text = "Comprar prueba";
			TituloPrincipal.Dispose ();

			ListView listView = (ListView)FindViewById (Resource.Id.listViewPreguntas);
			listAdapter = new CustomListAdapter (this);
			listView.Adapter = listAdapter;
			listView.ItemClick += listView_ItemClick;
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			ItemPrueba mSelectorCliente = listAdapter.GetItemAtPosition (e.Position);

			// Items that are already licensed (Enabled) ignore the tap.
			if (mSelectorCliente.Enabled)
				return;
			
			global::Android.Content.Intent marketIntent =         
				new global::Android.Content.Intent (global::Android.Content.Intent.ActionView, 
					global::Android.Net.Uri.Parse("market://details?id=com.sellebex.android.NovaSmartPhone.licencia" + mSelectorCliente.Id.ToString()));
			StartActivity (marketIntent);    

			// Finish runs right after the store intent starts, so coming back from the store does
			// not land on this list again.
			Finish ();
		}

		public class CustomListAdapter : BaseAdapter {

			global::Android.App.Activity context;
			public List<ItemPrueba> items;

			public CustomListAdapter(global::Android.App.Activity context ) {
				
				this.context = context;

				items = FormMain.CurrentRalnoDex.Items;
			}

			public override int Count {
				get { return items.Count; }
			}

			/// <summary>
			/// Returns the position itself, not the item; callers that need the ItemPrueba use
			/// GetItemAtPosition.
			/// </summary>
			public override Java.Lang.Object GetItem (int position) 
			{
				return position;
			}

			public override long GetItemId (int position) {
				return position;
			}

			public override View GetView (int position, View convertView, ViewGroup parent) {
				ItemPrueba item = items[position];

				// A new row is inflated on every call; convertView is not reused.
				var view = context.LayoutInflater.Inflate (Resource.Layout.ComprarPruebaItem, parent, false) as LinearLayout;

				TextView TextViewTitulo = view.FindViewById(Resource.Id.TextViewTitulo) as TextView;
				TextView TextViewTexto = view.FindViewById(Resource.Id.TextViewTexto) as TextView;

				ImageView imagen = view.FindViewById (Resource.Id.imagen) as ImageView;
				if(item.Enabled)
					imagen.SetBackgroundResource (Resource.Drawable.comprar_ok);
				else
					imagen.SetBackgroundResource (Resource.Drawable.comprar_no);
				// The icon gets the same 8-unit padding, converted through PxToSp, on all four
				// sides.
				imagen.SetPadding(NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8), NovaActivity.CurrentActivity.PxToSp(8));

				TextViewTitulo.Text = item.Nombre;
				TextViewTexto.Text = item.Enabled ? "Con licencia" : "Sin licencia";

				return view;
			}

			public ItemPrueba GetItemAtPosition(int position)
			{
				return items[position];
			}
		}

	}
}
