// Stands in for the Unity engine (part 10: legacy networking; no transport, calls for other peers are printed).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }

    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
    public enum NetworkConnectionError
    {
        NoError = 0, RSAPublicKeyMismatch = 21, InvalidPassword = 23, ConnectionFailed = 15, TooManyConnectedPlayers = 18,
        ConnectionBanned = 22, AlreadyConnectedToServer = 16, AlreadyConnectedToAnotherServer = -1, CreateSocketOrThreadFailure = -2,
        IncorrectParameters = -3, EmptyConnectTarget = -4, InternalDirectConnectFailed = -5, NATTargetNotConnected = 69,
        NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
    }

    public struct NetworkPlayer
    {
        readonly int id;
        public NetworkPlayer(int id) { this.id = id; }
        public int port { get { return 25000 + id; } }
        public string ipAddress { get { return "127.0.0.1"; } }
        public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.id == rhs.id; }
        public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.id != rhs.id; }
        public override bool Equals(object other) { return other is NetworkPlayer p && p.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return id.ToString(CultureInfo.InvariantCulture); }
    }

    public struct NetworkMessageInfo
    {
        public NetworkPlayer sender { get; internal set; }
        public double timestamp { get; internal set; }
    }

    public class Network
    {
        public static NetworkPlayer player { get; set; }
        public static bool isServer { get; set; }
        public static bool isClient { get; set; }
        public static NetworkPlayer[] connections { get; set; } = new NetworkPlayer[0];

        internal static void ResetState() { player = new NetworkPlayer(0); isServer = isClient = false; connections = new NetworkPlayer[0]; }

        public static NetworkConnectionError Connect(string IP, int remotePort)
        {
            Console.Out.WriteLine("Network.Connect " + IP + ":" + remotePort);
            return NetworkConnectionError.NoError;
        }
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            Console.Out.WriteLine("Network.InitializeServer " + connections + " " + listenPort + " " + useNat);
            isServer = true;
            return NetworkConnectionError.NoError;
        }
        public static void Disconnect() { Disconnect(200); }
        public static void Disconnect(int timeout)
        {
            isServer = isClient = false;
            connections = new NetworkPlayer[0];
            UnityHost.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }
    }

    public class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            bool local = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
            Send(name, local, mode.ToString(), args);
        }
        public void RPC(string name, NetworkPlayer target, params object[] args) { Send(name, target == Network.player, target.ToString(), args); }

        void Send(string name, bool local, string receivers, object[] args)
        {
            args = args ?? new object[] { null };
            if (!local)
            {
                Console.Out.WriteLine("RPC sent: " + name + " to " + receivers + " (" + string.Join(", ", args.Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
                return;
            }
            var info = new NetworkMessageInfo { sender = Network.player, timestamp = Time.time };
            bool found = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = UnityHost.FindFitting(mb.GetType(), name, args, typeof(NetworkMessageInfo), IsRpc);
                if (m == null) continue;
                found = true;
                UnityHost.Run(m, mb, m.GetParameters().Length > args.Length ? args.Append(info).ToArray() : args);
            }
            if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
        }

        static bool IsRpc(MethodInfo m)
        {
            return m.GetCustomAttributes(true).Any(a => a.GetType().Name is "RPC" or "PunRPC" or "RPCAttribute" or "PunRPCAttribute");
        }
    }
}
