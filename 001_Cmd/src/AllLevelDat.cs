/*
 * Protobuf-net message holding level progress: two required integers and a repeated list of
 * SectionDat messages. Each SectionDat is written as an embedded length-delimited message under
 * tag 3. Callers fill sections by adding to the list the getter returns, since it has no setter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllLevelDat")]
  public class AllLevelDat : global::ProtoBuf.IExtensible
  {
    private int _curSection;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"curSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curSection
    {
      get { return _curSection; }
      set { _curSection = value; }
    }
    private int _curLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"curLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curLevel
    {
      get { return _curLevel; }
      set { _curLevel = value; }
    }
    /// <summary>
    /// The list is created once and never replaced; protobuf-net adds decoded items to it, so
    /// reading into an existing instance appends rather than replaces.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Cmd.SectionDat> _sections = new global::System.Collections.Generic.List<Cmd.SectionDat>();
    [global::ProtoBuf.ProtoMember(3, Name=@"sections", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cmd.SectionDat> sections
    {
      get { return _sections; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
