/*
 * Protobuf-net message pairing a required integer identifier with a required boolean flag.
 */
using System;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"guideItem")]
  public class guideItem : global::ProtoBuf.IExtensible
  {
    private int _guideId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guideId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int guideId
    {
      get { return _guideId; }
      set { _guideId = value; }
    }
    /// <summary>
    /// DataFormat.Default encodes the bool as a varint of 0 or 1; IsRequired means false is still
    /// written rather than omitted.
    /// </summary>
    private bool _isFinish;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isFinish", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFinish
    {
      get { return _isFinish; }
      set { _isFinish = value; }
    }
    /// <summary>
    /// Holds fields this class does not declare so they round-trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
