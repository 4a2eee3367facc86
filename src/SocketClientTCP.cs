///  Introduction ///////////////////////////////////////////////////////////////
//
//  Title:  C# Socket Sample
//
//  Purpose:  An application that uses asynchronous calls to send and receive 
//            TCP messages.
//
////////////////////////////////////////////////////////////////////////////////
using UnityEngine;
using LostPolygon.System.Net.Sockets;
using LostPolygon.System.Net;
using System.Text;
using System.Threading;
using System;




////  Class: SocketClientTCP  //////////////////////////////////////////////////
//
//  Purpose:  This is the primary class for asynchronous communication through 
//            a socket.  Exposed methods are: Connect(), SendTCP(), 
//            ReceiveTCP(), and Close().  Timeout is used to avoid server 
//            nonresponsiveness.
//
////////////////////////////////////////////////////////////////////////////////
public class SocketClientTCP : MonoBehaviour
{
    // Private constants ///////////////////////////////////////////////////////
    private const int TIMEOUT_MILLISECONDS = 1000;
    /// <summary>
    /// ReceiveTCP reads at most this many bytes per call. Any further bytes of a longer message
    /// stay queued for the next call.
    /// </summary>
    private const int MAX_BUFFER_SIZE = 2048;

    // Private members /////////////////////////////////////////////////////////
    private Socket _socket;

    // Constructors ////////////////////////////////////////////////////////////
    public SocketClientTCP()
    {
    }

    ////  Attribute: _clientDone  //////////////////////////////////////////////
    //
    //  Purpose:  Signals the end of the pending receive. Connect and SendTCP
    //            wait on a signal of their own, so an operation that ends
    //            late, or one of another instance, cannot end their wait.
    //
    ////////////////////////////////////////////////////////////////////////////
    private ManualResetEvent _clientDone;
    // The receive still pending after ReceiveTCP timed out, null when none.
    private SocketAsyncEventArgs _receiveArgs;

    ////  Method: Connect  /////////////////////////////////////////////////////
    //
    //  Purpose:  Attempts to connect to the game server.
    //
    //  Returns:  The socket error text of the connect operation (e.g. 
    //            "Success"), or an empty string on timeout or error
    //
    ////////////////////////////////////////////////////////////////////////////
    public string Connect(string hostName, int portNumber)
    {
        // This stays empty if ConnectAsync throws or no completion arrives within
        // TIMEOUT_MILLISECONDS.
        string result = string.Empty;

        try // Outermost try
        {
            ManualResetEvent clientDone = new ManualResetEvent(false);
            // A new connection replaces the previous socket, which is released first.
            Close();
            _socket = new Socket(AddressFamily.InterNetwork, 
                                 SocketType.Stream, ProtocolType.Tcp);

            IPAddress hostIPAddress = IPAddress.Parse(hostName);
            IPEndPoint hostIPEndPoint = 
                        new IPEndPoint(hostIPAddress, portNumber);

            SocketAsyncEventArgs socketAsyncEventArgs 
                                    = new SocketAsyncEventArgs();
            socketAsyncEventArgs.RemoteEndPoint = hostIPEndPoint;
            // The handler runs on a socket thread and writes result through the closure. Connect
            // reads result only after the wait, so a completion arriving after the timeout is not
            // reflected in the return value.
            socketAsyncEventArgs.Completed += 
              new EventHandler<SocketAsyncEventArgs>(delegate(object sender,
                                       SocketAsyncEventArgs eventArgs)
                        { 
                          try // Inner try
                          { 
                            result = eventArgs.SocketError.ToString();
                            clientDone.Set(); 
                            return;
                          } 
                          catch (Exception ex)
                          { 
                            DebugConsole.Log("66:"+ex.Message);
                          } 
                        }
            );
            _socket.ConnectAsync(socketAsyncEventArgs); // throws
            // The WaitOne result is ignored. On timeout Connect simply returns whatever result
            // holds at that moment.
            clientDone.WaitOne(TIMEOUT_MILLISECONDS);
        } // Outermost try
        catch (Exception ex)
        { DebugConsole.Log("65:"+ex.Message); }
        return result;
    } // Connect

