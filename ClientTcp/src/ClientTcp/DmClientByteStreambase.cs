/*
 * Wraps one DmClient as a Unity component that connects in byte-message mode and exposes connect,
 * close and message events to subclasses through the virtual *Pass methods. startClient installs
 * this class's private callbacks and starts connecting. Each frame, Update drives the client's
 * close and byte-stream message handling and runs any pending reconnect. needReconnect only sets a
 * flag, and the reconnect uses the address and port saved by startClient.
 */
using System.Net;


using UnityEngine;

namespace ClientTcp
{
    public class DmClientByteStreamBase : MonoBehaviour
    {
        /// <summary>
        /// One client per component, created with it; later startClient calls reuse this instance
        /// rather than replacing it.
        /// </summary>
        private DmClient m_clientSocket = new DmClient();
        private int m_port;

        private string m_ipAddress;
        /// <summary>
        /// Set by needReconnect and cleared only when reconnectProcess actually starts a new
        /// connection.
        /// </summary>
        private bool m_isNeedReconnect = false;

        private const float sm_waitForReconnectSec = 1.0f;
        /// <summary>
        /// Unscaled seconds since the last reconnect check, reset to zero each time it passes
        /// sm_waitForReconnectSec.
        /// </summary>
        private float m_waitForReconnectAccumSec;

        

        /// <summary>
        /// Does nothing while already connected, so the address and port are stored only when a
        /// connection attempt is started; reconnectProcess reuses them.
        /// </summary>
        public void startClient(string ipAddress, int port)
        {
            if(!m_clientSocket.isConnected())
            {

                m_clientSocket.m_msgSendMode = DmClient.MsgSendMode.e_byteMsg;
                m_clientSocket.setNetEventCallbackFunc_ByteStream(onConnect, onClose, msgProcess);
                m_clientSocket.setSocketInfo(ipAddress, port);
                m_clientSocket.startConnect();

                m_port = port;
                m_ipAddress = ipAddress;
            }
        }
        public void stopClient()
        {
            if(m_clientSocket.isConnected())
            {

                m_clientSocket.closeConnect();
            }
        }
        public virtual void sendMsg(byte[] msg, short typeID)
        {
            m_clientSocket.appendSendMsgBytes(msg, typeID);      
        }
       
        public bool isConnected()
        {
            return m_clientSocket.isConnected();
        }

        /// <summary>
        /// The attempt happens later, in Update, after more than sm_waitForReconnectSec of unscaled
        /// time.
        /// </summary>
        public void needReconnect()
        {
            m_isNeedReconnect = true;
        }

        /// <summary>
        /// Returns null until a startClient call has started connecting.
        /// </summary>
        public string getConnectedIpAddress()
        {
            return m_ipAddress;
        }
        public int getConnectedPort()
        {
            return m_port;
        }
        public EndPoint getRemoteEndPoint()
        {
            return m_clientSocket.getRemoteEndPoint();
        }
        public long getIdentity()
        {
            return m_clientSocket.getIdentity();
        }
        virtual protected void onConnectPass()
        {
            //to override this function
        }
        virtual protected void onClosePass()
        {
            //to override this function
        }
        virtual protected void msgProcessPass(MsgTypeByteStream msgBs)
        {
            //to override this function
        }

       
        /// <summary>
        /// At 60 frames per second each frame adds about 0.0167 seconds, so the check fires on
        /// about the 61st frame. If the socket is still connected then, the flag stays set and the
        /// timer restarts, so it checks again a second later.
        /// </summary>
        void reconnectProcess()
        {
            if(m_isNeedReconnect)
            {
                m_waitForReconnectAccumSec += Time.unscaledDeltaTime;
                if(m_waitForReconnectAccumSec > sm_waitForReconnectSec)
                {
                    m_waitForReconnectAccumSec = 0.0f;

                    if(!m_clientSocket.isConnected())
                    {
                        m_clientSocket.setSocketInfo(m_ipAddress, m_port);   
                        m_clientSocket.startConnect();
                        m_isNeedReconnect = false;
                    }
                }
            }
        }

        /// <summary>
        /// Null messages are logged and dropped, so msgProcessPass never receives null.
        /// </summary>
        void msgProcess(MsgTypeByteStream msgBs)
        {
            if(msgBs == null)
            {
              
                DebugLog_AllPlatform.DebugLog.Log("msgBs == null");
                return;
            }

            msgProcessPass(msgBs);
        }
        
        void onConnect()
        {
            onConnectPass();
        }

        void onClose()
        {
            onClosePass();
        }
        virtual protected void Start()
        {
        }
        
        /// <summary>
        /// Subclasses overriding Update must call this base method, or the client is no longer
        /// driven and reconnects never happen.
        /// </summary>
        virtual protected void Update()
        {
            
            m_clientSocket.closeUpdate();
            reconnectProcess();
            m_clientSocket.msgUpdate_ByteStream();
        }

        /// <summary>
        /// Closes the connection when the component is destroyed; does nothing if not connected.
        /// </summary>
        virtual protected void OnDestroy()
        {
            stopClient();
        }


        
    }
}
