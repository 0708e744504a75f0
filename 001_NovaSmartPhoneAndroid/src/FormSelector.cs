/*
 * Lists the options of a Selector built from FormMain's current item and opens the one chosen.
 * OnCreate reads the selector type and the optional Id from the intent extras, hooks DatosCargados
 * and starts CargaDatos. The handler moves to the UI thread, closes the wait dialog and builds the
 * list. The selector lives in a static field that CustomListAdapter reads its items from, so it
 * must be set before an adapter is created. Disabled items are drawn grey, and tapping one shows a
 * licence message instead of opening it.
 */
namespace NovaSmartPhone.Android
{
    using System;
    using System.Collections.Generic;
	using global::Android.App;
	using global::Android.Content;
	using global::Android.OS;
    using global::Android.Runtime;
    using global::Android.Views;
	using global::Android.Widget;
    using IxlaNex;

  [Activity(Label = "Nova SmartPhone", NoHistory = true, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
  public class FormSelector : NovaActivity
  {
    CustomListAdapter listAdapter;
    ListView ListView1;
    public static Selector CurrentSelector;

    protected override void OnCreate(Bundle bundle)
    {
      this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
      base.OnCreate(bundle);
      SetContentView(Resource.Layout.FormSelector);
      AddReciclar();
      var Layout = FindViewById<RelativeLayout>(Resource.Id.LayoutRoot2);
      RedimensionLayout(Layout);

      ListView1 = FindViewById<ListView>(Resource.Id.ListView1);
      ListView1.ItemClick += listView_ItemClick;

      Comun.ShowWait();
      CurrentSelector = new Selector(FormMain.CurrentRalnoDex);
      CurrentSelector.GeneraExcepcion = false;


      // Cargamos de datos del item seleccionado anteriormente en FormMain
      CurrentSelector.TipoSelector = (TipoSelector)Intent.Extras.GetInt("TipoSelector");
      // The Id extra is optional. When it is present, its string must parse as a Guid, or the Guid
      // constructor throws.
      if (Intent.Extras.ContainsKey("Id"))
        CurrentSelector.Id = new Guid(Intent.Extras.GetString("Id"));

      if (!CurrentSelector.DatosCargados_Asignado)
        CurrentSelector.DatosCargados += DatosCargados;
      // Results come back through the DatosCargados event, not from this call.
      CurrentSelector.CargaDatos();

      TextView T1 = FindViewById<TextView>(Resource.Id.TextView1);
      T1.Text = CurrentSelector.Titulo;
      TextView T2 = FindViewById<TextView>(Resource.Id.TextView2);
      T2.Text = CurrentSelector.TituloSeleccion;

    }

    protected override void OnDestroy()
    {
      // The static selector must not keep this activity alive through its handler.
      CurrentSelector.DatosCargados -= DatosCargados;
      base.OnDestroy();
    }

    /// <summary>
    /// The event may be raised off the UI thread, so all view work is posted to it with
    /// RunOnUiThread.
    /// </summary>
    private void DatosCargados(object sender, EventArgs e)
    {
      RunOnUiThread(() => UiThreadDatosCargados());
    }

    private void UiThreadDatosCargados()
    {
      Comun.ShowWaitClose();

      // The adapter is created only when this check passes. Otherwise the list stays empty.
      if (TratamientoExcepcionComunicaciones(CurrentSelector))
      {
        // A single enabled option is opened at once instead of waiting for a tap; the list is still
        // filled below, and a disabled one waits for a tap, which gives the licence message.
        if (CurrentSelector.SeleccionItems.Count == 1 && CurrentSelector.SeleccionItems[0].Enabled)
        {
          LanzadorSelector(CurrentSelector, CurrentSelector.SeleccionItems[0].Id, false);
        }

        listAdapter = new CustomListAdapter(this);
        ListView1.Adapter = listAdapter;
      }
    }

    private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
      // e.Position indexes straight into the selector's item list, the same index GetItemId
      // returns.
      ItemSeleccion S = listAdapter.GetItemAtPosition(e.Position);
      if (!S.Enabled)
      {
        Comun.ShowMessage("No puedes realizar esta acción, necesitas licencia");
        return;
      }

      LanzadorSelector(CurrentSelector, S.Id, false);
    }

    public class CustomListAdapter : BaseAdapter
    {
      Activity context;
      public List<ItemSeleccion> items;

      public CustomListAdapter(Activity context) : base()
      {
        this.context = context;
        // The adapter holds the selector's own list rather than a copy, taken from CurrentSelector
        // when the adapter is constructed.
        this.items = FormSelector.CurrentSelector.SeleccionItems;
      }

      public override int Count
      {
        get { return items.Count; }
      }

      /// <summary>
      /// This returns the position converted to a Java object rather than the item. Callers that
      /// need the ItemSeleccion use GetItemAtPosition.
      /// </summary>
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
        ItemSeleccion item = items[position];
        // Reuses the recycled row when Android supplies one, and otherwise inflates ListItemTable
        // without attaching it to parent. The row's root must be a LinearLayout, or the cast
        // yields null.
        View view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ListItemTable, parent, false)) as LinearLayout;
        TextView TextNombreEvaluacion = view.FindViewById(Resource.Id.nombreevaluacion) as TextView;
        TextNombreEvaluacion.Text = item.Nombre;
        // Both colours are set, since a recycled row may come grey from a disabled item.
        if (!item.Enabled)
          TextNombreEvaluacion.SetTextColor(global::Android.Graphics.Color.Gray);
        else
          TextNombreEvaluacion.SetTextColor(global::Android.Graphics.Color.White);

        return view;
      }

      /// <summary>
      /// Gives the click handler the typed item at the same index.
      /// </summary>
      public ItemSeleccion GetItemAtPosition(int position)
      {
        return items[position];
      }
    }
  }
}