    ////  Method: SendTCP  /////////////////////////////////////////////////////
    //
    //  Purpose:  Sends the specified data to the interface.
    //
    //  Returns:  Status; One of two strings:
    //                      "Success" - The bytes were sent Successfully.
    //                      or <an error message>
    //
    ////////////////////////////////////////////////////////////////////////////
    public string SendTCP(string data)
    {
        // This value is returned unchanged when the send does not complete within one second.
        string response = "Operation Timeout";

        try // Outer try
        {
            if (_socket != null)
            {
                ManualResetEvent clientDone = new ManualResetEvent(false);
                SocketAsyncEventArgs socketAsyncEventArgs 
                                        = new SocketAsyncEventArgs();
                socketAsyncEventArgs.RemoteEndPoint = _socket.RemoteEndPoint;
                socketAsyncEventArgs.UserToken = null;

                socketAsyncEventArgs.Completed += 
                  new EventHandler<SocketAsyncEventArgs>(delegate(object sender,
                                                         SocketAsyncEventArgs e)
                        { 
                          response = e.SocketError.ToString();
                          clientDone.Set(); 
                          return;
                        }
                );

                // The text is sent as raw UTF-8 with no length prefix or delimiter. The receiver
                // has to find message boundaries itself.
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                socketAsyncEventArgs.SetBuffer(buffer, 0, buffer.Length);
                _socket.SendAsync(socketAsyncEventArgs);
                clientDone.WaitOne(TIMEOUT_MILLISECONDS);
            }
            else
            { response = "Socket is not initialized"; }
        } // Outer try
        catch (Exception ex)
        { DebugConsole.Log("50:"+ex.Message); }

        return response;
    } // Send


    ////  Method: ReceiveTCP  //////////////////////////////////////////////////
    //
    //  Purpose:  Receives the messages from the inter face.
    //
    //  Returns:  Status; One of the following strings:
    //                      the received message
    //                      or <an error message>
    //
    ////////////////////////////////////////////////////////////////////////////
    public string ReceiveTCP()
    {
        // This stays "Operation Timeout" when nothing arrives within one second.
        string response = "Operation Timeout";
      
        try // Outer Try
        {
            // A receive that timed out is still pending: this call waits for it again instead of
            // starting another, so the message that it gets is not lost.
            if (_socket != null && _receiveArgs == null)
            { 
                ManualResetEvent clientDone = new ManualResetEvent(false);
                SocketAsyncEventArgs socketAsyncEventArgs 
                                        = new SocketAsyncEventArgs();
                socketAsyncEventArgs.RemoteEndPoint = _socket.RemoteEndPoint;

                // Each receive gets a fresh buffer, so nothing from an earlier receive can leak
                // into this one.
                socketAsyncEventArgs.SetBuffer(new Byte[MAX_BUFFER_SIZE], 0, 
                                                MAX_BUFFER_SIZE);

                socketAsyncEventArgs.Completed += 
                  new EventHandler<SocketAsyncEventArgs>(delegate(object sender,
                                                      SocketAsyncEventArgs e)
                    { 
                      if (e.SocketError == SocketError.Success)
                      {
                          // Only BytesTransferred bytes are decoded. If the peer closed the
                          // connection, zero bytes arrive with Success, and this yields an empty
                          // string.
                          response = Encoding.UTF8.GetString(
                                      e.Buffer, e.Offset, e.BytesTransferred);
                          // This removes NUL characters at either end only; NULs inside the text
                          // are kept.
                          response = response.Trim('\0');
                      }
                      else
                      { response = e.SocketError.ToString(); }
                      e.UserToken = response;
                      clientDone.Set();
                      return;
                    }
                );

                _socket.ReceiveAsync(socketAsyncEventArgs);
                _receiveArgs = socketAsyncEventArgs;
                _clientDone = clientDone;
            }
            if (_socket != null)
            {
                if (_clientDone.WaitOne(TIMEOUT_MILLISECONDS))
                {
                    response = (string)_receiveArgs.UserToken;
                    _receiveArgs = null;
                }
            }
            else
            { response = "Socket is not initialized"; }
        } // Outer Try
        catch (Exception ex)
        { DebugConsole.Log("51:"+ex.Message); }
        return response;
    } // Receive

    ////  Method: Close  ///////////////////////////////////////////////////////
    //
    //  Purpose:  Closes the Socket connection and releases all resources
    //
    //  Returns:  n/a
    //
    ////////////////////////////////////////////////////////////////////////////
    public void Close()
    {
        try 
        {
            // Calling Close on an instance that never connected does nothing.
            if (_socket != null)
            { _socket.Close(); }
            // A receive still pending on this socket ends with it.
            _receiveArgs = null;
        }
        catch (Exception ex)
        {
            DebugConsole.Log("52:"+ex.Message);
        }
    } // Close

} // Class SocketClientTCP
