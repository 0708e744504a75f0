/*
 * Shows a full-screen web page from the statistics server for the item selected in FormMain,
 * adding the login fields when login data exists. When the activity is destroyed it loads that
 * server's address again with a logout query.
 */
namespace NovaSmartPhone.Android
{
	using global::Android.App;
	using global::Android.Content;
	using global::Android.OS;
	using global::Android.Runtime;
    using global::Android.Views;
	using global::Android.Widget;
    using global::Android.Webkit;
    using IxlaNex;
    using global::Android.Graphics;

  [Activity(Label = "Nova SmartPhone", NoHistory = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation)]
  public class FormEstadistica : NovaActivity
  {
    WebView WebView1;

    protected override void OnCreate(Bundle bundle)
    {
      this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
      base.OnCreate(bundle);

      WebView1 = new WebView(this);
      WebView1.Settings.JavaScriptEnabled = true;
      // MyWebViewClient loads each followed link into this same view.
      WebView1.SetWebViewClient(new MyWebViewClient());
      this.SetContentView(WebView1);
      CargaEstadistica();
    }

    protected override void OnDestroy()
    {
      WebView1.LoadUrl(BaseWS.ServerEstadistica + "?&Logout=S");
      base.OnDestroy();
    }

    /// <summary>
    /// Builds the query from BaseWS.Parametros and the selected item's Id. With login data the tail
    /// is
    /// "&amp;idPrueba=&lt;Id&gt;&amp;AluId=&lt;a&gt;&amp;AluNovaId=&lt;b&gt;&amp;BBDD=&lt;c&gt;";
    /// without it the query ends after idPrueba.
    /// </summary>
    private void CargaEstadistica()
    {
      string AluId = "";
      if (FormMain.CurrentRalnoDex.mDatosLogin != null)
      {
        AluId = AluId + "&AluId=" + FormMain.CurrentRalnoDex.mDatosLogin.AluId;
        AluId = AluId + "&AluNovaId=" + FormMain.CurrentRalnoDex.mDatosLogin.AluNovaId;
        AluId = AluId + "&BBDD=" + FormMain.CurrentRalnoDex.mDatosLogin.BBDD;
      }
      WebView1.LoadUrl(BaseWS.ServerEstadistica + "?" + BaseWS.Parametros + "&idPrueba=" + FormMain.CurrentRalnoDex.SelectedItem.Id.ToString() + AluId);
    }

    public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
    {
      return base.OnKeyDown(keyCode, e);
    }

  }

  class MyWebViewClient : WebViewClient
  {
    /// <summary>
    /// Returning true marks the navigation as handled here, once the URL has been loaded into the
    /// same view.
    /// </summary>
    public override bool ShouldOverrideUrlLoading(WebView view, string url)
    {
      view.LoadUrl(url);
      return true;
    }
  }
}
