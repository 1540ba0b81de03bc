/*
 * Protobuf-net message describing one skill entry: required identifier and level integers plus a
 * required boolean flag, under tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"heroSkillBaseAttr")]
  public class heroSkillBaseAttr : global::ProtoBuf.IExtensible
  {
    private int _skillId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    /// <summary>
    /// No bounds are applied to the level; because of TwosComplement, negative values are encoded
    /// as ten-byte varints.
    /// </summary>
    private int _skillLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillLevel
    {
      get { return _skillLevel; }
      set { _skillLevel = value; }
    }
    /// <summary>
    /// This is encoded as a varint of 0 or 1. HeroAttrInfo's field of the same name is an int, so
    /// the two classes differ in type even though both use varint encoding.
    /// </summary>
    private bool _isEnable;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isEnable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isEnable
    {
      get { return _isEnable; }
      set { _isEnable = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
