/*
 * Protobuf-net wrapper whose only content is a repeated list of guideItem messages under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Cmd {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"guideInfo")]
  public class guideInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list reference is read-only, so it is filled by Add. Each entry is encoded as its own
    /// embedded message, and an empty list produces an empty message body.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Cmd.guideItem> _guideList = new global::System.Collections.Generic.List<Cmd.guideItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"guideList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cmd.guideItem> guideList
    {
      get { return _guideList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
