/*
 * Calls the notification service at the URI in the first argument and prints its reply, or the
 * message of a fault it returns.
 */
using Ice.Proxy.Lib;
using System;
using System.ServiceModel;

public static class Example
{
	public static void Main(string[] args)
	{
		var proxy = new InAppNotificationsImpl(new BasicHttpBinding(), new Uri(args[0]));
		try
		{
			// More than six arguments fetch one notification's content, with args[6] as its id;
			// otherwise the user's list is fetched from args[1] to args[5].
			Console.WriteLine(args.Length > 6
				? proxy.GetNotificationContent(args[1], args[2], args[3], args[6])
				: proxy.GetNotificationsForCurrentUser(args[1], args[2], args[3], args[4], args[5]));
		}
		catch (FaultException e)
		{
			Console.WriteLine(e.Message);
		}
	}
}
