using UnityEngine;

using LostPolygon.System.Net.Sockets;
using LostPolygon.System.Net;
using System.Text;
using System.Threading;
using System;




class SocketClientUDP : MonoBehaviour
{

    // Private constants ///////////////////////////////////////////////////////
	private const int TIMEOUT_MILLISECONDS = 1000;
	/// <summary>
	/// ReceiveUDP reads one datagram of at most this size per call.
	/// </summary>
	private const int MAX_BUFFER_SIZE = 2048;

   // Private members /////////////////////////////////////////////////////////
	private Socket _socket;
	private IPEndPoint ipEndPoint;

    // Public Members //////////////////////////////////////////////////////////
	public int returnCode = -9;
	public string response = string.Empty;
    
        

    // Constructors ////////////////////////////////////////////////////////////
	public SocketClientUDP()
    {
    } // SocketClientUDP

    ////  Attribute: _clientDone  //////////////////////////////////////////////
    //
    //  Purpose:  Provides signal for async methods to wait
    //
    ////////////////////////////////////////////////////////////////////////////
    private static ManualResetEvent _clientDone = 
        new ManualResetEvent(false);


    ////  Method: Connect  /////////////////////////////////////////////////////
    //
    //  Purpose:  Stores the endpoint of the host.
    //
    //  Returns:  true, or false if the address could not be parsed
    //
    ////////////////////////////////////////////////////////////////////////////
    public bool Connect(string hostName, int portNumber)
    {
        try
        {
            // Parse accepts only a numeric address. A host name throws here, and Connect returns
            // false.
            IPAddress hostIPAddress = IPAddress.Parse(hostName);
            ipEndPoint = new IPEndPoint(hostIPAddress, portNumber);

            return true;
        }
        catch(Exception ex)
        {
			Debug.Log("Connect:"+ex.Message);
			return false;
        }
    }

    ////  Method: SocketAsyncEventArgsOnCompleted  /////////////////////////////
    //
    //  Purpose:  Marks an asynchronous send as completed.
    //
    ////////////////////////////////////////////////////////////////////////////
    void SocketAsyncEventArgsOnCompleted(object sender, 
                                      SocketAsyncEventArgs socketAsyncEventArgs)
    {
        // This is the completion handler for an asynchronous send. It sets returnCode to 1 and
        // releases any wait on the shared _clientDone.
        try
        {
            returnCode = 1;

            _clientDone.Set();
        }
        catch (Exception ex)
        {
			Debug.Log("SendUDPAsync Exception:"+ex.Message);
        }
    }


    ////  Method: SendUDP  /////////////////////////////////////////////////////
    //
    //  Purpose:  Sends the specified data to the interface.
    //
    //  Returns:  Status code:
    //          0 - The data was handed to the socket.
    //          -1 - The socket could not be created.
    //          -2 - An error occurred.
    //
    ////////////////////////////////////////////////////////////////////////////
    public int SendUDP(string data)
    {
		returnCode = -9;
        try
        {
            // Each send creates a new socket, and SendTo binds it to an ephemeral local port.
            // ReceiveUDP reads on the socket from the latest send, so a reply must be addressed to
            // that port. The socket of the previous send is released first.
            Close();
            _socket = new Socket(AddressFamily.InterNetwork,
						SocketType.Dgram, ProtocolType.Udp);

            if (_socket != null)
            {
                byte[] buffer = Encoding.UTF8.GetBytes(data);
                try
                {
                  _socket.SendTo(buffer,ipEndPoint);
                  returnCode = 0;

                } catch (SocketException se) { 
					Debug.Log("Ex"+se.Message); 
					DebugConsole.Log("6:"+se.Message);
					returnCode = -2;
				}
            }
            else
            {
                returnCode = -1;
				Debug.Log("SendUDP Socket is not initialized:"+_socket);
            }


        }
		catch (Exception ex){
			returnCode = -2;
			Debug.Log("SendUDP Exception:"+ex.Message);
		}
		
        return returnCode;
    } // SendUDP


    ////  Method: SocketAsyncEventArgsReceived  ////////////////////////////////
    //
    //  Purpose:  Stream back the response
    //
    ////////////////////////////////////////////////////////////////////////////
    void SocketAsyncEventArgsReceived(object sender, 
                                      SocketAsyncEventArgs socketAsyncEventArgs)
    {
        // This is the completion handler for an asynchronous receive. It stores the decoded text,
        // or the error name, in response.
        try
        {
            if (socketAsyncEventArgs.SocketError == SocketError.Success)
            {
                response = Encoding.UTF8.GetString(
                            socketAsyncEventArgs.Buffer, 
                            socketAsyncEventArgs.Offset, 
                            socketAsyncEventArgs.BytesTransferred);
                response = response.Trim('\0');
            }
            else
            {
                response = socketAsyncEventArgs.SocketError.ToString();
            }

            _clientDone.Set();
        }
        catch (Exception ex)
        {
			Debug.Log("ReceiveUDPAsync Exception:"+ex.Message);
        }
    }



    ////  Method: ReceiveUDP  //////////////////////////////////////////////////
    //
    //  Purpose:  Receives a message from the interface into response.
    //
    //  Returns:  n/a; response holds the received message
    //          or <an error message>
    //
    ////////////////////////////////////////////////////////////////////////////
    public void ReceiveUDP()
    {
        // This stays the result when ReceiveFrom times out, because that throws and the catch
        // leaves response alone.
        response = "Operation Timeout";
        try// OUTER TRY
        {
            if (_socket != null)
            {
				// With this timeout, ReceiveFrom throws after one second instead of blocking the
				// calling thread indefinitely.
				_socket.ReceiveTimeout = TIMEOUT_MILLISECONDS;
                // ReceiveFrom needs a ref EndPoint. It is overwritten with the sender's address
                // and never compared with ipEndPoint, so a datagram from any sender is accepted.
                EndPoint tempRemoteEp = new IPEndPoint(IPAddress.Any, 0);
                
                byte[] buffer = new byte[MAX_BUFFER_SIZE];
                int result = _socket.ReceiveFrom(buffer, ref tempRemoteEp);

                // Only the received byte count is decoded, not the whole 2048-byte buffer.
                response = Encoding.UTF8.GetString(buffer, 0, result);
                response = response.Trim('\0');

            }
            else
            {
                response = "Socket is not initialized";
            }
        }// OUTER TRY
        catch (Exception ex)
        {
			Debug.Log("ReceiveUDP Exception:"+ex.Message);
            // After a timeout or error the socket is closed. Any further ReceiveUDP fails until
            // SendUDP creates a new socket.
            Close();
        }
    } // ReceiveUDP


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
            if (_socket != null)
                _socket.Close(); 
        }
        catch (Exception) { } 
        
    } // Close

} // Class SocketClientUDP
