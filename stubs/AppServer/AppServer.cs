// Stand-in for the application server, which can't be had here: serves the contract from a tab-separated store file.
using Ice.Common;
using Ice.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace AppServer
{
	public class InAppNotificationsService : InAppNotificationsSvcContract
	{
		public static ServiceHost Open(Uri uri)
		{
			var host = new ServiceHost(typeof(InAppNotificationsService), uri);
			host.AddServiceEndpoint(typeof(InAppNotificationsSvcContract), new BasicHttpBinding(), "");
			host.Open();
			return host;
		}

		public static void Main(string[] args)
		{
			using (Open(new Uri(args[0])))
			{
				Console.WriteLine("Listening on " + args[0] + ", Enter stops");
				Console.ReadLine();
			}
		}

		public object GetNotificationsForCurrentUser(string endpoint, string apiKey, string product, string licenseId, string userId)
		{
			return string.Join("\n", Read(endpoint, product).Where(n => n[2] == licenseId && (n[3] == "" || n[3] == userId)).Select(n => n[0] + "\t" + n[4]));
		}

		public object GetNotificationContent(string endpoint, string apiKey, string product, string notificationId)
		{
			var notification = Read(endpoint, product).FirstOrDefault(n => n[0] == notificationId);
			if (notification == null)
			{
				var message = "No notification " + notificationId;
				throw new FaultException<EpicorFaultDetail>(new EpicorFaultDetail { Message = message }, message);
			}
			return notification[5];
		}

		public void Dispose()
		{
		}

		private static IEnumerable<string[]> Read(string endpoint, string product)
		{
			return File.ReadLines(endpoint).Select(line => line.Split('\t')).Where(n => n[1] == product);
		}
	}
}
