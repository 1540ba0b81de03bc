/*
 * Protobuf-net message holding three required integers under tags 1 to 3, all varint-encoded, with
 * no nested data.
 */
using System;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SigninDate")]
  public class SigninDate : global::ProtoBuf.IExtensible
  {
    private int _VIPLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"VIPLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int VIPLevel
    {
      get { return _VIPLevel; }
      set { _VIPLevel = value; }
    }
    /// <summary>
    /// LastSigninDay and LastSigninPos are independent ints here. The code neither validates them
    /// nor derives one from the other, so any range rule lies with the caller.
    /// </summary>
    private int _LastSigninDay;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"LastSigninDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LastSigninDay
    {
      get { return _LastSigninDay; }
      set { _LastSigninDay = value; }
    }
    private int _LastSigninPos;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"LastSigninPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LastSigninPos
    {
      get { return _LastSigninPos; }
      set { _LastSigninPos = value; }
    }
  
    /// <summary>
    /// Incoming fields this class does not declare are kept in this extension object and written
    /// back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
