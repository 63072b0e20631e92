// Stand-in for the Justomics analytics client. The analytics server is not rebuilt: each event is printed
// as one line, and nothing goes over the network.
using System;

public class Justomics
{
	public static Justomics Initialize(string appId, string accountId, string url)
	{
		return new Justomics();
	}

	public void View()
	{
		Console.WriteLine("justomics: View");
	}

	public void Log(string eventName)
	{
		Console.WriteLine("justomics: Log " + eventName);
	}

	public void LogCustom(string eventName, string value)
	{
		Console.WriteLine("justomics: LogCustom " + eventName + ": " + value);
	}
}
