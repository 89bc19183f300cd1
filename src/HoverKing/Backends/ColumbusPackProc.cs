/*
 * Routes a packet ID and its payload to a handler through a switch. Only RegisterGamer is handled;
 * any other ID is logged as a warning with the payload size.
 */
using Google.Protobuf;
using GalroVan.HoverKing.Backends.Protocols;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using System;
using UnityEngine;

namespace GalroVan.HoverKing.Backends
{
    public class ColumbusPackProc
    {
        public void OnReadPacketProc(PacketID packetId, byte[] recvPacketBuffer)
        {
            switch (packetId)
            {
                case PacketID.RegisterGamer:
                    GamerRegister(recvPacketBuffer);
                    break;
                default: Debug.LogWarningFormat("Read Packet Proc is not registered. Packet Id : {0}, Buffer Size : {1}", packetId, recvPacketBuffer.Length); break;
            }
        }


        void GamerRegister(byte[] recvPacketBuffer)
        {
            // Parses the payload as RegisterGamerMessage and sends the same message back through
            // the client held by GameManager.
            RegisterGamerMessage message = RegisterGamerMessage.Parser.ParseFrom(recvPacketBuffer);
            GameManager.Instance.Columbus.SendMessage(PacketID.RegisterGamer, message);
        }


    }
}
