// Plain stand-in for the game's own server (not rebuilt): it keeps the operations the client sent, in order,
// and delivers to the connected client the events and statuses that the host's operator or a test gives it.
// It decides nothing by itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ExitGames.Client.Photon;

namespace ServerStandIn
{
	public static class GameServer
	{
		public class Operation
		{
			public readonly byte Code;
			public readonly Dictionary<byte, object> Parameters;
			public readonly bool Reliable, Encrypted;
			public Operation(byte code, Dictionary<byte, object> parameters, bool reliable, bool encrypted)
			{
				Code = code;
				Parameters = parameters == null ? new Dictionary<byte, object>() : new Dictionary<byte, object>(parameters);
				Reliable = reliable;
				Encrypted = encrypted;
			}
			public override string ToString()
			{
				StringBuilder s = new StringBuilder("op " + Code + (Encrypted ? " encrypted" : ""));
				foreach (KeyValuePair<byte, object> p in Parameters)
					s.Append(" " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				return s.ToString();
			}
		}

		static readonly object gate = new object();
		static PhotonPeer client;
		static readonly List<Operation> received = new List<Operation>();
		public static event Action<Operation> OperationReceived;
		// Answers a connect with this status instead of StatusCode.Connect, while set.
		public static StatusCode? ConnectAnswer;

		public static List<Operation> Received { get { lock (gate) return new List<Operation>(received); } }
		public static string Address { get { return client == null ? null : client.ServerAddress; } }

		public static void Reset()
		{
			lock (gate) { received.Clear(); client = null; OperationReceived = null; ConnectAnswer = null; }
		}

		internal static void Connect(PhotonPeer peer)
		{
			lock (gate) client = peer;
			peer.Enqueue(ConnectAnswer ?? StatusCode.Connect);
		}
		internal static void Receive(Operation op)
		{
			lock (gate) received.Add(op);
			Action<Operation> a = OperationReceived;
			if (a != null) a(op);
		}

		// Delivers event CODE with its parameters numbered 1..n, as PhotonService.OnEvent reads them.
		public static void SendEvent(byte code, params object[] parameters)
		{
			Dictionary<byte, object> p = new Dictionary<byte, object>();
			for (int i = 0; i < parameters.Length; i++) p[(byte)(i + 1)] = parameters[i];
			PhotonPeer peer;
			lock (gate) peer = client;
			if (peer != null) peer.Enqueue(new EventData { Code = code, Parameters = p });
		}
		public static void SendStatus(StatusCode status)
		{
			PhotonPeer peer;
			lock (gate) peer = client;
			if (peer != null) peer.Enqueue(status);
		}

		// Reads "i:7", "f:1.5", "b:true", "s:text" (the host's typed parameters).
		public static object Parse(string typed)
		{
			string v = typed.Length > 2 ? typed.Substring(2) : string.Empty;
			switch (typed[0])
			{
				case 'i': return int.Parse(v, CultureInfo.InvariantCulture);
				case 'f': return float.Parse(v, CultureInfo.InvariantCulture);
				case 'b': return bool.Parse(v);
				default: return v;
			}
		}
	}
}
