// Stands in for the Unity engine: legacy networking; no transport, calls for other peers are printed.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }

    public enum RPCMode { Server = 0, Others = 1, All = 2 }

    public struct NetworkPlayer
    {
        readonly int id;
        public NetworkPlayer(int id) { this.id = id; }
        /// <summary>
        /// A fixed value derived from the id, so id 3 gives 25003, not a port taken from a real
        /// connection as in Unity.
        /// </summary>
        public int port { get { return 25000 + id; } }
        public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.id == rhs.id; }
        public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.id != rhs.id; }
        public override bool Equals(object other) { return other is NetworkPlayer p && p.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return id.ToString(CultureInfo.InvariantCulture); }
    }

    public static class Network
    {
        /// <summary>
        /// These can be set freely here, while Unity exposes them read-only from the live
        /// connection state.
        /// </summary>
        public static NetworkPlayer player { get; set; }
        public static bool isServer { get; set; }
        public static NetworkPlayer[] connections { get; set; } = new NetworkPlayer[0];

        internal static void ResetState() { player = new NetworkPlayer(0); isServer = false; connections = new NetworkPlayer[0]; }

        public static void Disconnect()
        {
            isServer = false;
            connections = new NetworkPlayer[0];
            UnityHost.Broadcast("OnDisconnectedFromServer");
        }
    }

    public class NetworkView : Behaviour
    {
        /// <summary>
        /// Calls meant for other peers are only printed and never delivered, and only calls this
        /// peer should run itself are invoked locally, whereas Unity's legacy networking sends them
        /// to the connected peers.
        /// </summary>
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            bool local = mode == RPCMode.All || (mode == RPCMode.Server && Network.isServer);
            Send(name, local, mode, args);
        }
        public void RPC(string name, NetworkPlayer target, params object[] args) { Send(name, target == Network.player, target, args); }

        void Send(string name, bool local, object receivers, object[] args)
        {
            args = args ?? new object[] { null };
            if (receivers is RPCMode.All)
                UnityHost.PrintSent(name, RPCMode.Others, args);
            if (!local)
            {
                UnityHost.PrintSent(name, receivers, args);
                return;
            }
            bool found = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = UnityHost.Fitting(mb.GetType(), name, args).FirstOrDefault(IsRpc);
                if (m == null) continue;
                found = true;
                UnityHost.Run(m, mb, args);
            }
            if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
        }

        static bool IsRpc(MethodInfo m)
        {
            return m.GetCustomAttributes(true).Any(a => a is RPC || a.GetType().Name == "PunRPC");
        }
    }
}
