/*
 * Share message ending with BaseWS.ServerWeb, so it follows ServidorHost.
 */
namespace IxlaNex.Utils
{
	public static class Literales
	{
		public static string CompartirCuerpo
		{
			get { return "Preparo el examen teórico del permiso de conducir con Nova SmartPhone: " + BaseWS.ServerWeb; }
		}
	}
}
