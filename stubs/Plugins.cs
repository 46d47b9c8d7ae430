// Stand-ins for the phone plug-ins that MainMenu calls: no ad service and no share sheet is reached;
// each call prints one line instead.
using System;

public class AdsManager
{
	static readonly AdsManager shared = new AdsManager();

	public static AdsManager SharedObject() { return shared; }

	public void HideBanner() { Console.WriteLine("ads: banner hidden"); }
}

public static class SocialNetworks
{
	public static void ShareURL(string text, string url) { Console.WriteLine("share: " + text + url); }
}
