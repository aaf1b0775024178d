// Stand-in for the Photon client SDK (ExitGames.Client.Photon, Photon3Unity3D.dll): only what the game calls.
// Nothing leaves the process: Connect and EstablishEncryption queue their status, operations go to the
// game-server stand-in (GameServer.cs), and Service() hands queued statuses and events to the listener on the
// calling thread, as the SDK does.
using System;
using System.Collections.Generic;
using ServerStandIn;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol { Udp, Tcp }
	public enum DebugLevel { OFF, ERROR, WARNING, INFO, ALL }
	public enum StatusCode
	{
		Connect, Disconnect, DisconnectByServer, DisconnectByServerLogic, DisconnectByServerUserLimit,
		EncryptionEstablished, EncryptionFailedToEstablish, ExceptionOnConnect, TimeoutDisconnect
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters;
	}

	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	public class PhotonPeer
	{
		readonly IPhotonPeerListener listener;
		readonly Queue<object> incoming = new Queue<object>();
		internal bool connected;
		public int DisconnectTimeout { get; set; }
		public int SentCountAllowance { get; set; }
		public int MaximumTransferUnit { get { return 1200; } }
		public int RoundTripTime { get { return 0; } }
		public string ServerAddress { get; private set; }

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
		{
			this.listener = listener;
		}

		internal void Enqueue(object statusOrEvent)
		{
			lock (incoming) incoming.Enqueue(statusOrEvent);
		}

		public bool Connect(string serverAddress, string applicationName)
		{
			ServerAddress = serverAddress;
			GameServer.Connect(this);
			return true;
		}
		public void Disconnect()
		{
			if (!connected) return;
			connected = false;
			Enqueue(StatusCode.Disconnect);
		}
		public bool EstablishEncryption()
		{
			Enqueue(StatusCode.EncryptionEstablished);
			return true;
		}
		public bool SendOutgoingCommands()
		{
			lock (incoming) return connected;
		}
		// Dispatches what was queued before the call; what the listener causes meanwhile waits for the next call.
		public void Service()
		{
			int count;
			lock (incoming) count = incoming.Count;
			for (; count > 0; count--)
			{
				object next;
				lock (incoming) next = incoming.Dequeue();
				if (next is StatusCode)
				{
					StatusCode status = (StatusCode)next;
					connected = status == StatusCode.Connect || status == StatusCode.EncryptionEstablished;
					listener.OnStatusChanged(status);
				}
				else listener.OnEvent((EventData)next);
			}
		}

		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			return OpCustom(customOpCode, customOpParameters, sendReliable, 0, false);
		}
		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId, bool encrypt)
		{
			if (!connected) return false;
			GameServer.Receive(new GameServer.Operation(customOpCode, customOpParameters, sendReliable, encrypt));
			return true;
		}
	}
}
