// Stand-in for the LostPolygon System.Net plug-in, compiled with the game's scripts: its socket types hand on
// to System.Net.Sockets. Like the plug-in, ConnectAsync, SendAsync and ReceiveAsync always report through
// Completed, also when the call finished at once.
using System;
using N = System.Net;
using S = System.Net.Sockets;

namespace LostPolygon.System.Net
{
	public class EndPoint
	{
		internal N.EndPoint real;
	}

	public class IPAddress
	{
		internal N.IPAddress real;
		public static readonly IPAddress Any = new IPAddress { real = N.IPAddress.Any };
		public static IPAddress Parse(string ipString) { return new IPAddress { real = N.IPAddress.Parse(ipString) }; }
	}

	public class IPEndPoint : EndPoint
	{
		public IPEndPoint(IPAddress address, int port) { real = new N.IPEndPoint(address.real, port); }
	}
}

namespace LostPolygon.System.Net.Sockets
{
	public enum AddressFamily { InterNetwork = 2 }
	public enum SocketType { Stream = 1, Dgram = 2 }
	public enum ProtocolType { Tcp = 6, Udp = 17 }
	public enum SocketError
	{
		SocketError = -1, Success = 0, OperationAborted = 995, MessageSize = 10040, AddressAlreadyInUse = 10048,
		NetworkUnreachable = 10051, ConnectionAborted = 10053, ConnectionReset = 10054, NotConnected = 10057,
		Shutdown = 10058, TimedOut = 10060, ConnectionRefused = 10061, HostUnreachable = 10065
	}

	public class SocketException : Exception
	{
		public SocketException(string message) : base(message) { }
	}

	public class SocketAsyncEventArgs : EventArgs
	{
		internal readonly S.SocketAsyncEventArgs real = new S.SocketAsyncEventArgs();
		public event EventHandler<SocketAsyncEventArgs> Completed;

		public SocketAsyncEventArgs() { real.Completed += delegate { OnCompleted(); }; }
		internal void OnCompleted() { if (Completed != null) Completed(this, this); }

		public EndPoint RemoteEndPoint
		{
			get { return new EndPoint { real = real.RemoteEndPoint }; }
			set { real.RemoteEndPoint = value == null ? null : value.real; }
		}
		public object UserToken { get { return real.UserToken; } set { real.UserToken = value; } }
		public byte[] Buffer { get { return real.Buffer; } }
		public int Offset { get { return real.Offset; } }
		public int BytesTransferred { get { return real.BytesTransferred; } }
		public SocketError SocketError { get { return (SocketError)real.SocketError; } }
		public void SetBuffer(byte[] buffer, int offset, int count) { real.SetBuffer(buffer, offset, count); }
	}

	public class Socket
	{
		readonly S.Socket real;

		public Socket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
		{
			real = new S.Socket((S.AddressFamily)addressFamily, (S.SocketType)socketType, (S.ProtocolType)protocolType);
		}

		public EndPoint RemoteEndPoint { get { return new EndPoint { real = real.RemoteEndPoint }; } }
		public int ReceiveTimeout { get { return real.ReceiveTimeout; } set { real.ReceiveTimeout = value; } }

		public bool ConnectAsync(SocketAsyncEventArgs e) { if (!real.ConnectAsync(e.real)) e.OnCompleted(); return true; }
		public bool SendAsync(SocketAsyncEventArgs e) { if (!real.SendAsync(e.real)) e.OnCompleted(); return true; }
		public bool ReceiveAsync(SocketAsyncEventArgs e) { if (!real.ReceiveAsync(e.real)) e.OnCompleted(); return true; }

		public int SendTo(byte[] buffer, EndPoint remoteEP)
		{
			try
			{
				return real.SendTo(buffer, remoteEP.real);
			}
			catch (S.SocketException ex)
			{
				throw new SocketException(ex.Message);
			}
		}

		public int ReceiveFrom(byte[] buffer, ref EndPoint remoteEP)
		{
			N.EndPoint from = remoteEP.real;
			int received = real.ReceiveFrom(buffer, ref from);
			remoteEP.real = from;
			return received;
		}

		public void Close() { real.Close(); }
	}
}
