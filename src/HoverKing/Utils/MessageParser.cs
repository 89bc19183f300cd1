using UnityEngine;
using Protocol = GalroVan.HoverKing.Backends.Protocols.Races;

namespace GalroVan.HoverKing.Utils.MessageParser
{
    /// <summary>
    /// Turns the engine's vectors and colours into the protocol's messages and back.
    /// </summary>
    public static class MessageParserExtensions
    {
        public static Protocol.Vector3 VectorToMessageVector(this Vector3 vector)
        {
            return new Protocol.Vector3 { X = vector.x, Y = vector.y, Z = vector.z };
        }

        /// <summary>
        /// A missing message (null) reads as the zero vector, as an unset proto3 field does.
        /// </summary>
        public static Vector3 MessageVectorToVector(this Protocol.Vector3 vector)
        {
            return null == vector ? Vector3.zero : new Vector3(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// A missing colour (null) reads as all zero, as the unset fields of a message do.
        /// </summary>
        public static Color MessageColorToColor(this Protocol.MessageColor color)
        {
            return null == color ? new Color(0f, 0f, 0f, 0f) : new Color(color.R, color.G, color.B, color.A);
        }
    }
}
