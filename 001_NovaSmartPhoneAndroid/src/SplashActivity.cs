/*
 * Launcher activity, also opened by links using the nova or novasn schemes. It hooks the global
 * unhandled-exception handler, starts FormMain and keeps the launching Intent's data URI in
 * DataArranque. NoHistory drops it from the back stack once FormMain takes over.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Content.PM;
using Android.Media;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.IO;
using Android.Net;
using IxlaNex.WS;
using IxlaNex;

namespace NovaSmartPhone.Android
{
    [Activity(MainLauncher = true, Theme = "@style/Theme.Splash", NoHistory = true, Label = "Nova SmartPhone")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "nova")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "novasn")]
    public class SplashActivity : Activity
    {
        public static global::Android.Net.Uri DataArranque;
        protected override void OnCreate(Bundle bundle)
        {
            // Registered before anything else, so crashes during startup are logged too; removed
            // first, so a splash created again (a link) leaves one handler.
            AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
            base.OnCreate(bundle);
            StartActivity(typeof(FormMain));
            // Null when opened from the launcher without a link; StartActivity only queues
            // FormMain, so this is assigned before FormMain's OnCreate runs.
            DataArranque = Intent.Data;
        }
        public static void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // Logged locally first, so the logcat entry exists even if the next line throws.
            LogExcepcion(e.Exception);
            ((BaseWS)FormMain.CurrentRalnoDex).LogErrores(e.Exception);
        }
        // Recurses through the inner exceptions, writing a separator line before each one.
        private static void LogExcepcion(Exception e)
        {
            Log.Error("NovaSmartPhone", "Message: " + e.Message);
            Log.Error("NovaSmartPhone", "Source: " + e.Source);
            Log.Error("NovaSmartPhone", "StackTrace: " + e.StackTrace);
            if (e.InnerException != null)
            {
                Log.Error("NovaSmartPhone", "-----InnerException");
                LogExcepcion(e.InnerException);
            }
        }
        public void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }
    }
}
