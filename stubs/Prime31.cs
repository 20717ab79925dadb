// Stand-in for Prime31's Etcetera plug-in, the phone's share sheet: what would be shared is
// printed, and the last share kept for the host to read.
using System;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static string lastShare;

		public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string imagePath)
		{
			lastShare = chooserTitle + ": " + text;
			Console.WriteLine("[share] " + lastShare);
		}
	}
}
