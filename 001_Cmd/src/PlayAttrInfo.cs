/*
 * Protobuf-net message with player-level attributes: four required integers, one required string
 * and a repeated list of HeroAttrInfo messages. The list has no setter, so callers and the
 * deserializer both fill it through Add on the same list instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayAttrInfo")]
  public class PlayAttrInfo : global::ProtoBuf.IExtensible
  {
    private int _vipLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private int _buyCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyCount
    {
      get { return _buyCount; }
      set { _buyCount = value; }
    }
    private int _mainShowAvatar;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mainShowAvatar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mainShowAvatar
    {
      get { return _mainShowAvatar; }
      set { _mainShowAvatar = value; }
    }
    /// <summary>
    /// This time is kept as text rather than a number. DataFormat.Default writes the string as
    /// length-delimited UTF-8, and nothing here checks its format.
    /// </summary>
    private string _buyStaminaTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buyStaminaTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string buyStaminaTime
    {
      get { return _buyStaminaTime; }
      set { _buyStaminaTime = value; }
    }
    private int _staminaRecoveryTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"staminaRecoveryTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int staminaRecoveryTime
    {
      get { return _staminaRecoveryTime; }
      set { _staminaRecoveryTime = value; }
    }
    /// <summary>
    /// Each HeroAttrInfo is written as its own tag 6 entry, and an empty list writes nothing.
    /// Reading a message into a reused instance adds to whatever the list already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Cmd.HeroAttrInfo> _heroAttrList = new global::System.Collections.Generic.List<Cmd.HeroAttrInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"heroAttrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cmd.HeroAttrInfo> heroAttrList
    {
      get { return _heroAttrList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
