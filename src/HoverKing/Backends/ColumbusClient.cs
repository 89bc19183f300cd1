/*
 * Keeps a TCP connection to the service named by ServiceElement and exchanges length-prefixed
 * protobuf frames over it. Connect resolves the address, blocks up to five seconds for the socket,
 * then starts coroutines that run on Unity's main thread. Socket callbacks on other threads only
 * append received bytes, trim sent bytes in lock-guarded lists, or set error flags.
 * DoItReceiveBuffers cuts frames into a queue, DoItPacketProc hands them to handlers registered by
 * packet ID, SendMessageProcesser flushes bytes queued by SendMessage, and DoItSocketProcesser
 * reports connect and disconnect and sends a heartbeat every three seconds.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Firebase.Analytics;

using GalroVan.HoverKing.Backends.Protocols;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using Google.Protobuf;

namespace GalroVan.HoverKing.Backends
{
    [DisallowMultipleComponent]
    public class ColumbusClient : MonoBehaviour
    {
        /// <summary>
        /// Supplies ServiceAddress for Connect, which refuses to run while this is null.
        /// </summary>
        private ServiceElement m_ServiceElement = null;
        public ServiceElement ServiceElement
        {
            get { return m_ServiceElement; }
            set { m_ServiceElement = value; }
        }

        private Socket m_Socket = null;
        private bool m_IsConnected = false;
        public bool IsConnected
        {
            get { return m_IsConnected; }
            set { m_IsConnected = value; }
        }
        /// <summary>
        /// Chooses DisconnectKind.Completed over Abort when DoItSocketProcesser disconnects after a
        /// lost socket or an error flag.
        /// </summary>
        public bool IsCompleted = false;
        public delegate void OnDoConnectedColumbus();
        public delegate void OnDoDisconnected(DisconnectKind disconnectKind);

        /// <summary>
        /// Invoked with its kind by every DisConnectSocket call, whether or not a socket was open.
        /// </summary>
        public OnDoDisconnected m_DoItDisconnected;
        /// <summary>
        /// Set by Connect and called once by DoItSocketProcesser on the first frame that sees
        /// m_IsConnected.
        /// </summary>
        OnDoConnectedColumbus m_OnDoConnectedColumbus;
        /// <summary>
        /// Set from socket callback threads by the error handlers below and polled by
        /// DoItSocketProcesser, which then disconnects.
        /// </summary>
        bool m_IsDisconnected = false;
        string m_DisconnectMessage = null;
        int beforePacketSize = 0;
        /// <summary>
        /// Kept apart from m_IsDisconnected so DoItSocketProcesser disconnects with ConnectError
        /// and stops, instead of taking the Abort/Completed path.
        /// </summary>
        bool m_IsConnectError = false;
        string m_ConnectErrorMessage = string.Empty;

        void OnDisable()
        {
            StopCoroutine(SendMessageProcesser());
            StopCoroutine(DoItSocketProcesser());
            StopCoroutine(DoItPacketProc());
        }
        private String m_Response = String.Empty;
        /// <summary>
        /// Handlers keyed by packet ID; DoItPacketProc calls them on the main thread with the
        /// payload that follows the 6-byte header.
        /// </summary>
        Dictionary<PacketID, OnReadMessage> m_ReadPackProcMethods = new Dictionary<PacketID, OnReadMessage>();

        Queue m_SendQueue = new Queue();
        /// <summary>
        /// Holds ReadMessageDefine frames; DoItReceiveBuffers fills it and DoItPacketProc drains
        /// it, both locking on SyncRoot.
        /// </summary>
        Queue m_ReadQueue = new Queue();
        /// <summary>
        /// False while a BeginSend is in flight, which keeps SendMessageProcesser to one send at a
        /// time until WriteCallback sets it back.
        /// </summary>
        bool bWriteComplated = true;
        /// <summary>
        /// Encoded frames waiting to go out; SendMessage appends, and WriteCallback removes from
        /// the front only the bytes actually sent.
        /// </summary>
        List<byte> m_WriteBuffers = new List<byte>();
        object m_WriteBuffersLock = new object();

        /// <summary>
        /// Raw bytes stored by OnCompletedReceive off the main thread, waiting for
        /// DoItReceiveBuffers to cut them into frames.
        /// </summary>
        List<byte> m_ReceiveBuffers = new List<byte>();
        object m_ReceiveBuffersLock = new object();
        /// <summary>
        /// Registering again for the same ID replaces the earlier handler.
        /// </summary>
        public void RegisterPackProc(PacketID packetID, OnReadMessage onReadMessage)
        {
            m_ReadPackProcMethods[packetID] = onReadMessage;
        }
        /// <summary>
        /// Returns null when no handler is registered, which DoItPacketProc logs as an error.
        /// </summary>
        OnReadMessage FindPackProc(PacketID packetId)
        {
            if (false == m_ReadPackProcMethods.ContainsKey(packetId))
                return null;

            return m_ReadPackProcMethods[packetId];
        }

        /// <summary>
        /// Returns false only when ServiceElement is missing or the address cannot become an
        /// endpoint. Once an endpoint exists it returns true even if the connection fails; that
        /// failure reaches m_DoItDisconnected as ConnectError through DoItSocketProcesser.
        /// </summary>
        public bool Connect(OnDoConnectedColumbus onConnectedColumbus)
        {
            if (null == m_ServiceElement)
            {
                Debug.LogError("ServiceElement is not set.");
                return false;
            }

            m_OnDoConnectedColumbus = onConnectedColumbus;
            IPEndPoint remoteEP = null;
            try
            {
                Uri serviceUri = new Uri(m_ServiceElement.ServiceAddress);
                if (serviceUri.HostNameType == UriHostNameType.Dns)
                {
                    IPHostEntry ipHostInfo = Dns.GetHostEntry(serviceUri.Host);
                    // Only the first resolved address is tried.
                    IPAddress ipAddress = ipHostInfo.AddressList[0];
                    remoteEP = new IPEndPoint(ipAddress, serviceUri.Port);
                }
                else
                {
                    // A host that is not a DNS name must parse as an IP literal, or Connect gives
                    // up.
                    IPAddress address = new IPAddress(0);
                    if (IPAddress.TryParse(serviceUri.Host, out address))
                    {
                        remoteEP = new IPEndPoint(address, serviceUri.Port);

                        Debug.LogFormat("Connect Address : {0}, Port : {1}, Address Family : {2}", address, serviceUri.Port, remoteEP.AddressFamily);
                    }
                    else return false;
                } 
            }
            catch (Exception ex)
            {
                Debug.LogError(String.Format("ColumbusClient, Uri parse or address lookup is failed. Address : {0}, Error : {1}", m_ServiceElement.ServiceAddress, ex));
                return false;
            }
            try
            {
                m_Socket = new Socket(remoteEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                Debug.Log(String.Format("Columbus, BeginConnect. RemoteEP : {0}", remoteEP));
                IAsyncResult connectResult = m_Socket.BeginConnect(remoteEP, null, null);
                
                // Blocks the calling thread for at most 5000 ms; success is judged by
                // m_Socket.Connected below, not by this result.
                bool result = connectResult.AsyncWaitHandle.WaitOne(5000, true);
                Debug.Log(String.Format("Columbus, Async Wait Result. RemoteEP : {0}, Success : {1}", remoteEP, result));
                if (m_Socket.Connected)
                {
                    m_Socket.EndConnect(connectResult);
                    OnConnected(m_Socket.RemoteEndPoint);
                    // Starts the receive loop, which re-arms itself from OnCompletedReceive.
                    Read(m_Socket);
                }
                else OnConnectedError(String.Format("Failed to connect server. End Point : {0}",remoteEP));
            }
            catch (Exception ex)
            {
                OnConnectedError(String.Format("Failed to connect server. End Point : {0}, Error : {1}", remoteEP, ex.Message));
            }

            // The coroutines start whether or not the connection succeeded; DoItSocketProcesser
            // turns a connect error into a disconnect.
            StartCoroutine(SendMessageProcesser());
            StartCoroutine(DoItSocketProcesser());
            StartCoroutine(DoItPacketProc());
            StartCoroutine(DoItReceiveBuffers());

            // Handles the room-removed notice by closing the connection and returning to the wait
            // room scene.
            RegisterPackProc(PacketID.GameRoomRemovedNoti, OnReadGameRoomRemovedNoti);

            return true;
        }

        void OnReadGameRoomRemovedNoti(byte[] buffers)
        {
            // Disconnects first, so Completed reaches m_DoItDisconnected before the scene load
            // starts.
            DisConnectSocket(DisconnectKind.Completed);
            GameManager.Instance.LoadScene(GameManager.SceneGameWaitRoomName, string.Empty, string.Empty);
        }

        /// <summary>
        /// Closes the socket only while m_IsConnected is true, so repeated calls close it once, but
        /// m_DoItDisconnected runs on every call.
        /// </summary>
        public void DisConnectSocket(DisconnectKind kind)
        {
            Debug.Log("ColumbusClient, Columbus client is disconnect.");
            if (m_IsConnected)
            {
                Socket socket = m_Socket;
                if (null != socket)
                {
                    try
                    {
                        if (socket.Connected)
                        {
                            socket.Shutdown(SocketShutdown.Both);
                            socket.Close();
                            Debug.Log("Socket shutdown and close.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("Socket close Error : {0}", ex.Message);
                    }
                    // Cleared even if shutdown threw, so later checks of m_Socket treat the
                    // connection as gone.
                    m_Socket = null;
                }
                Debug.Log("Columbus disconnected when conneted.");
                m_IsConnected = false;
            }

            if (null == m_DoItDisconnected) return;
            m_DoItDisconnected(kind);
        }

        protected Socket GetSocket()
        {
            return m_Socket;
        }
        protected void OnConnected(EndPoint endPoint)
        {
            //  Notify to client process.
            m_IsConnected = true;
        }
        /// <summary>
        /// Sets both the general disconnect flag and the connect-error flag; DoItSocketProcesser
        /// checks the connect-error one first.
        /// </summary>
        protected void OnConnectedError(String message)
        {
            m_DisconnectMessage = string.Format("Connect Error. Error :{0}", message);
            m_IsDisconnected = true;
            m_ConnectErrorMessage = message;
            m_IsConnectError = true;
        }
        protected void OnSent(int bytesSent)
        {
        }
        protected void OnSentError(String message)
        {
            m_DisconnectMessage = "Sent Error. Err or : " + message;
            m_IsDisconnected = true;
        }
        protected void OnRead()
        {
        }
        protected void OnReadError(String message)
        {
            m_DisconnectMessage = "Read Error. Message : " + message;
            m_IsDisconnected = true;
        }

        
        private static ManualResetEvent m_ConnectDone = new ManualResetEvent(false);
        private static ManualResetEvent m_WriteDone = new ManualResetEvent(false);
        private static ManualResetEvent m_ReadDone = new ManualResetEvent(false);

        private class SendMessageDefine
        {
            public PacketID PacketID;
            public IMessage Message;
        }



        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket socket = null;

                ColumbusClient client = ar.AsyncState as ColumbusClient;
                if (null != client)
                {
                    socket = client.GetSocket();
                }

                socket.EndConnect(ar);
                if (socket.Connected)
                {
                    OnConnected(socket.RemoteEndPoint);
                    Read(socket);
                }
            }
            catch (Exception ex)
            {
                OnConnectedError(ex.Message);
            }
        }

        /// <summary>
        /// Per-receive state passed through BeginReceive; its 8192-byte buffer is reused for every
        /// receive on the socket.
        /// </summary>
        class StateObject
        {
            public ColumbusClient columbus;
            // Client  socket.  
            public Socket workSocket = null;
            // Size of receive buffer.  
            public const int BufferSize = 8192;
            // Receive buffer.  
            public byte[] buffer = new byte[BufferSize];
            // Received data string.  
            public StringBuilder sb = new StringBuilder();
        }


        private void Read(Socket socket)
        {
            try
            {
                StateObject state = new StateObject();
                state.workSocket = socket;
                state.columbus = this;

                OnRead();
                StartReceive(socket, state);
            }
            catch (Exception ex)
            {
                OnReadError(ex.Message);
            }
        }

        /// <summary>
        /// OnCompletedReceive calls this again after each receive, so one receive is outstanding at
        /// a time.
        /// </summary>
        private void StartReceive(Socket socket, StateObject state)
        {
            socket.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(OnCompletedReceive), state);
        }

        /// <summary>
        /// Runs on a socket callback thread, so it touches shared data only under
        /// m_ReceiveBuffersLock.
        /// </summary>
        private void OnCompletedReceive(IAsyncResult ar)
        {
            Socket socket = null;
            StateObject state = ar.AsyncState as StateObject;

            if (null != state) socket = state.workSocket;
            int bytesRead = 0;
            try
            {
                bytesRead = socket.EndReceive(ar);
                // A zero-byte read means the peer closed; no new receive is started, and the close
                // is reported like a read error, for DoItSocketProcesser to disconnect.
                if (0 >= bytesRead)
                {
                    OnReadError("Connection is closed by the peer.");
                    return;
                }
            }
            catch (Exception ex)
            {
                OnReadError(ex.Message);
                return;
            }
            // The bytes are copied out because state.buffer is reused by the next receive started
            // below.
            byte[] buffers = new byte[bytesRead];
            Array.Copy(state.buffer, buffers, bytesRead);

            lock (m_ReceiveBuffersLock)
            {
                m_ReceiveBuffers.AddRange(buffers);
            }

            // Re-armed only after the data is stored; the error paths above return without
            // re-arming, which ends the loop.
            StartReceive(socket, state);
        }
        
        /// <summary>
        /// A frame is a 2-byte little-endian length counting the whole frame, a 4-byte
        /// little-endian packet ID and the protobuf payload. Each pass copies the shared bytes,
        /// queues every complete frame, then removes only the consumed prefix, so bytes the receive
        /// thread appends meanwhile stay for the next pass.
        /// </summary>
        IEnumerator DoItReceiveBuffers()
        {
            while (true)
            {
                bool bComplated = false;
                lock (m_ReceiveBuffersLock)
                {
                    int sizeOfReceiveBuffers = m_ReceiveBuffers.Count;
                    // Nothing is parsed until more than two bytes are buffered, enough to read a
                    // length.
                    if (2 < sizeOfReceiveBuffers) bComplated = true;
                }
                if (false == bComplated)
                {
                    yield return new WaitForFixedUpdate();
                    continue;
                }
                byte[] buffers = null;
                lock (m_ReceiveBuffersLock)
                {
                    buffers = new byte[m_ReceiveBuffers.Count];
                    m_ReceiveBuffers.CopyTo(0, buffers, 0, m_ReceiveBuffers.Count);
                }

                int completedBufferCount = 0;
                int packetSize = 0;
                do
                {
                    // Example: bytes 0x10, 0x00 give a length of 16, which is the 6-byte header
                    // plus 10 payload bytes.
                    packetSize = buffers[completedBufferCount + 0] << 0 | buffers[completedBufferCount + 1] << 8;

                    // A frame not yet fully received ends the pass; its bytes stay in
                    // m_ReceiveBuffers until more arrive.
                    if (buffers.Length - completedBufferCount < packetSize) break;
                    // The length covers its own 2 bytes plus the 4-byte packet ID, so anything
                    // under 6 cannot hold a header; parsing stops here, and this frame and all
                    // after it, which can no longer be told apart, are removed below.
                    if (2 + 4 > packetSize)
                    {
                        FirebaseAnalytics.LogEvent(FirebaseEvents.ReadBufferError, FirebaseEvents.ParamsSize, packetSize);
                        OnReadError("Received Packet Size is smaller than header");
                        completedBufferCount = buffers.Length;
                        break;
                    }

                    ReadMessageDefine readMessages = new ReadMessageDefine();
                    readMessages.Binary = new byte[packetSize];


                    try
                    {
                        Array.Copy(buffers, completedBufferCount, readMessages.Binary, 0, packetSize);
                        completedBufferCount += packetSize;
                        lock (m_ReadQueue.SyncRoot)
                        {
                            m_ReadQueue.Enqueue(readMessages);
                        }
                    }
                    catch (Exception ex)
                    {
                        OnReadError(ex.Message);
                    }

                    // Example: with 19 bytes buffered and a first frame of 16, that frame is
                    // queued and 3 bytes remain. The loop reads the next length and, if it exceeds
                    // 3, breaks at the size check and leaves those bytes.
                    if (buffers.Length - completedBufferCount < 2) break;
                } while (2 < buffers.Length - completedBufferCount);

                //// remove buffers for readed
                int sizeOfBuffers = 0;
                lock (m_ReceiveBuffersLock)
                {
                    // The receive thread only appends, so the first completedBufferCount bytes
                    // here are the same ones parsed from the snapshot.
                    m_ReceiveBuffers.RemoveRange(0, completedBufferCount);
                    sizeOfBuffers = m_ReceiveBuffers.Count;                    
                }
                yield return null;

                // Warns when 10,000 or more bytes are still waiting after a pass.
                if (10 * 1000 <= sizeOfBuffers)
                    Debug.LogWarning(string.Format("ColumbusClient, Receivebuffers is fulled. buffer size : {0}", sizeOfBuffers));
            }
        }

        private class ReadMessageDefine
        {
            public int ReadLength;
            public byte[] Binary;
        }

        /// <summary>
        /// Handlers get only the payload, with the 6-byte header already stripped.
        /// </summary>
        public delegate void OnReadMessage(byte[] message);

        /// <summary>
        /// Frames the message and appends it to m_WriteBuffers; nothing is sent here.
        /// SendMessageProcesser flushes it on a later frame while connected, and a call during an
        /// in-flight send only adds to the pending list.
        /// </summary>
        public void SendMessage(PacketID ProtocolId, IMessage message)
        {
            byte[] buffer = message.ToByteArray();

            // Example: a 10-byte payload makes a 16-byte frame whose length bytes are 0x10, 0x00.
            // The length is stored in two bytes only.
            byte[] wrapBuffer = new byte[buffer.Length + 2 + 4];
            short PacketLength = (short)wrapBuffer.Length;

            wrapBuffer[0] = (byte)((PacketLength & 0x00FF) >> 0);   // Packet Length
            wrapBuffer[1] = (byte)((PacketLength & 0xFF00) >> 8);   // Packet Length

            // The ID is written low byte first; an ID of 0x01020304 becomes 04 03 02 01.
            Int32 PacketID = (int)ProtocolId;
            wrapBuffer[2] = (byte)((PacketID & 0x000000FF) >> 0);   // Packet ID
            wrapBuffer[3] = (byte)((PacketID & 0x0000FF00) >> 8);   // Packet ID
            wrapBuffer[4] = (byte)((PacketID & 0x00FF0000) >> 16);  // Packet ID
            wrapBuffer[5] = (byte)((PacketID & -16777216) >> 24);   // Packet ID

            Array.Copy(buffer, 0, wrapBuffer, 2 + 4, buffer.Length);

            lock (m_WriteBuffersLock)
            {
                m_WriteBuffers.AddRange(wrapBuffer);
            }
        }

        /// <summary>
        /// Sends a copy of every pending byte. WriteCallback trims the list later by the count the
        /// socket reports, so bytes added after the copy or left unsent stay queued.
        /// </summary>
        private void Write(Socket socket)
        {
            byte[] buffer = null;
            lock (m_WriteBuffersLock)
            {
                try
                {
                    if (0 < m_WriteBuffers.Count)
                    {
                        buffer = new byte[m_WriteBuffers.Count];
                        m_WriteBuffers.CopyTo(0, buffer, 0, buffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat("Write Argment error : {0}", ex.Message);
                }
            }

            if (null != buffer)
            {
                // Cleared before BeginSend so SendMessageProcesser starts no other send until
                // WriteCallback finishes.
                bWriteComplated = false;
                try
                {
                    socket.BeginSend(buffer, 0, buffer.Length, 0, new AsyncCallback(WriteCallback), socket);
                }
                catch (Exception ex)
                {
                    Debug.LogError(string.Format("Write is error. Error : {0}", ex.Message));
                    OnSentError(ex.Message);
                }
            }
        }
        /// <summary>
        /// Runs on a socket callback thread. A socket found disconnected, or a failed EndSend,
        /// raises a send error that DoItSocketProcesser turns into a disconnect.
        /// </summary>
        private void WriteCallback(IAsyncResult ar)
        {
            try
            {
                Socket socket = ar.AsyncState as Socket;
                if (false == socket.Connected)
                {
                    OnSentError("socket is disconnected.");
                    return;
                }
                int bytesSent = socket.EndSend(ar);
                lock (m_WriteBuffersLock)
                {
                    m_WriteBuffers.RemoveRange(0, bytesSent);
                }

                OnSent(bytesSent);
            }
            catch (Exception ex)
            {
                OnSentError(ex.Message);
            }
            bWriteComplated = true;
        }

        /// <summary>
        /// Dispatches on the main thread, so handlers may use Unity objects. It drains the whole
        /// queue in one frame, but only while connected; frames still queued after a disconnect
        /// wait until m_IsConnected is set again.
        /// </summary>
        IEnumerator DoItPacketProc()
        {
            while (true)
            {
                if (false == m_IsConnected)
                {
                    yield return null;
                    continue;
                }

                if (m_ReadQueue.Count <= 0)
                {
                    yield return null;
                    continue;
                }

                while (0 < m_ReadQueue.Count)
                {
                    ReadMessageDefine messageData = null;
                    lock (m_ReadQueue.SyncRoot)
                    {
                        messageData = m_ReadQueue.Dequeue() as ReadMessageDefine;
                    }

                    // Reads the little-endian packet ID from bytes 2 to 5, then drops the whole
                    // 6-byte header for the handler.
                    PacketID packetId = (PacketID)(messageData.Binary[2] << 0 | messageData.Binary[3] << 8 | messageData.Binary[4] << 16 | messageData.Binary[5] << 24);
                    byte[] recvPacketBuffer = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(messageData.Binary, 6));

                    OnReadMessage readMessage = FindPackProc(packetId);
                    if (null != readMessage)
                    {
                        readMessage(recvPacketBuffer);
                    }
                    else
                    {
                        Debug.LogErrorFormat("Dont Registered method. Packet Id : " + packetId);
                    }

                }
                yield return null;
            }
        }

        /// <summary>
        /// Checks once per frame and starts a write only when bytes are pending and no earlier send
        /// is still in flight.
        /// </summary>
        IEnumerator SendMessageProcesser()
        {
            while (true)
            {
                if (false == m_IsConnected)
                {
                    yield return null;
                    continue;
                }
                int bufferCount = 0;
                lock (m_WriteBuffersLock)
                {
                    bufferCount = m_WriteBuffers.Count;
                }

                if (0 < bufferCount && bWriteComplated) Write(GetSocket());


                yield return null;
            }
        }
        /// <summary>
        /// Idles until the connection is up or has failed. A connect error disconnects with
        /// ConnectError and ends the coroutine. Otherwise it reports the first connection once,
        /// disconnects once on a lost socket or error flag, and sends heartbeats.
        /// </summary>
        IEnumerator DoItSocketProcesser()
        {
            bool bRequestDisconnect = false;
            bool bRequestConnected = false;
            bool bConnectError = false;
            float seconds = 0.0f;
            while (true)
            {
                if (false == m_IsConnected && false == m_IsConnectError)
                {
                    yield return null;
                    continue;
                }
                if (false == bRequestConnected && m_IsConnected)
                {
                    m_OnDoConnectedColumbus();
                    bRequestConnected = true;
                }
                if (false == bConnectError && m_IsConnectError)
                {
                    Debug.LogErrorFormat("Socket is not connected. Error {0}", m_ConnectErrorMessage);
                    bConnectError = true;
                    DisConnectSocket(DisconnectKind.ConnectError);
                    break;
                }
                // Uses unscaled time, so Time.timeScale does not change the heartbeat interval.
                seconds += Time.unscaledDeltaTime;
                if (false == bRequestDisconnect)
                {
                    // && binds tighter than ||, so this fires when an existing socket reports not
                    // connected, or whenever an error flag is set.
                    if (null != m_Socket && false == m_Socket.Connected || m_IsDisconnected)
                    {
                        Debug.LogFormat("Socket is disconnected : {0}, IsDisconnected : {1}", m_DisconnectMessage, m_IsDisconnected);
                        DisConnectSocket(IsCompleted ? DisconnectKind.Completed : DisconnectKind.Abort);
                        bRequestDisconnect = true;
                    }

                    Socket curSocket = m_Socket;
                    // Every 3 seconds of unscaled time while the socket is connected, a heartbeat
                    // carrying the current Unix time in seconds is queued, and the counter
                    // restarts.
                    if (null != curSocket && true == curSocket.Connected && 3.0f <= seconds)
                    {
                        HeartBeatMessage message = new HeartBeatMessage();
                        message.CurrentDateTimeSeconds = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        SendMessage(PacketID.HeartBeat, message);
                        seconds = 0.0f;
                    }
                }
                yield return null;
            }
        }
    }
}
