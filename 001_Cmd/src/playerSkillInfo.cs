/*
 * Top of the skill data: a protobuf-net message whose sole content is a repeated list of
 * heroJobSkillInfo messages, each of which nests its own skill list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"playerSkillInfo")]
  public class playerSkillInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each job entry is written as a separate tag 1 embedded message. The list instance is never
    /// replaced, so reusing an object across reads accumulates entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Cmd.heroJobSkillInfo> _playerSkillList = new global::System.Collections.Generic.List<Cmd.heroJobSkillInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"playerSkillList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cmd.heroJobSkillInfo> playerSkillList
    {
      get { return _playerSkillList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
