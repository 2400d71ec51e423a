using GALVETIX.Lock;
using BelneLin.Properties;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BelneLin.Network.Audio
{
    /// <summary>
    /// Menedżer portów TPC i UDP dla kanałów audio RTP
    /// </summary>
    public static class RTPSocketManager
    {
        /// <summary>
        /// Opisuje wykorzystane porty TCP i ich czas ostatniego zwolnienia
        /// </summary>
        private static SortedList<int, DateTimeEx> m_usedPortsTcp = new SortedList<int, DateTimeEx>();
        /// <summary>
        /// Opisuje wykorzystane porty UDP i ich czas ostatniego zwolnienia
        /// </summary>
        private static SortedList<int, DateTimeEx> m_usedPortsUdp = new SortedList<int, DateTimeEx>();
        /// <summary>
        /// Maksymalna ilość portów w silniku audio RTP
        /// </summary>
        public const int C_MAX_PORT_COUNT = 10000;
        private static object m_syncRoot = new object();

        private static int m_startPort = 4022;
        /// <summary>
        /// Pierwszy port wykorzystywany przez maszynę stanu sterującą portami
        /// </summary>
        public static int StartPort
        {
            get { return m_startPort; }
            set { m_startPort = Math.Min(Math.Max(value, 0), 0xFFFF); }
        }
        private static int m_stopPort = 0;
        /// <summary>
        /// Ostatni port wykorzystywany przez maszynę stanu sterującą portami
        /// </summary>
        public static int StopPort
        {
            // When StopPort is unset (0), the range is StartPort plus C_MAX_PORT_COUNT, capped at
            // 65535, e.g. 4022 + 10000 = 14022. An explicit value is kept at least StartPort + 1.
            get { return m_stopPort == 0 ? Math.Min(StartPort + C_MAX_PORT_COUNT, 65535) : Math.Min(Math.Max(m_stopPort, StartPort + 1), 0xFFFF); }
            set
            {
                // A stop value at or below StartPort is treated as unset. The getter re-clamps
                // later anyway, in case StartPort changes afterwards.
                if (value <= StartPort)
                    m_stopPort = Math.Min(StartPort + C_MAX_PORT_COUNT, 65535);
                else
                    m_stopPort = Math.Min(value, 65535);
            }
        }

        /// <summary>
        /// Pobiera kolejne wolne gniazdo TCP
        /// </summary>
        /// <param name="localAddress"></param>
        /// <param name="startPort">Wymagany numer portu lub 0 - użyj zakresu konfigurowalnego w ustawieniach. Po uzyskaniu gniazda ustawiana jest wartość EndPoint dla tego gniazda</param>
        /// <param name="evenPort">Parzystość uzyskiwanego gniazda.</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static Socket NextTCPSocket(IPAddress localAddress, int startPort = 0, bool? evenPort = null)
        {
            int maxport;

            if (startPort <= 0)
            {
                startPort = StartPort;
                maxport = StopPort;
            }
            else
            {
                startPort = Math.Min(Math.Max(startPort, 0), 0xFFFF);
                // With an explicit start port, the search covers at most C_MAX_PORT_COUNT ports
                // above it, e.g. 60000 gives 60000..65535.
                maxport = Math.Min(startPort + C_MAX_PORT_COUNT, 0xFFFF);
            }

            Socket mySocket = new Socket(localAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // ExclusiveAddressUse makes Bind fail on a port held by another socket, so the
                // port is not silently shared.
                mySocket.ExclusiveAddressUse = true;
                //!!! W tym locku następuje ustawienie wartości LocalEndPoint oraz jeszcze m_usedPortsTcp[port] = DateTimeEx.MinValue;>.
                // Celem locka jest uniknięcie sytuacji wystąpienia wyjątku AddressAlreadyInUse lub automatycznego dobrania innego portu!
                using (LockManager.LockItem lci = LockManager.Lock(m_usedPortsTcp))
                {
                    // Two passes: the first honours the remembered busy and cooling-down ports,
                    // the second runs after pruning that memory against what the OS reports. If
                    // both passes fail, the map is cleared and an exception is raised.
                    for (int nr = 0; nr < 2; nr++)
                    {
                        for (int port = startPort; port <= maxport; port++)
                        {
                            // Entries are skipped while bound (MinValue) or within 5 minutes of
                            // their stamp. A port whose bind failed is stamped one day ahead, so
                            // the difference is negative and it stays skipped until the map is
                            // pruned or cleared.
                            if (
                                m_usedPortsTcp.TryGetValue(port, out DateTimeEx lastfree) &&
                                (lastfree == DateTimeEx.MinValue || (DateTimeEx.Now - lastfree).TotalMinutes < 5)
                                )
                                continue;

                            if(!evenPort.HasValue || (evenPort.Value && port % 2 == 0) || (!evenPort.Value && port % 2 == 1))
                            {
                                IPEndPoint ep = new IPEndPoint(localAddress, port);
                                try
                                {
                                    // Bind and the MinValue mark happen under the same lock, so
                                    // two callers cannot pick the same port between the check and
                                    // the bind.
                                    mySocket.Bind(ep);
                                    m_usedPortsTcp[port] = DateTimeEx.MinValue;
                                    return mySocket;
                                }
                                catch
                                {
                                    // Any failure to bind bars the port for a day. The same socket
                                    // object is reused for the next candidate.
                                    m_usedPortsTcp[port] = DateTimeEx.Now.AddDays(1); //na jakiś czas tabuizujemy port, bo jest zajęty
                                }
                            }
                        }

                        if (nr == 0)
                        {
                            try
                            {
                                HashSet<int> occupied = new HashSet<int>();
                                occupied.UnionWith(from ep in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners() select ep.Port);
                                occupied.UnionWith(from ep in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections() select ep.LocalEndPoint.Port);

                                // Pruning drops every remembered port the OS no longer reports as
                                // listening or connected, including recently released ones, so the
                                // second pass may reuse them. If the OS query fails, the whole map
                                // is dropped instead.
                                foreach (int port in m_usedPortsTcp.Keys.ToArray())
                                {
                                    if (!occupied.Contains(port))
                                        m_usedPortsTcp.Remove(port);
                                }
                            }
                            catch
                            {
                                m_usedPortsTcp.Clear();
                            }
                        }
                    }
                    //próbujemy raz jeszcze z pełną listą portów, najwyżej wciągniemy do użytku coś co jest niewykorzystane:
                    m_usedPortsTcp.Clear();
                    throw new Exception(Resources.Info_VoIP_CannotOpenPort);
                }
            }
            catch
            {
                // On any failure, including the final "cannot open" exception, the socket is
                // closed and the exception is passed on, so the caller never receives an unbound
                // socket.
                try { mySocket?.Close(); } catch { }
                try { mySocket?.Dispose(); } catch { }
                throw;
            }
        }

        /// <summary>
        /// Zwalnia wykorzystywany wcześniej port TCP
        /// </summary>
        /// <param name="port"></param>
        public static void ReleaseTCPPort(int port)
        {
            // Port 0 means nothing was bound, so there is nothing to mark.
            if (port == 0)
                return;

            using (LockManager.LockItem lci = LockManager.Lock(m_usedPortsTcp))
                m_usedPortsTcp[port] = DateTimeEx.Now;
        }

        /// <summary>
        /// Wykorzystuje udp client z określonym portem
        /// </summary>
        /// <param name="localAddress"></param>
        /// <param name="localPort"></param>
        /// <exception cref="Exception"></exception>
        public static UdpClient OpenUDPSocket(IPAddress localAddress, int localPort)
        {
            UdpClient mySocket = new UdpClient();
            try
            {
                IpHelper.ConfigureUdpSocket(mySocket.Client);
                //!!! W tym locku następuje ustawienie wartości LocalEndPoint oraz jeszcze m_usedPortsUdp[port] = DateTimeEx.MinValue;
                // Celem locka jest uniknięcie sytuacji wystąpienia wyjątku AddressAlreadyInUse lub automatycznego dobrania innego portu!
                using (LockManager.LockItem lci = LockManager.Lock(m_usedPortsUdp))
                {
                    // The caller picks the exact port, and a bind failure goes straight to the
                    // caller. This marks the port busy but does no range or parity check.
                    mySocket.Client.Bind(new IPEndPoint(localAddress, localPort));
                    m_usedPortsUdp[localPort] = DateTimeEx.MinValue;
                }
                return mySocket;
            }
            catch
            {
                try { mySocket?.Close(); } catch { }
                try { mySocket?.Dispose(); } catch { }
                throw;
            }
        }

        /// <summary>
        /// Pobiera kolejne gniazdo UDP z wykorzystaniem StartPort - StopPort.
        /// </summary>
        /// <param name="localAddress"></param>
        /// <param name="startPort">Wymagany numer portu lub 0 - użyj zakresu konfigurowalnego w ustawieniach. Po uzyskaniu gniazda ustawiana jest wartość LocalEndPoint dla tego gniazda</param>
        /// <param name="evenPort">Parzystość uzyskiwanego gniazda.</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static UdpClient NextUDPSocket(IPAddress localAddress, int startPort = 0, bool? evenPort = null)
        {
            int maxport;

            if (startPort <= 0)
            {
                startPort = StartPort;
                maxport = StopPort;
            }
            else
            {
                startPort = Math.Min(Math.Max(startPort, 0), 0xFFFF);
                maxport = Math.Min(startPort + C_MAX_PORT_COUNT, 0xFFFF);
            }

            UdpClient mySocket = new UdpClient(localAddress.AddressFamily);
            try
            {
                IpHelper.ConfigureUdpSocket(mySocket.Client);

                // The snapshot of UDP listeners is taken once, before the lock. If the OS query
                // fails, the set stays empty and only Bind decides.
                HashSet<int> occupied = new HashSet<int>();
                try
                {
                    occupied.UnionWith(from ep in IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners() select ep.Port);
                }
                catch { }

                //używamy m_usedPortsUdp, sprawdzenie wszystkich aktywnych połączeń trwa zbyt długo (w najgorszym przypadku 
                // 10000 x Socket.Bind()) to nie tylko 10 sek, ale w przypadku zbyt wielu aktywnych połączeń to 
                // mogą to być minuty!
                //używamy m_usedPortsUdp pod blokadą - wykluczamy w ten sposób sytuację, że udp client nie zostanie
                // odnotowany na liście

                using (LockManager.LockItem lci = LockManager.Lock(m_usedPortsUdp))
                {
                    //pierwsza próba z kolekcją zawierającą porty używane, druga z pełną lista łącznie z otwartymi portami - dla pierwszej
                    // próby port szybko jest eliminowany - wiemy że jest używany
                    for (int nr = 0; nr < 2; nr++)
                    {
                        for (int port = startPort; port <= maxport; port++)
                        {
                            if (m_usedPortsUdp.TryGetValue(port, out DateTimeEx lastfree))
                            {
                                //port używany - nie próbujemy go otwierać
                                if (lastfree == DateTimeEx.MinValue)
                                    continue;
                                //port ostatnio zwolniony - nie używamy go - w przypadku konieczności zwolnienia to zostanie zrobione w drugiej częsci algorytmu
                                if ((DateTimeEx.Now - lastfree).TotalSeconds < 30)
                                    continue;
                            }

                            if(!evenPort.HasValue || (evenPort.Value && port % 2 == 0) || (!evenPort.Value && port % 2 == 1))
                            {
                                //jeżeli port jest zajęty to eliminujemy go bez otwierania
                                if (occupied.Contains(port))
                                {
                                    //zapamiętujemy że port był niedostępny i wykluczamy go na okres największego możliwego czasu trwania transmisji
                                    m_usedPortsUdp[port] = DateTimeEx.Now.AddHours(1);
                                    continue;
                                }

                                IPEndPoint ep = new IPEndPoint(localAddress, port);
                                try
                                {
                                    mySocket.Client.Bind(ep);
                                    m_usedPortsUdp[port] = DateTimeEx.MinValue;
                                    return mySocket;
                                }
                                catch (SocketException ex)
                                {
                                    //zapamiętujemy że port był niedostępny i wykluczamy go na okres największego możliwego czasu trwania transmisji
                                    if (ex.SocketErrorCode == SocketError.AddressAlreadyInUse)
                                    {
                                        m_usedPortsUdp[port] = DateTimeEx.Now.AddDays(1); //na jakiś czas tabuizujemy port, bo jest zajęty
                                        continue; //sprawdź drugi ewentualnie
                                    }
                                    else
                                    {
                                        //zapamiętujemy że tego typu port został wykorzystany, no nie wiemy na jaki okres go tabuizować
                                        m_usedPortsUdp[port] = DateTimeEx.Now;
                                        throw;  //wszelkie inne błędy są zgłaszane raczej wyjściem na zewnątrz
                                    }
                                }
                                catch
                                {
                                    //zapamiętujemy że ten port jest potencjalnie niedostępny
                                    m_usedPortsUdp[port] = DateTimeEx.Now;
                                    throw;  //wszelkie inne błędy są zgłaszane raczej wyjściem na zewnątrz
                                }
                            }
                        }

                        if (nr == 0)
                        {
                            try
                            {
                                // The pruning test uses only the listener snapshot taken before
                                // the lock, not a fresh one.
                                foreach (int port in m_usedPortsUdp.Keys.ToArray())
                                {
                                    if (!occupied.Contains(port))
                                        m_usedPortsUdp.Remove(port);
                                }
                            }
                            catch
                            {
                                m_usedPortsUdp.Clear();
                            }
                        }
                    }
                    //próbujemy raz jeszcze z pełną listą portów, najwyżej wciągniemy do użytku coś co jest niewykorzystane:
                    m_usedPortsUdp.Clear();
                    throw new Exception(Resources.Info_VoIP_CannotOpenPort);
                }
            }
            catch
            {
                try { mySocket?.Close(); } catch { }
                try { mySocket?.Dispose(); } catch { }
                throw;
            }
        }

        /// <summary>
        /// Binds an even port and the next odd port (port, port + 1) on two separate clients. Both
        /// out values stay null unless the pair succeeds, and on any exception both clients are
        /// closed.
        /// </summary>
        public static void NextUDPSocketPair(IPAddress localAddress, out UdpClient clientEven, out UdpClient clientOdd, int startPort = 0)
        {
            clientEven = null;
            clientOdd = null;
            int maxport;

            if (startPort <= 0)
            {
                startPort = StartPort;
                maxport = StopPort;
            }
            else
            {
                startPort = Math.Min(Math.Max(startPort, 0), 0xFFFF);
                maxport = Math.Min(startPort + C_MAX_PORT_COUNT, 0xFFFF);
            }

            UdpClient mySocketEven = new UdpClient(localAddress.AddressFamily);
            UdpClient mySocketOdd = new UdpClient(localAddress.AddressFamily);
            try
            {
                IpHelper.ConfigureUdpSocket(mySocketEven.Client);
                IpHelper.ConfigureUdpSocket(mySocketOdd.Client);

                HashSet<int> occupied = new HashSet<int>();
                try
                {
                    occupied.UnionWith(from ep in IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners() select ep.Port);
                }
                catch { }

                //używamy m_usedPortsUdp, sprawdzenie wszystkich aktywnych połączeń trwa zbyt długo (w najgorszym przypadku 
                // 10000 x Socket.Bind()) to nie tylko 10 sek, ale w przypadku zbyt wielu aktywnych połączeń to 
                // mogą to być minuty!
                //używamy m_usedPortsUdp pod blokadą - wykluczamy w ten sposób sytuację, że udp client nie zostanie
                // odnotowany na liście

                using (LockManager.LockItem lci = LockManager.Lock(m_usedPortsUdp))
                {
                    //pierwsza próba z kolekcją zawierającą porty używane, druga z pełną lista łącznie z otwartymi portami - dla pierwszej
                    // próby port szybko jest eliminowany - wiemy że jest używany
                    for (int nr = 0; nr < 2; nr++)
                    {
                        for (int port = startPort; port <= maxport; port++)
                        {
                            // Only even ports start a pair, and both halves must pass the busy,
                            // cooldown and occupied checks before any Bind.
                            if (port % 2 != 0)
                                continue;

                            if (m_usedPortsUdp.TryGetValue(port, out DateTimeEx lastfree))
                            {
                                //port używany - nie próbujemy go otwierać
                                if (lastfree == DateTimeEx.MinValue)
                                    continue;
                                //port ostatnio zwolniony - nie używamy go - w przypadku konieczności zwolnienia to zostanie zrobione w drugiej częsci algorytmu
                                if ((DateTimeEx.Now - lastfree).TotalSeconds < 30)
                                    continue;
                            }
                            if (m_usedPortsUdp.TryGetValue(port + 1, out DateTimeEx lastfree2))
                            {
                                //port używany - nie próbujemy go otwierać
                                if (lastfree2 == DateTimeEx.MinValue)
                                    continue;
                                //port ostatnio zwolniony - nie używamy go - w przypadku konieczności zwolnienia to zostanie zrobione w drugiej częsci algorytmu
                                if ((DateTimeEx.Now - lastfree2).TotalSeconds < 30)
                                    continue;
                            }

                            //jeżeli port jest zajęty to eliminujemy go bez otwierania
                            if (occupied.Contains(port))
                            {
                                //zapamiętujemy że port był niedostępny i wykluczamy go na okres największego możliwego czasu trwania transmisji
                                m_usedPortsUdp[port] = DateTimeEx.Now.AddHours(1);
                                continue;
                            }
                            if (occupied.Contains(port + 1))
                            {
                                //zapamiętujemy że port był niedostępny i wykluczamy go na okres największego możliwego czasu trwania transmisji
                                m_usedPortsUdp[port + 1] = DateTimeEx.Now.AddHours(1);
                                continue;
                            }

                            IPEndPoint ep = new IPEndPoint(localAddress, port);
                            try
                            {
                                mySocketEven.Client.Bind(ep);
                                m_usedPortsUdp[port] = DateTimeEx.MinValue;
                            }
                            catch (SocketException ex)
                            {
                                //zapamiętujemy że port był niedostępny i wykluczamy go na okres największego możliwego czasu trwania transmisji
                                if (ex.SocketErrorCode == SocketError.AddressAlreadyInUse)
                                {
                                    m_usedPortsUdp[port] = DateTimeEx.Now.AddDays(1); //na jakiś czas tabuizujemy port, bo jest zajęty
                                    continue; //sprawdź drugi ewentualnie
                                }
                                else
                                {
                                    //zapamiętujemy że tego typu port został wykorzystany, no nie wiemy na jaki okres go tabuizować
                                    m_usedPortsUdp[port] = DateTimeEx.Now;
                                    throw;  //wszelkie inne błędy są zgłaszane raczej wyjściem na zewnątrz
                                }
                            }
                            catch
                            {
                                //zapamiętujemy że ten port jest potencjalnie niedostępny
                                m_usedPortsUdp[port] = DateTimeEx.Now;
                                throw;  //wszelkie inne błędy są zgłaszane raczej wyjściem na zewnątrz
                            }
                            // The odd port is bound only after the even one has succeeded.
                            ep = new IPEndPoint(localAddress, port + 1);
                            try
                            {
                                mySocketOdd.Client.Bind(ep);
                                m_usedPortsUdp[port + 1] = DateTimeEx.MinValue;
                            }
                            catch (SocketException ex)
                            {
                                //zapamiętujemy że port był niedostępny i wykluczamy go na okres największego możliwego czasu trwania transmisji
                                if (ex.SocketErrorCode == SocketError.AddressAlreadyInUse)
                                {
                                    m_usedPortsUdp[port + 1] = DateTimeEx.Now.AddDays(1); //na jakiś czas tabuizujemy port, bo jest zajęty
                                    // If the odd port is in use, the even port is released and
                                    // mySocketEven is replaced by a fresh, unbound client before
                                    // the loop moves on.
                                    m_usedPortsUdp[port] = DateTimeEx.Now;
                                    mySocketEven.Close();
                                    mySocketEven = new UdpClient(localAddress.AddressFamily);
                                    IpHelper.ConfigureUdpSocket(mySocketEven.Client);
                                    continue; //sprawdź drugi ewentualnie
                                }
                                else
                                {
                                    //zapamiętujemy że tego typu port został wykorzystany, no nie wiemy na jaki okres go tabuizować
                                    m_usedPortsUdp[port + 1] = DateTimeEx.Now;
                                    throw;  //wszelkie inne błędy są zgłaszane raczej wyjściem na zewnątrz
                                }
                            }
                            catch
                            {
                                //zapamiętujemy że ten port jest potencjalnie niedostępny
                                m_usedPortsUdp[port + 1] = DateTimeEx.Now;
                                throw;  //wszelkie inne błędy są zgłaszane raczej wyjściem na zewnątrz
                            }
                            clientEven = mySocketEven;
                            clientOdd = mySocketOdd;
                            return;
                        }

                        if (nr == 0)
                        {
                            try
                            {
                                foreach (int port in m_usedPortsUdp.Keys.ToArray())
                                {
                                    if (!occupied.Contains(port))
                                        m_usedPortsUdp.Remove(port);
                                }
                            }
                            catch
                            {
                                m_usedPortsUdp.Clear();
                            }
                        }
                    }
                    //próbujemy raz jeszcze z pełną listą portów, najwyżej wciągniemy do użytku coś co jest niewykorzystane:
                    m_usedPortsUdp.Clear();
                    throw new Exception(Resources.Info_VoIP_CannotOpenPort);
                }
            }
            catch
            {
                try { mySocketEven?.Close(); } catch { }
                try { mySocketEven?.Dispose(); } catch { }
                try { mySocketOdd?.Close(); } catch { }
                try { mySocketOdd?.Dispose(); } catch { }
                throw;
            }
        }

        /// <summary>
        /// Blokada stosowana tylko dla zadań NextUDPPort
        /// </summary>
        private static readonly Dictionary<int, DateTimeEx> m_reservedUdpPorts = new Dictionary<int, DateTimeEx>();

        /// <summary>
        /// Pobiera kolejny wolny port UDP
        /// </summary>
        /// <param name="startPort">Wymagany numer portu lub 0 - użyj zakresu konfigurowalnego w ustawieniach.</param>
        /// <param name="evenPort">Parzystość uzyskiwanego gniazda.</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static int NextUDPPort(int startPort = 0, bool? evenPort = null)
        {
            int maxport;

            if (startPort <= 0)
            {
                startPort = StartPort;
                maxport = StopPort;
            }
            else
            {
                startPort = Math.Min(Math.Max(startPort, 0), 0xFFFF);
                maxport = Math.Min(startPort + C_MAX_PORT_COUNT, 0xFFFF);
            }


            using (LockManager.LockItem lci = LockManager.Lock(m_syncRoot))
            {
                // Drops reservations older than 30 seconds. Iterating by index from the end lets
                // entries be removed while looping.
                for (int ix = m_reservedUdpPorts.Count - 1; ix >= 0; ix--)
                {
                    KeyValuePair<int, DateTimeEx> pair = m_reservedUdpPorts.ElementAt(ix);
                    if (DateTimeEx.Now - pair.Value > TimeSpan.FromSeconds(30))
                        m_reservedUdpPorts.Remove(pair.Key);
                }

                List<int> allOpened = new List<int>();
                // Unlike the socket methods, a failure of the OS query is not caught here and
                // propagates.
                allOpened.AddRange(from ep in IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners() select ep.Port);
                allOpened.AddRange(m_reservedUdpPorts.Keys);
                for (int port = startPort; port <= maxport; port++)
                {
                    if (!evenPort.HasValue || (evenPort.Value && port % 2 == 0) || (!evenPort.Value && port % 2 == 1))
                    {
                        // A port is free if no UDP listener has it and no live reservation holds
                        // it. m_usedPortsUdp is not consulted.
                        if (!allOpened.Any(p => p == port))
                        {
                            // Reserving the port for 30 seconds keeps parallel callers from
                            // getting the same number before it is bound.
                            m_reservedUdpPorts[port] = DateTimeEx.Now;
                            return port;
                        }
                    }
                }

                throw new Exception("Cannot open UDP port");
            }
        }

        /// <summary>
        /// Zwalnia zajęty port
        /// </summary>
        /// <param name="port"></param>
        public static void ReleaseUDPPort(int port)
        {
            if (port == 0)
                return;

            using (LockManager.LockItem lci = LockManager.Lock(m_usedPortsUdp))
                m_usedPortsUdp[port] = DateTimeEx.Now;
        }
    }
}
