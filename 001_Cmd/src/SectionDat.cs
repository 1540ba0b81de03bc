/*
 * Protobuf-net message for one section: a required section identifier plus three repeated integer
 * lists under tags 2 to 4. AllLevelDat holds a list of these, so their contents are nested inside
 * that message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SectionDat")]
  public class SectionDat : global::ProtoBuf.IExtensible
  {
    private int _sectionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sectionId
    {
      get { return _sectionId; }
      set { _sectionId = value; }
    }
    /// <summary>
    /// No IsPacked is set, so each integer in these lists is written with its own tag rather than
    /// packed into one length-delimited block. Order is kept and duplicates are allowed.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _getAwards = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"getAwards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> getAwards
    {
      get { return _getAwards; }
    }
  
    /// <summary>
    /// norLevels and hardLevels are separate lists under tags 3 and 4; nothing here ties their
    /// lengths or contents to each other or to getAwards.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _norLevels = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"norLevels", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> norLevels
    {
      get { return _norLevels; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _hardLevels = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"hardLevels", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> hardLevels
    {
      get { return _hardLevels; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
