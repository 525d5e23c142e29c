// Stand-in for the maker's proxy framework, which can't be had here: written from the generated proxy's calls only.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Epicor.ServiceModel.Channels
{
	public class UseIceSurrogateAttribute : Attribute
	{
	}

	public abstract class ImplBase<TContract> where TContract : class
	{
		private readonly ChannelFactory<TContract> factory;
		private readonly List<string> trace = new List<string>();
		private TContract channel;

		protected ImplBase(Binding binding, Uri targetUri, EndpointIdentity identity)
			: this(binding, targetUri, null, identity)
		{
		}

		protected ImplBase(Binding binding, Uri targetUri, ClientCredentials cred, EndpointIdentity identity)
			: this(new EndpointAddress(targetUri, identity), binding, cred, false)
		{
		}

		protected ImplBase(EndpointAddress address, Binding binding, ClientCredentials credentials, bool useCachedChannel)
		{
			factory = new ChannelFactory<TContract>(binding, address);
		}

		protected int RetryCount { get; set; }

		protected int OperationRetryCount => 1;

		protected void HandleContractInitCall(bool retryable)
		{
			trace.Clear();
		}

		protected void AddTraceParam(string name, string typeName, string tableset, object value)
		{
			trace.Add(name + "=" + value);
		}

		protected void AddTraceReturnValue(string name, string typeName, string tableset, object value)
		{
			AddTraceParam(name, typeName, tableset, value);
		}

		protected TContract HandleContractBeforeCall()
		{
			return channel ?? (channel = factory.CreateChannel());
		}

		protected bool HandleContractAfterCall(bool retryable)
		{
			return true;
		}

		protected bool ShouldRethrowNonRetryableException(Exception e, DataSet[] dataSets)
		{
			return e is FaultException || !(e is CommunicationException) || RetryCount == 0;
		}

		protected void HandleContractFinally(string methodName, string returnType, bool retryable)
		{
			if (Ice.Diagnostics.DataTracer.TraceVerbose)
			{
				Trace.WriteLine(methodName + " " + string.Join(", ", trace));
			}
		}

		protected int HandlePrepareForRetry()
		{
			channel = null;
			return RetryCount - 1;
		}
	}
}

namespace Ice.Common
{
	public class EpicorFaultDetail
	{
		public string Message { get; set; }
	}
}

namespace Ice.Diagnostics
{
	public static class DataTracer
	{
		public static bool TraceVerbose;
		public static bool ReturnDataVerbose;
	}
}
