/*
 * Protobuf-net message carrying four required integers for an equipment item under tags 1 to 4,
 * with no nested messages or lists, so it serializes to a flat run of varint fields.
 */
using System;
using ProtoBuf;

namespace Cmd
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EquipBase")]
    public class EquipBase : global::ProtoBuf.IExtensible
    {
        private int _ItemID;

        /// <summary>
        /// IsRequired makes protobuf-net write the field even when it is zero. TwosComplement
        /// encodes it as a plain varint, so a negative value takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }

        private int _PowerUpLevel;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"PowerUpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PowerUpLevel
        {
            get { return _PowerUpLevel; }
            set { _PowerUpLevel = value; }
        }

        private int _RefineLevel;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"RefineLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RefineLevel
        {
            get { return _RefineLevel; }
            set { _RefineLevel = value; }
        }

        private int _TimeOut;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"TimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeOut
        {
            get { return _TimeOut; }
            set { _TimeOut = value; }
        }

        /// <summary>
        /// Fields read from the wire that this class does not declare are kept in extensionObject,
        /// which is created only when createIfMissing is true, so they are written back out when
        /// the object is serialized again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private global::ProtoBuf.IExtension extensionObject;
    }

}
