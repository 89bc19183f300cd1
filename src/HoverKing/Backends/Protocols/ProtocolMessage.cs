/*
 * Gives every message class its protobuf behaviour at run time from the descriptor alone. On first
 * use per message type, the descriptor's fields become an array of FieldHandler objects in
 * field-number order, each pairing a wire tag, a FieldCodec and the field's accessor. Parsing goes
 * from ReadRawMessage into InternalMergeFrom, which looks up a handler by tag and lets it read
 * into the property. Writing and sizing walk the same array, so they agree field by field.
 * MergeFrom(T) and Clone go through a full encode and decode rather than a property copy.
 */
using System;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace GalroVan.HoverKing.Backends.Protocols
{
    /// <summary>
    /// Shared base of the protocol message classes. Binary read, write and size, merge, equality,
    /// clone and the JSON text all follow the message's descriptor, reaching the properties
    /// through the descriptor's field accessors, so each message class holds only its properties
    /// and its Descriptor. Fields that the descriptor does not know are skipped when read.
    /// </summary>
    public abstract class ProtocolMessage<T> : IMessage<T>, IBufferMessage where T : ProtocolMessage<T>, new()
    {
        /// <summary>
        /// Like every static field of a generic class, this is cached separately for each closed
        /// type T; it stays null until ClassDescriptor is first read.
        /// </summary>
        private static MessageDescriptor s_Descriptor;
        private static FieldHandler[] s_Fields;

        /// <summary>
        /// One parser per message type; the factory gives it a new empty T for each parse, and the
        /// Reflection classes pass this parser into their descriptors.
        /// </summary>
        public static MessageParser<T> Parser { get; } = new MessageParser<T>(() => new T());

        // Read lazily: the Reflection classes take Parser while their descriptor is still being built.
        private static MessageDescriptor ClassDescriptor => s_Descriptor ??=
            (MessageDescriptor)typeof(T).GetProperty("Descriptor", BindingFlags.Public | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// InFieldNumberOrder makes InternalWriteTo emit fields by ascending number, whatever order
        /// the properties are declared in. Building this also fails if T has no public static
        /// Descriptor property, since GetProperty then returns null.
        /// </summary>
        private static FieldHandler[] Fields => s_Fields ??=
            ClassDescriptor.Fields.InFieldNumberOrder().Select(FieldHandler.Create).ToArray();

        MessageDescriptor IMessage.Descriptor => ClassDescriptor;

        /// <summary>
        /// A null source is ignored. Otherwise the source is encoded and its bytes are parsed into
        /// this object, so repeated fields append, set message fields merge and present scalars
        /// overwrite, just as when reading two concatenated messages.
        /// </summary>
        public void MergeFrom(T message)
        {
            if (null != message)
            {
                this.MergeFrom(message.ToByteArray());
            }
        }

        /// <summary>
        /// ReadRawMessage calls back into IBufferMessage.InternalMergeFrom below, as
        /// WriteRawMessage does into InternalWriteTo.
        /// </summary>
        public void MergeFrom(CodedInputStream input) => input.ReadRawMessage(this);

        public void WriteTo(CodedOutputStream output) => output.WriteRawMessage(this);

        /// <summary>
        /// Sums the handlers' sizes, which matches what InternalWriteTo writes because both use the
        /// same codec per field. Example: an int32 field number 1 holding 150 costs 1 tag byte plus
        /// 2 varint bytes, 3 in all.
        /// </summary>
        public int CalculateSize()
        {
            int size = 0;
            foreach (FieldHandler field in Fields)
            {
                size += field.Size(this);
            }

            return size;
        }

        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            // ReadTag yields 0 at the end of the input or of the current length limit, which ends
            // the loop.
            while (0 != (tag = input.ReadTag()))
            {
                // An end-group tag ends this message when it is read as a group.
                if (WireFormat.GetTagWireType(tag) == WireFormat.WireType.EndGroup)
                {
                    return;
                }

                // A linear search for each tag. Matching OtherTag lets a repeated scalar be read
                // whether it arrived packed or one value per tag. Example: repeated int32 field 2
                // answers to both 18 and 16.
                FieldHandler field = Array.Find(Fields, f => f.Tag == tag || f.OtherTag == tag);
                if (null == field)
                {
                    // With no set to merge into, the returned UnknownFieldSet is dropped: the
                    // field's bytes are consumed so parsing can continue, but none of it is kept
                    // or written back.
                    UnknownFieldSet.MergeFieldFrom(null, ref input);
                }
                else
                {
                    // A field that appears several times is read each time, with the repeat rules
                    // in FieldHandler<V>.Read.
                    field.Read(this, ref input);
                }
            }
        }

        /// <summary>
        /// Writes fields in ascending number order. Unset message fields produce no bytes, and
        /// neither do scalars equal to their default, which the codec skips.
        /// </summary>
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            foreach (FieldHandler field in Fields)
            {
                field.Write(this, ref output);
            }
        }

        public bool Equals(T other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares every field with object.Equals, so nested messages use their own Equals and
            // RepeatedField compares element by element; a null other is never equal.
            return null != other && Fields.All(f => object.Equals(f.Accessor.GetValue(this), f.Accessor.GetValue(other)));
        }

        public override bool Equals(object other) => Equals(other as T);

        /// <summary>
        /// Folds the field hashes in field order, starting at 1, multiplying by 31 and adding each
        /// hash, with 0 for a null value. Example: two fields hashing 5 and 7 give 1*31+5 = 36,
        /// then 36*31+7 = 1123.
        /// </summary>
        public override int GetHashCode() => Fields.Aggregate(1, (hash, f) => hash * 31 + (f.Accessor.GetValue(this)?.GetHashCode() ?? 0));

        /// <summary>
        /// A deep copy by serialization: the new T is filled through MergeFrom, so nested messages
        /// and lists in the clone are new objects.
        /// </summary>
        public T Clone()
        {
            T clone = new T();
            clone.MergeFrom((T)this);
            return clone;
        }

        /// <summary>
        /// JSON text of the fields, produced by the library's JsonFormatter through the same
        /// descriptor and accessors.
        /// </summary>
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Reads, writes and sizes one field of a message with the codec of its type.
    /// </summary>
    internal abstract class FieldHandler
    {
        /// <summary>
        /// The tag this handler writes with: the length-delimited tag for a packed repeated field,
        /// otherwise the tag of the field's own wire type.
        /// </summary>
        public uint Tag;
        // The other accepted tag of a repeated scalar field (packed or not); else the same as Tag.
        public uint OtherTag;
        /// <summary>
        /// The descriptor's accessor for the C# property; for a repeated field it returns the list
        /// object itself.
        /// </summary>
        public IFieldAccessor Accessor;

        public abstract void Read(IMessage message, ref ParseContext input);
        public abstract void Write(IMessage message, ref WriteContext output);
        public abstract int Size(IMessage message);

        /// <summary>
        /// Derives the tag and codec from a descriptor field, then builds a FieldHandler&lt;V&gt;
        /// whose V is the codec's value type. Enum and message codecs are generic over CLR types
        /// known only at run time, so they are made through MakeGenericMethod.
        /// </summary>
        public static FieldHandler Create(FieldDescriptor field)
        {
            // Group fields are refused with a NotSupportedException that carries the field's full
            // name; enums, bools and the remaining integer kinds use varint.
            WireFormat.WireType wire = field.FieldType switch
            {
                FieldType.Double or FieldType.Fixed64 or FieldType.SFixed64 => WireFormat.WireType.Fixed64,
                FieldType.Float or FieldType.Fixed32 or FieldType.SFixed32 => WireFormat.WireType.Fixed32,
                FieldType.String or FieldType.Bytes or FieldType.Message => WireFormat.WireType.LengthDelimited,
                FieldType.Group => throw new NotSupportedException(field.FullName),
                _ => WireFormat.WireType.Varint,
            };
            uint plain = WireFormat.MakeTag(field.FieldNumber, wire);
            uint packed = WireFormat.MakeTag(field.FieldNumber, WireFormat.WireType.LengthDelimited);
            // Example: repeated packed int32 field 2 gives plain (2<<3)|0 = 16 and packed (2<<3)|2
            // = 18, so Tag is 18; a singular string field 3 gives 26 for both.
            uint tag = field.IsRepeated && field.IsPacked ? packed : plain;
            // The default branch covers message fields, since groups have already thrown;
            // ForMessage gets the parser that the descriptor holds for that message type.
            object codec = field.FieldType switch
            {
                FieldType.Double => FieldCodec.ForDouble(tag),
                FieldType.Float => FieldCodec.ForFloat(tag),
                FieldType.Int64 => FieldCodec.ForInt64(tag),
                FieldType.UInt64 => FieldCodec.ForUInt64(tag),
                FieldType.Int32 => FieldCodec.ForInt32(tag),
                FieldType.Fixed64 => FieldCodec.ForFixed64(tag),
                FieldType.Fixed32 => FieldCodec.ForFixed32(tag),
                FieldType.Bool => FieldCodec.ForBool(tag),
                FieldType.String => FieldCodec.ForString(tag),
                FieldType.Bytes => FieldCodec.ForBytes(tag),
                FieldType.UInt32 => FieldCodec.ForUInt32(tag),
                FieldType.SFixed32 => FieldCodec.ForSFixed32(tag),
                FieldType.SFixed64 => FieldCodec.ForSFixed64(tag),
                FieldType.SInt32 => FieldCodec.ForSInt32(tag),
                FieldType.SInt64 => FieldCodec.ForSInt64(tag),
                FieldType.Enum => typeof(FieldHandler).GetMethod(nameof(EnumCodec), BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(field.EnumType.ClrType).Invoke(null, new object[] { tag }),
                _ => typeof(FieldCodec).GetMethod(nameof(FieldCodec.ForMessage))
                    .MakeGenericMethod(field.MessageType.ClrType).Invoke(null, new object[] { tag, field.MessageType.Parser }),
            };

            // Every codec above is a FieldCodec<V>, so its one generic argument is the property's
            // value type, or the element type for a list.
            Type valueType = codec.GetType().GetGenericArguments()[0];
            // The arguments must fit the FieldHandler<V>(FieldCodec<V>, bool) constructor.
            var handler = (FieldHandler)Activator.CreateInstance(typeof(FieldHandler<>).MakeGenericType(valueType), codec, field.IsRepeated);
            handler.Tag = tag;
            // Only repeated fields whose values are not length-delimited can come packed or
            // unpacked, so only they get a second tag; strings, bytes and messages keep just one.
            handler.OtherTag = field.IsRepeated && wire != WireFormat.WireType.LengthDelimited ? (tag == plain ? packed : plain) : tag;
            handler.Accessor = field.Accessor;
            return handler;
        }

        private static FieldCodec<E> EnumCodec<E>(uint tag) where E : struct, Enum
        {
            // Converts through boxing because E is known only as an enum. Enum.ToObject accepts
            // any int, so an unnamed number is kept as that numeric value of E.
            return FieldCodec.ForEnum(tag, e => (int)(object)e, i => (E)Enum.ToObject(typeof(E), i));
        }
    }

    internal sealed class FieldHandler<V> : FieldHandler
    {
        private readonly FieldCodec<V> m_Codec;
        /// <summary>
        /// Taken from the descriptor's IsRepeated; it decides whether the accessor value is treated
        /// as a RepeatedField&lt;V&gt;.
        /// </summary>
        private readonly bool m_bRepeated;

        public FieldHandler(FieldCodec<V> codec, bool bRepeated)
        {
            m_Codec = codec;
            m_bRepeated = bRepeated;
        }

        /// <summary>
        /// Repeated properties are get-only and initialised, so the accessor returns the live list,
        /// and reads add to it in place.
        /// </summary>
        private RepeatedField<V> List(IMessage message) => (RepeatedField<V>)Accessor.GetValue(message);

        public override void Read(IMessage message, ref ParseContext input)
        {
            if (m_bRepeated)
            {
                // AddEntriesFrom looks at the tag just read, so one call takes either a whole
                // packed run or a single unpacked value.
                List(message).AddEntriesFrom(ref input, m_Codec);
            }
            else if (Accessor.GetValue(message) is IMessage present)
            {
                // A message field that comes again merges into the one already read.
                input.ReadMessage(present);
            }
            else
            {
                // Scalars replace the property; a message field that is still null gets a new
                // message parsed by the codec.
                Accessor.SetValue(message, m_Codec.Read(ref input));
            }
        }

        public override void Write(IMessage message, ref WriteContext output)
        {
            if (m_bRepeated)
            {
                List(message).WriteTo(ref output, m_Codec);
            }
            else if (Accessor.GetValue(message) is V value)
            {
                // A null message does not match the pattern, so unset message fields are left out;
                // the codec also skips a scalar equal to its default.
                m_Codec.WriteTagAndValue(ref output, value);
            }
        }

        public override int Size(IMessage message)
        {
            if (m_bRepeated)
            {
                return List(message).CalculateSize(m_Codec);
            }

            // Returns 0 in exactly the cases where Write writes nothing, which keeps CalculateSize
            // equal to the bytes written.
            return Accessor.GetValue(message) is V value ? m_Codec.CalculateSizeWithTag(value) : 0;
        }
    }
}
