/*
 * Protobuf-net message grouping skill entries under one integer job identifier: a required jobID
 * and a repeated list of heroSkillBaseAttr. playerSkillInfo nests a list of these, giving a
 * three-level player, job and skill structure.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"heroJobSkillInfo")]
  public class heroJobSkillInfo : global::ProtoBuf.IExtensible
  {
    private int _jobID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"jobID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jobID
    {
      get { return _jobID; }
      set { _jobID = value; }
    }
    /// <summary>
    /// Entries keep their wire order, and nothing here prevents two entries with the same skillId.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Cmd.heroSkillBaseAttr> _heroSkillBaseList = new global::System.Collections.Generic.List<Cmd.heroSkillBaseAttr>();
    [global::ProtoBuf.ProtoMember(2, Name=@"heroSkillBaseList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cmd.heroSkillBaseAttr> heroSkillBaseList
    {
      get { return _heroSkillBaseList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
