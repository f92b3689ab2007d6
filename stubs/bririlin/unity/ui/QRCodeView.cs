// Stand-in for the host's QR-code view: the Unity player shows the code image over the game, which
// draws nothing while main.Main.QRCode is set (二维码, SubForm 0x220000). Back (soft key 2) or a tap
// closes it: it clears QRCode and GameDefines.canclickbutton and gives back the orientation the game
// kept in GameDefines.nowScreen. It finds those fields by name, as the host's message to the game would.
using System;
using System.Reflection;
using bririlin.unity.form;

namespace bririlin.unity.ui
{
	internal static class QRCodeView
	{
		/// <summary>Closes the view if it is up: true when it was (the input was its own).</summary>
		internal static bool Close()
		{
			FieldInfo shown = Field("main.Main", "QRCode");
			if (shown == null || !(bool)shown.GetValue(null)) {
				return false;
			}
			shown.SetValue(null, false);
			Field("GameDefines", "canclickbutton").SetValue(null, false);
			FieldInfo screen = Field("GameDefines", "nowScreen");
			int orientation = (int)screen.GetValue(null);
			if (orientation != 0) {
				IApplication.GetCurrentApp().SetOrientation(orientation);
				screen.SetValue(null, 0);
			}
			return true;
		}

		private static FieldInfo Field(string type, string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(type);
				if (t != null) {
					return t.GetField(name);
				}
			}
			return null;
		}
	}
}
