/*
 * Each test opens a service host on the local port with a fresh temporary store file. It then
 * checks the proxy's replies and its exceptions, and Dispose closes the host and deletes the file.
 */
using AppServer;
using Ice.Common;
using Ice.Proxy.Lib;
using System;
using System.IO;
using System.ServiceModel;
using Xunit;

public class InAppNotificationsTests : IDisposable
{
	private readonly string store = Path.GetTempFileName();
	private readonly ServiceHost host = InAppNotificationsService.Open(new Uri("http://127.0.0.1:8091/"));
	private readonly InAppNotificationsImpl proxy = new InAppNotificationsImpl(new BasicHttpBinding(), new Uri("http://127.0.0.1:8091/"));

	public InAppNotificationsTests()
	{
		// Row columns are id, product, license, user (empty means every user), title and content.
		File.WriteAllLines(store, new[] { "1\tERP\tL1\t\tAll\tFor all", "2\tERP\tL1\tbob\tBob\tFor bob", "3\tERP\tL1\tann\tAnn\tFor ann", "4\tCRM\tL1\t\tCrm\tFor crm" });
	}

	public void Dispose()
	{
		host.Close();
		File.Delete(store);
	}

	[Fact]
	public void ListsTheUsersNotifications()
	{
		// Bob sees row 1, which has no user, and his own row 2, but not ann's row or the CRM row.
		// Each line of the reply is the row's id, a tab and its title.
		Assert.Equal("1\tAll\n2\tBob", proxy.GetNotificationsForCurrentUser(store, "key", "ERP", "L1", "bob"));
	}

	[Fact]
	public void FetchesANotificationsContent()
	{
		Assert.Equal("For bob", proxy.GetNotificationContent(store, "key", "ERP", "2"));
	}

	[Fact]
	public void HandsErrorsToTheCaller()
	{
		Assert.Throws<FaultException<EpicorFaultDetail>>(() => proxy.GetNotificationContent(store, "key", "ERP", "9"));
		// Nothing listens on port 1, so the call fails in transport and no fault comes back.
		var unreachable = new InAppNotificationsImpl(new BasicHttpBinding(), new Uri("http://127.0.0.1:1/"));
		Assert.ThrowsAny<CommunicationException>(() => unreachable.GetNotificationContent(store, "key", "ERP", "2"));
	}
}
