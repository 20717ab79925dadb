// Stand-in for the Google Analytics plug-in, an analytics service: each event hit is printed, and
// the last kept for the host to read.
using System;

public class GoogleAnalytics
{
	public static GoogleAnalytics Client = new GoogleAnalytics();
	public string lastHit;

	public void SendEventHit(string category, string action, string label, int value)
	{
		lastHit = category + "/" + action + "/" + label + "/" + value;
		Console.WriteLine("[analytics] " + lastHit);
	}
}
