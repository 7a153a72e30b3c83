/*
 * Hosts the TCP API. A background thread accepts connections on the given port and adds them to a
 * shared client list, and CallTabDupeEvent writes one ASCII line to each listed client. Both sides
 * lock the list, and any client whose write throws is closed and removed.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ZalleDor
{
    public class N3FJPTCP
    {
        private static List<TcpClient> Clients = new List<TcpClient>();

        //the TCP API server: accepts clients in the background and keeps them
        public static void StartServer(int Port)
        {
            TcpListener Listener = new TcpListener(IPAddress.Any, Port);
            Listener.Start();

            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient c = Listener.AcceptTcpClient();
                    lock (Clients)
                    {
                        Clients.Add(c);
                    }
                }
            });
            // Makes this endless accept loop a background thread, so it does not keep the process
            // alive after the form closes.
            t.IsBackground = true;
            t.Start();
        }

        public static void CallTabDupeEvent(string Call, string DupeStr)
        {
            byte[] b = Encoding.ASCII.GetBytes("<CMD><CALLTABDUPEEVENT><CALL>" + Call + "</CALL><VALUE>" + DupeStr + "</VALUE></CMD>\r\n");

            lock (Clients)
            {
                // Iterates over a copy because failed clients are removed from the list inside the
                // loop.
                foreach (TcpClient c in Clients.ToArray())
                {
                    try
                    {
                        c.GetStream().Write(b, 0, b.Length);
                    }
                    catch
                    {
                        c.Close();
                        Clients.Remove(c);
                    }
                }
            }
        }
    }
}
