/*
 * Protobuf-net message with five required integer fields describing one hero; PlayAttrInfo carries
 * a list of these under its tag 6.
 */
using System;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HeroAttrInfo")]
  public class HeroAttrInfo : global::ProtoBuf.IExtensible
  {
    private int _heroId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    private int _heroAttrID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"heroAttrID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroAttrID
    {
      get { return _heroAttrID; }
      set { _heroAttrID = value; }
    }
    /// <summary>
    /// This is stored as an int rather than a bool, so any integer value round-trips;
    /// heroSkillBaseAttr uses a bool for its field of the same name.
    /// </summary>
    private int _isEnable;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isEnable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isEnable
    {
      get { return _isEnable; }
      set { _isEnable = value; }
    }
    /// <summary>
    /// Tags jump from 3 to 5 here. A field's tag number, not its order or name, identifies it on
    /// the wire, so renumbering breaks reading of data written earlier.
    /// </summary>
    private int _battleSequence;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"battleSequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleSequence
    {
      get { return _battleSequence; }
      set { _battleSequence = value; }
    }
    private int _curFaishonID;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"curFaishonID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curFaishonID
    {
      get { return _curFaishonID; }
      set { _curFaishonID = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
