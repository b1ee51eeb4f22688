// Stand-in for Google Play Games: sign-in, and real-time rooms that pair two game processes on this machine.
// The room service's address is the setting GPGS_RELAY (host:port, default 127.0.0.1:27015, loopback): the first process to
// open a room listens there and the second connects; messages go both ways as length-prefixed frames. Network I/O runs on
// background threads; what arrives reaches the room's listener on the game's thread, once a frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public class Participant
    {
        public string ParticipantId { get; internal set; }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static PlayGamesPlatform Activate() { return Instance; }
        public RealTimeClient RealTime { get; } = new RealTimeClient();

        // Signs in on the next frame; without internet it fails.
        public void Authenticate(Action<bool> callback)
        {
            bool success = Application.internetReachability != NetworkReachability.NotReachable;
            Engine.RunNextFrame(() => callback(success));
        }
    }

    public class RealTimeClient
    {
        readonly Queue<(int, Action)> received = new Queue<(int, Action)>();
        RealTimeMultiplayerListener room;
        BlockingCollection<byte[]> outgoing;
        TcpListener server;
        TcpClient peer;
        string self, other;
        int generation;

        // Both kinds of game pair with the other process that opens a room at the same address; the invitation screen picks it.
        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Open(listener); }
        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Open(listener); }

        public Participant GetSelf() { return new Participant { ParticipantId = self }; }
        public List<Participant> GetConnectedParticipants()
        {
            var all = new List<string> { self, other };
            all.Sort(StringComparer.Ordinal);
            return all.ConvertAll(id => new Participant { ParticipantId = id });
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
            if (room != null && self != null) outgoing.Add((byte[])data.Clone());
        }

        public void LeaveRoom()
        {
            if (room == null) return;
            RealTimeMultiplayerListener left = room;
            room = null;
            self = other = null;
            outgoing.CompleteAdding();
            lock (this) { generation++; server?.Stop(); peer?.Close(); server = null; peer = null; }
            Engine.RunNextFrame(left.OnLeftRoom);
        }

        void Open(RealTimeMultiplayerListener listener)
        {
            if (room != null) return;
            room = listener;
            int gen;
            lock (this) gen = ++generation;
            outgoing = new BlockingCollection<byte[]>();
            string[] address = (Engine.Setting("GPGS_RELAY") ?? "127.0.0.1:27015").Split(':');
            var endPoint = new IPEndPoint(IPAddress.Parse(address[0]), int.Parse(address[1]));
            Pump(gen);
            BlockingCollection<byte[]> sending = outgoing;
            new Thread(() => Connect(gen, endPoint, sending)) { IsBackground = true }.Start();
        }

        // The first process listens for the second; once paired, this thread reads and a second one writes.
        void Connect(int gen, IPEndPoint endPoint, BlockingCollection<byte[]> sending)
        {
            TcpClient client;
            string me;
            try
            {
                var listening = new TcpListener(endPoint);
                try { listening.Start(1); }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse) { listening = null; }
                if (listening != null)
                {
                    lock (this) { if (gen != generation) { listening.Stop(); return; } server = listening; }
                    client = listening.AcceptTcpClient();
                    listening.Stop();
                    me = "p1";
                }
                else
                {
                    client = new TcpClient();
                    client.Connect(endPoint);
                    me = "p2";
                }
                client.NoDelay = true;
                lock (this) { if (gen != generation) { client.Close(); return; } server = null; peer = client; }
            }
            catch (Exception) { Post(gen, () => room.OnRoomConnected(false)); return; }
            string them = me == "p1" ? "p2" : "p1";
            Post(gen, () => { self = me; other = them; room.OnRoomConnected(true); });
            NetworkStream stream = client.GetStream();
            new Thread(() => Write(stream, sending)) { IsBackground = true }.Start();
            try
            {
                var reader = new BinaryReader(stream);
                while (true)
                {
                    byte[] data = reader.ReadBytes(reader.ReadInt32());
                    Post(gen, () => room.OnRealTimeMessageReceived(true, them, data));
                }
            }
            catch (Exception) { Post(gen, () => room.OnPeersDisconnected(new[] { them })); }
        }

        static void Write(NetworkStream stream, BlockingCollection<byte[]> sending)
        {
            try
            {
                var writer = new BinaryWriter(stream);
                foreach (byte[] data in sending.GetConsumingEnumerable()) { writer.Write(data.Length); writer.Write(data); writer.Flush(); }
            }
            catch (Exception) { }
        }

        void Post(int gen, Action action) { lock (received) received.Enqueue((gen, action)); }

        // Once a frame on the game's thread: hands over what arrived for the room that is open now.
        void Pump(int gen)
        {
            Engine.RunNextFrame(() =>
            {
                if (gen != generation) return;
                Pump(gen);
                while (gen == generation)
                {
                    (int, Action) item;
                    lock (received) { if (received.Count == 0) return; item = received.Dequeue(); }
                    if (item.Item1 == gen) item.Item2();
                }
            });
        }
    }
}
