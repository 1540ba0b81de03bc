/// <summary>
/// Converts twelve Cmd message types to and from the protocol buffer wire format through
/// protobuf-net's TypeModel hooks. The constructor fills a type table, and each type's position in
/// it is its key. GetKeyImpl maps a Type to that key, and Serialize and Deserialize switch on the
/// same key to reach a per-type Write or Read overload. Each Write emits the known fields in
/// ascending number, then replays stored unknown fields. Each Read loops over field headers,
/// creates the object on demand and keeps unrecognised fields as extension data. Nested messages
/// recurse through the same overloads inside length-prefixed sub-items.
/// </summary>
public sealed class CmdSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Ordered type table whose positions are the keys used by every switch below. Reordering or
	/// inserting entries without also changing the Serialize and Deserialize cases would send
	/// objects to the wrong overload and cast them to the wrong type.
	/// </summary>
	readonly global::System.Type[] knownTypes;
	/// <summary>
	/// Writes curSection as field 1, curLevel as field 2, then each section as a separate field-3
	/// sub-message. Scalars are written even when zero, so for curSection = 2 the output starts
	/// with tag byte 0x08 (field 1, varint) followed by 0x02.
	/// </summary>
	static void Write(global::Cmd.AllLevelDat obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		// Only the exact type is accepted: a subclass would lose any members it adds, so
		// ThrowUnexpectedSubtype raises instead of writing a partial message. Every Write overload
		// below opens with this same guard.
		if (type != typeof(global::Cmd.AllLevelDat)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.AllLevelDat), type);
		}
		int num = obj.curSection;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		int num2 = obj.curLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
		System.Collections.Generic.List<global::Cmd.SectionDat> list = obj.sections;
		// A null list writes no field-3 entries at all, and neither does an empty one, so a reader
		// sees the two cases identically.
		if (list != null) {
			System.Collections.Generic.List<global::Cmd.SectionDat>.Enumerator enumerator = list.GetEnumerator();
			using (enumerator) {
				while (enumerator.MoveNext()) {
					global::Cmd.SectionDat value = enumerator.Current;
					// Every element gets its own header with the length-delimited wire type. For
					// field 3 that tag byte is (3 << 3) | 2 = 0x1A, repeated once per section.
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
					// StartSubItem opens a length-prefixed region and EndSubItem closes it with
					// the same token once the nested body has been written. The pair must stay
					// balanced around the recursive Write, or later fields land inside the wrong
					// message.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
					{
						// Overload resolution picks the SectionDat writer, which writes the
						// section's id and its three int lists inside this sub-item.
						Write(value, dest);
					}
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		// Re-emits fields that Read could not map and stored on the object, after the known
		// fields, so a read-then-write round trip keeps data this model does not understand.
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Fills obj when one is passed, merging into its current values, or builds a new AllLevelDat.
	/// It reads headers until ReadFieldHeader returns 0 at the end of the stream or of the
	/// enclosing sub-message. The result is never null: a message with no fields yields a fresh
	/// default instance from the fallback after the loop.
	/// </summary>
	static global::Cmd.AllLevelDat Read(global::Cmd.AllLevelDat obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				// Creation is deferred until the first field arrives. NoteObject registers the new
				// instance with the reader before any member is filled. The same create-if-null
				// step is repeated in every case because any field may come first.
				if (obj == null) {
					global::Cmd.AllLevelDat allLevelDat = new global::Cmd.AllLevelDat();
					global::ProtoBuf.ProtoReader.NoteObject(allLevelDat, source);
					obj = allLevelDat;
				}
				// A repeated scalar field overwrites the earlier value, so the last occurrence on
				// the wire wins. This holds for every scalar case in the readers below.
				obj.curSection = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.AllLevelDat allLevelDat2 = new global::Cmd.AllLevelDat();
					global::ProtoBuf.ProtoReader.NoteObject(allLevelDat2, source);
					obj = allLevelDat2;
				}
				obj.curLevel = source.ReadInt32();
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.AllLevelDat allLevelDat3 = new global::Cmd.AllLevelDat();
					global::ProtoBuf.ProtoReader.NoteObject(allLevelDat3, source);
					obj = allLevelDat3;
				}
				// Sections are appended to the list already held by the object, so merging into an
				// existing AllLevelDat adds to its sections instead of replacing them.
				System.Collections.Generic.List<global::Cmd.SectionDat> list = obj.sections;
				if (list == null) {
					list = new System.Collections.Generic.List<global::Cmd.SectionDat>();
				}
				// Remembers the current field number so the do/while can keep consuming directly
				// following repeats of field 3 without going back through the outer switch.
				int fieldNumber = source.FieldNumber;
				do {
					System.Collections.Generic.List<global::Cmd.SectionDat> local = list;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Passing null makes the SectionDat reader create a fresh element for each
					// repeat. StartSubItem has already limited the reader to this element's bytes,
					// so the nested loop stops at the element's end.
					global::Cmd.SectionDat item = Read((global::Cmd.SectionDat)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					local.Add(item);
				} while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			// Reached only for field numbers that have no case. The object is created first if
			// needed so the unknown field has somewhere to be kept.
			if (obj == null) {
				global::Cmd.AllLevelDat allLevelDat4 = new global::Cmd.AllLevelDat();
				global::ProtoBuf.ProtoReader.NoteObject(allLevelDat4, source);
				obj = allLevelDat4;
			}
			// Copies the unread field into the object's extension data. The matching Write replays
			// that data through AppendExtensionData.
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.AllLevelDat allLevelDat5 = new global::Cmd.AllLevelDat();
			global::ProtoBuf.ProtoReader.NoteObject(allLevelDat5, source);
			obj = allLevelDat5;
		}
		return obj;
	}
	/// <summary>
	/// Writes the four int members as varint fields 1 to 4 in order. A negative value is still
	/// written, but as a sign-extended protobuf int32 varint it takes ten bytes.
	/// </summary>
	static void Write(global::Cmd.EquipBase obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.EquipBase)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.EquipBase), type);
		}
		int itemID = obj.ItemID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(itemID, dest);
		int powerUpLevel = obj.PowerUpLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(powerUpLevel, dest);
		int refineLevel = obj.RefineLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(refineLevel, dest);
		int timeOut = obj.TimeOut;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(timeOut, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Same header loop as the other readers, with one case per scalar field 1 to 4. Fields absent
	/// from the stream keep whatever value the object was constructed or passed in with.
	/// </summary>
	static global::Cmd.EquipBase Read(global::Cmd.EquipBase obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.EquipBase equipBase = new global::Cmd.EquipBase();
					global::ProtoBuf.ProtoReader.NoteObject(equipBase, source);
					obj = equipBase;
				}
				obj.ItemID = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.EquipBase equipBase2 = new global::Cmd.EquipBase();
					global::ProtoBuf.ProtoReader.NoteObject(equipBase2, source);
					obj = equipBase2;
				}
				obj.PowerUpLevel = source.ReadInt32();
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.EquipBase equipBase3 = new global::Cmd.EquipBase();
					global::ProtoBuf.ProtoReader.NoteObject(equipBase3, source);
					obj = equipBase3;
				}
				obj.RefineLevel = source.ReadInt32();
				continue;
			case 4:
				if (obj == null) {
					global::Cmd.EquipBase equipBase4 = new global::Cmd.EquipBase();
					global::ProtoBuf.ProtoReader.NoteObject(equipBase4, source);
					obj = equipBase4;
				}
				obj.TimeOut = source.ReadInt32();
				continue;
			}
			// Field numbers above 4, or any other unmatched number, fall through to here and are
			// preserved instead of failing the read.
			if (obj == null) {
				global::Cmd.EquipBase equipBase5 = new global::Cmd.EquipBase();
				global::ProtoBuf.ProtoReader.NoteObject(equipBase5, source);
				obj = equipBase5;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.EquipBase equipBase6 = new global::Cmd.EquipBase();
			global::ProtoBuf.ProtoReader.NoteObject(equipBase6, source);
			obj = equipBase6;
		}
		return obj;
	}
	/// <summary>
	/// The message has no scalar members, only guide items, each written as a field-1 sub-message.
	/// A null or empty guideList therefore produces nothing but any stored extension data.
	/// </summary>
	static void Write(global::Cmd.guideInfo obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.guideInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.guideInfo), type);
		}
		System.Collections.Generic.List<global::Cmd.guideItem> list = obj.guideList;
		if (list != null) {
			System.Collections.Generic.List<global::Cmd.guideItem>.Enumerator enumerator = list.GetEnumerator();
			using (enumerator) {
				while (enumerator.MoveNext()) {
					global::Cmd.guideItem value = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
					{
						// Recurses into the guideItem writer, which writes guideId and isFinish
						// inside the length prefix opened just above.
						Write(value, dest);
					}
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Only field 1 is recognised. A stream with no fields at all still returns an empty guideInfo
	/// because of the fallback after the loop.
	/// </summary>
	static global::Cmd.guideInfo Read(global::Cmd.guideInfo obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.guideInfo guideInfo = new global::Cmd.guideInfo();
					global::ProtoBuf.ProtoReader.NoteObject(guideInfo, source);
					obj = guideInfo;
				}
				System.Collections.Generic.List<global::Cmd.guideItem> list = obj.guideList;
				if (list == null) {
					list = new System.Collections.Generic.List<global::Cmd.guideItem>();
				}
				// Consecutive field-1 headers are drained in this inner loop. A later,
				// non-adjacent field 1 re-enters the case and keeps appending to the same list.
				int fieldNumber = source.FieldNumber;
				do {
					System.Collections.Generic.List<global::Cmd.guideItem> local = list;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					global::Cmd.guideItem item = Read((global::Cmd.guideItem)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					local.Add(item);
				} while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			if (obj == null) {
				global::Cmd.guideInfo guideInfo2 = new global::Cmd.guideInfo();
				global::ProtoBuf.ProtoReader.NoteObject(guideInfo2, source);
				obj = guideInfo2;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.guideInfo guideInfo3 = new global::Cmd.guideInfo();
			global::ProtoBuf.ProtoReader.NoteObject(guideInfo3, source);
			obj = guideInfo3;
		}
		return obj;
	}
	/// <summary>
	/// Writes guideId as field 1 and isFinish as field 2. WriteBoolean puts a single varint 0 or 1
	/// on the wire, so a finished item with guideId 7 encodes as 08 07 10 01.
	/// </summary>
	static void Write(global::Cmd.guideItem obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.guideItem)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.guideItem), type);
		}
		int guideId = obj.guideId;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(guideId, dest);
		bool isFinish = obj.isFinish;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(isFinish, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads the two members back. ReadBoolean in case 2 turns the varint 0 and 1 back into false
	/// and true.
	/// </summary>
	static global::Cmd.guideItem Read(global::Cmd.guideItem obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.guideItem guideItem = new global::Cmd.guideItem();
					global::ProtoBuf.ProtoReader.NoteObject(guideItem, source);
					obj = guideItem;
				}
				obj.guideId = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.guideItem guideItem2 = new global::Cmd.guideItem();
					global::ProtoBuf.ProtoReader.NoteObject(guideItem2, source);
					obj = guideItem2;
				}
				obj.isFinish = source.ReadBoolean();
				continue;
			}
			// Unknown fields inside a guide item are kept on that item, not on the enclosing
			// guideInfo, because this Read runs inside the element's sub-item.
			if (obj == null) {
				global::Cmd.guideItem guideItem3 = new global::Cmd.guideItem();
				global::ProtoBuf.ProtoReader.NoteObject(guideItem3, source);
				obj = guideItem3;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.guideItem guideItem4 = new global::Cmd.guideItem();
			global::ProtoBuf.ProtoReader.NoteObject(guideItem4, source);
			obj = guideItem4;
		}
		return obj;
	}
	/// <summary>
	/// Uses field numbers 1, 2, 3, 5 and 6; number 4 is not written. isEnable is an int here, not a
	/// bool as in heroSkillBaseAttr, so it goes out through WriteInt32.
	/// </summary>
	static void Write(global::Cmd.HeroAttrInfo obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.HeroAttrInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.HeroAttrInfo), type);
		}
		int heroId = obj.heroId;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(heroId, dest);
		int heroAttrID = obj.heroAttrID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(heroAttrID, dest);
		int isEnable = obj.isEnable;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(isEnable, dest);
		int battleSequence = obj.battleSequence;
		// Field 5 follows field 3 directly. These numbers must stay in step with the cases in
		// Read, which match on them.
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(battleSequence, dest);
		int curFaishonID = obj.curFaishonID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(curFaishonID, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads fields 1, 2, 3, 5 and 6. A field 4 in incoming data has no case, so it lands in
	/// extension data and is written back unchanged by AppendExtensionData.
	/// </summary>
	static global::Cmd.HeroAttrInfo Read(global::Cmd.HeroAttrInfo obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.HeroAttrInfo heroAttrInfo = new global::Cmd.HeroAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo, source);
					obj = heroAttrInfo;
				}
				obj.heroId = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.HeroAttrInfo heroAttrInfo2 = new global::Cmd.HeroAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo2, source);
					obj = heroAttrInfo2;
				}
				obj.heroAttrID = source.ReadInt32();
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.HeroAttrInfo heroAttrInfo3 = new global::Cmd.HeroAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo3, source);
					obj = heroAttrInfo3;
				}
				// isEnable is read as a plain int, so any value the sender wrote survives, not
				// only 0 or 1.
				obj.isEnable = source.ReadInt32();
				continue;
			case 5:
				if (obj == null) {
					global::Cmd.HeroAttrInfo heroAttrInfo4 = new global::Cmd.HeroAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo4, source);
					obj = heroAttrInfo4;
				}
				obj.battleSequence = source.ReadInt32();
				continue;
			case 6:
				if (obj == null) {
					global::Cmd.HeroAttrInfo heroAttrInfo5 = new global::Cmd.HeroAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo5, source);
					obj = heroAttrInfo5;
				}
				obj.curFaishonID = source.ReadInt32();
				continue;
			}
			if (obj == null) {
				global::Cmd.HeroAttrInfo heroAttrInfo6 = new global::Cmd.HeroAttrInfo();
				global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo6, source);
				obj = heroAttrInfo6;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.HeroAttrInfo heroAttrInfo7 = new global::Cmd.HeroAttrInfo();
			global::ProtoBuf.ProtoReader.NoteObject(heroAttrInfo7, source);
			obj = heroAttrInfo7;
		}
		return obj;
	}
	/// <summary>
	/// Writes jobID as field 1, then each heroSkillBaseAttr as a separate field-2 sub-message,
	/// recursing into that type's writer.
	/// </summary>
	static void Write(global::Cmd.heroJobSkillInfo obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.heroJobSkillInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.heroJobSkillInfo), type);
		}
		int jobID = obj.jobID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(jobID, dest);
		System.Collections.Generic.List<global::Cmd.heroSkillBaseAttr> list = obj.heroSkillBaseList;
		if (list != null) {
			System.Collections.Generic.List<global::Cmd.heroSkillBaseAttr>.Enumerator enumerator = list.GetEnumerator();
			using (enumerator) {
				while (enumerator.MoveNext()) {
					global::Cmd.heroSkillBaseAttr value = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
					{
						Write(value, dest);
					}
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads jobID and the skill list. A stream holding only field 2 still produces an object,
	/// because the list case creates it before adding elements.
	/// </summary>
	static global::Cmd.heroJobSkillInfo Read(global::Cmd.heroJobSkillInfo obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.heroJobSkillInfo heroJobSkillInfo = new global::Cmd.heroJobSkillInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroJobSkillInfo, source);
					obj = heroJobSkillInfo;
				}
				obj.jobID = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.heroJobSkillInfo heroJobSkillInfo2 = new global::Cmd.heroJobSkillInfo();
					global::ProtoBuf.ProtoReader.NoteObject(heroJobSkillInfo2, source);
					obj = heroJobSkillInfo2;
				}
				System.Collections.Generic.List<global::Cmd.heroSkillBaseAttr> list = obj.heroSkillBaseList;
				if (list == null) {
					list = new System.Collections.Generic.List<global::Cmd.heroSkillBaseAttr>();
				}
				// Drains adjacent field-2 repeats; each one is a complete heroSkillBaseAttr
				// sub-message read into a new element.
				int fieldNumber = source.FieldNumber;
				do {
					System.Collections.Generic.List<global::Cmd.heroSkillBaseAttr> local = list;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					global::Cmd.heroSkillBaseAttr item = Read((global::Cmd.heroSkillBaseAttr)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					local.Add(item);
				} while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			if (obj == null) {
				global::Cmd.heroJobSkillInfo heroJobSkillInfo3 = new global::Cmd.heroJobSkillInfo();
				global::ProtoBuf.ProtoReader.NoteObject(heroJobSkillInfo3, source);
				obj = heroJobSkillInfo3;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.heroJobSkillInfo heroJobSkillInfo4 = new global::Cmd.heroJobSkillInfo();
			global::ProtoBuf.ProtoReader.NoteObject(heroJobSkillInfo4, source);
			obj = heroJobSkillInfo4;
		}
		return obj;
	}
	/// <summary>
	/// Writes skillId, skillLevel and the boolean isEnable as varint fields 1, 2 and 3. This is the
	/// innermost message under playerSkillInfo and nests nothing further.
	/// </summary>
	static void Write(global::Cmd.heroSkillBaseAttr obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.heroSkillBaseAttr)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.heroSkillBaseAttr), type);
		}
		int skillId = obj.skillId;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(skillId, dest);
		int skillLevel = obj.skillLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(skillLevel, dest);
		bool isEnable = obj.isEnable;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteBoolean(isEnable, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Same three-field loop. A field-3 value of 1 sets isEnable to true, and 0 sets it to false.
	/// </summary>
	static global::Cmd.heroSkillBaseAttr Read(global::Cmd.heroSkillBaseAttr obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.heroSkillBaseAttr heroSkillBaseAttr = new global::Cmd.heroSkillBaseAttr();
					global::ProtoBuf.ProtoReader.NoteObject(heroSkillBaseAttr, source);
					obj = heroSkillBaseAttr;
				}
				obj.skillId = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.heroSkillBaseAttr heroSkillBaseAttr2 = new global::Cmd.heroSkillBaseAttr();
					global::ProtoBuf.ProtoReader.NoteObject(heroSkillBaseAttr2, source);
					obj = heroSkillBaseAttr2;
				}
				obj.skillLevel = source.ReadInt32();
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.heroSkillBaseAttr heroSkillBaseAttr3 = new global::Cmd.heroSkillBaseAttr();
					global::ProtoBuf.ProtoReader.NoteObject(heroSkillBaseAttr3, source);
					obj = heroSkillBaseAttr3;
				}
				obj.isEnable = source.ReadBoolean();
				continue;
			}
			if (obj == null) {
				global::Cmd.heroSkillBaseAttr heroSkillBaseAttr4 = new global::Cmd.heroSkillBaseAttr();
				global::ProtoBuf.ProtoReader.NoteObject(heroSkillBaseAttr4, source);
				obj = heroSkillBaseAttr4;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.heroSkillBaseAttr heroSkillBaseAttr5 = new global::Cmd.heroSkillBaseAttr();
			global::ProtoBuf.ProtoReader.NoteObject(heroSkillBaseAttr5, source);
			obj = heroSkillBaseAttr5;
		}
		return obj;
	}
	/// <summary>
	/// Two varint fields, ItemID as 1 and ItemCount as 2. For ItemID 300 and ItemCount 1 the bytes
	/// are 08 AC 02 10 01, since 300 needs two varint bytes.
	/// </summary>
	static void Write(global::Cmd.ItemBase obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.ItemBase)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.ItemBase), type);
		}
		int itemID = obj.ItemID;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(itemID, dest);
		int itemCount = obj.ItemCount;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(itemCount, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads ItemID and ItemCount back. A missing field leaves the member at the value the object
	/// already had.
	/// </summary>
	static global::Cmd.ItemBase Read(global::Cmd.ItemBase obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.ItemBase itemBase = new global::Cmd.ItemBase();
					global::ProtoBuf.ProtoReader.NoteObject(itemBase, source);
					obj = itemBase;
				}
				obj.ItemID = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.ItemBase itemBase2 = new global::Cmd.ItemBase();
					global::ProtoBuf.ProtoReader.NoteObject(itemBase2, source);
					obj = itemBase2;
				}
				obj.ItemCount = source.ReadInt32();
				continue;
			}
			if (obj == null) {
				global::Cmd.ItemBase itemBase3 = new global::Cmd.ItemBase();
				global::ProtoBuf.ProtoReader.NoteObject(itemBase3, source);
				obj = itemBase3;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.ItemBase itemBase4 = new global::Cmd.ItemBase();
			global::ProtoBuf.ProtoReader.NoteObject(itemBase4, source);
			obj = itemBase4;
		}
		return obj;
	}
	/// <summary>
	/// Combines all three kinds of member: varint ints for fields 1, 2, 3 and 5, an optional string
	/// for field 4, and repeated HeroAttrInfo sub-messages for field 6.
	/// </summary>
	static void Write(global::Cmd.PlayAttrInfo obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.PlayAttrInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.PlayAttrInfo), type);
		}
		int vipLevel = obj.vipLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(vipLevel, dest);
		int buyCount = obj.buyCount;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(buyCount, dest);
		int mainShowAvatar = obj.mainShowAvatar;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(mainShowAvatar, dest);
		string buyStaminaTime = obj.buyStaminaTime;
		// A null string is left out entirely rather than written as an empty field. On reading,
		// buyStaminaTime then keeps the value the object already had.
		if (buyStaminaTime != null) {
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(buyStaminaTime, dest);
		}
		int staminaRecoveryTime = obj.staminaRecoveryTime;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(staminaRecoveryTime, dest);
		// Each hero entry is wrapped in its own field-6 sub-item, so a HeroAttrInfo's unknown
		// field 4 travels inside that entry.
		System.Collections.Generic.List<global::Cmd.HeroAttrInfo> list = obj.heroAttrList;
		if (list != null) {
			System.Collections.Generic.List<global::Cmd.HeroAttrInfo>.Enumerator enumerator = list.GetEnumerator();
			using (enumerator) {
				while (enumerator.MoveNext()) {
					global::Cmd.HeroAttrInfo value = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
					{
						Write(value, dest);
					}
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads the six fields of PlayAttrInfo. Field 4 is the only string member, and field 6 is the
	/// only one that recurses into another message type.
	/// </summary>
	static global::Cmd.PlayAttrInfo Read(global::Cmd.PlayAttrInfo obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.PlayAttrInfo playAttrInfo = new global::Cmd.PlayAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo, source);
					obj = playAttrInfo;
				}
				obj.vipLevel = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.PlayAttrInfo playAttrInfo2 = new global::Cmd.PlayAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo2, source);
					obj = playAttrInfo2;
				}
				obj.buyCount = source.ReadInt32();
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.PlayAttrInfo playAttrInfo3 = new global::Cmd.PlayAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo3, source);
					obj = playAttrInfo3;
				}
				obj.mainShowAvatar = source.ReadInt32();
				continue;
			case 4:
				if (obj == null) {
					global::Cmd.PlayAttrInfo playAttrInfo4 = new global::Cmd.PlayAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo4, source);
					obj = playAttrInfo4;
				}
				{
					global::Cmd.PlayAttrInfo playAttrInfo5 = obj;
					// The value is assigned only when ReadString gives a non-null result, so a
					// null result leaves the current value in place.
					string text = source.ReadString();
					if (text != null) {
						playAttrInfo5.buyStaminaTime = text;
					}
				}
				continue;
			case 5:
				if (obj == null) {
					global::Cmd.PlayAttrInfo playAttrInfo6 = new global::Cmd.PlayAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo6, source);
					obj = playAttrInfo6;
				}
				obj.staminaRecoveryTime = source.ReadInt32();
				continue;
			case 6:
				if (obj == null) {
					global::Cmd.PlayAttrInfo playAttrInfo7 = new global::Cmd.PlayAttrInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo7, source);
					obj = playAttrInfo7;
				}
				System.Collections.Generic.List<global::Cmd.HeroAttrInfo> list = obj.heroAttrList;
				if (list == null) {
					list = new System.Collections.Generic.List<global::Cmd.HeroAttrInfo>();
				}
				// Adjacent field-6 headers are consumed together; every pass builds a new
				// HeroAttrInfo from its own sub-item.
				int fieldNumber = source.FieldNumber;
				do {
					System.Collections.Generic.List<global::Cmd.HeroAttrInfo> local = list;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					global::Cmd.HeroAttrInfo item = Read((global::Cmd.HeroAttrInfo)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					local.Add(item);
				} while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			if (obj == null) {
				global::Cmd.PlayAttrInfo playAttrInfo8 = new global::Cmd.PlayAttrInfo();
				global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo8, source);
				obj = playAttrInfo8;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.PlayAttrInfo playAttrInfo9 = new global::Cmd.PlayAttrInfo();
			global::ProtoBuf.ProtoReader.NoteObject(playAttrInfo9, source);
			obj = playAttrInfo9;
		}
		return obj;
	}
	/// <summary>
	/// The message is only a list. Each heroJobSkillInfo becomes a field-1 sub-message, which in
	/// turn nests heroSkillBaseAttr sub-messages, giving two levels of length prefixes.
	/// </summary>
	static void Write(global::Cmd.playerSkillInfo obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.playerSkillInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.playerSkillInfo), type);
		}
		System.Collections.Generic.List<global::Cmd.heroJobSkillInfo> list = obj.playerSkillList;
		if (list != null) {
			System.Collections.Generic.List<global::Cmd.heroJobSkillInfo>.Enumerator enumerator = list.GetEnumerator();
			using (enumerator) {
				while (enumerator.MoveNext()) {
					global::Cmd.heroJobSkillInfo value = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
					{
						Write(value, dest);
					}
					global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads field 1 repeats into heroJobSkillInfo elements. Each element's own Read handles the
	/// skill sub-messages inside it.
	/// </summary>
	static global::Cmd.playerSkillInfo Read(global::Cmd.playerSkillInfo obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.playerSkillInfo playerSkillInfo = new global::Cmd.playerSkillInfo();
					global::ProtoBuf.ProtoReader.NoteObject(playerSkillInfo, source);
					obj = playerSkillInfo;
				}
				System.Collections.Generic.List<global::Cmd.heroJobSkillInfo> list = obj.playerSkillList;
				if (list == null) {
					list = new System.Collections.Generic.List<global::Cmd.heroJobSkillInfo>();
				}
				int fieldNumber = source.FieldNumber;
				do {
					System.Collections.Generic.List<global::Cmd.heroJobSkillInfo> local = list;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					global::Cmd.heroJobSkillInfo item = Read((global::Cmd.heroJobSkillInfo)null, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					local.Add(item);
				} while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			if (obj == null) {
				global::Cmd.playerSkillInfo playerSkillInfo2 = new global::Cmd.playerSkillInfo();
				global::ProtoBuf.ProtoReader.NoteObject(playerSkillInfo2, source);
				obj = playerSkillInfo2;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.playerSkillInfo playerSkillInfo3 = new global::Cmd.playerSkillInfo();
			global::ProtoBuf.ProtoReader.NoteObject(playerSkillInfo3, source);
			obj = playerSkillInfo3;
		}
		return obj;
	}
	/// <summary>
	/// Writes sectionId, then three int lists in unpacked form: every element gets its own varint
	/// header. getAwards [5, 9] becomes 10 05 10 09.
	/// </summary>
	static void Write(global::Cmd.SectionDat obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.SectionDat)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.SectionDat), type);
		}
		int sectionId = obj.sectionId;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(sectionId, dest);
		System.Collections.Generic.List<int> list = obj.getAwards;
		if (list != null) {
			System.Collections.Generic.List<int>.Enumerator enumerator = list.GetEnumerator();
			using (enumerator) {
				while (enumerator.MoveNext()) {
					int current = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
				}
			}
		}
		// The same local is reused for each list. The order getAwards, norLevels, hardLevels
		// matches field numbers 2, 3 and 4.
		list = obj.norLevels;
		if (list != null) {
			System.Collections.Generic.List<int>.Enumerator enumerator2 = list.GetEnumerator();
			using (enumerator2) {
				while (enumerator2.MoveNext()) {
					int current2 = enumerator2.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(current2, dest);
				}
			}
		}
		list = obj.hardLevels;
		if (list != null) {
			System.Collections.Generic.List<int>.Enumerator enumerator3 = list.GetEnumerator();
			using (enumerator3) {
				while (enumerator3.MoveNext()) {
					int current3 = enumerator3.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(current3, dest);
				}
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Each of the three int lists accepts both encodings a protobuf sender may use: one header per
	/// value, or a single packed length-delimited block.
	/// </summary>
	static global::Cmd.SectionDat Read(global::Cmd.SectionDat obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.SectionDat sectionDat = new global::Cmd.SectionDat();
					global::ProtoBuf.ProtoReader.NoteObject(sectionDat, source);
					obj = sectionDat;
				}
				obj.sectionId = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.SectionDat sectionDat2 = new global::Cmd.SectionDat();
					global::ProtoBuf.ProtoReader.NoteObject(sectionDat2, source);
					obj = sectionDat2;
				}
				System.Collections.Generic.List<int> list = obj.getAwards;
				if (list == null) {
					list = new System.Collections.Generic.List<int>();
				}
				// A wire type other than the length-delimited one means unpacked varints, read one
				// per header for as long as the same field number repeats.
				if (source.WireType != global::ProtoBuf.WireType.String) {
					int fieldNumber = source.FieldNumber;
					do {
						list.Add(source.ReadInt32());
					} while (source.TryReadFieldHeader(fieldNumber));
				} else {
					// Packed form: one header with wire type String, then varints until
					// HasSubValue reports that the sub-item's bytes are used up. Example: 12 02 05
					// 09 yields [5, 9], the same list as the unpacked 10 05 10 09.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
						list.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.SectionDat sectionDat3 = new global::Cmd.SectionDat();
					global::ProtoBuf.ProtoReader.NoteObject(sectionDat3, source);
					obj = sectionDat3;
				}
				System.Collections.Generic.List<int> list2 = obj.norLevels;
				if (list2 == null) {
					list2 = new System.Collections.Generic.List<int>();
				}
				// Same two-way handling for norLevels. Unpacked and packed runs of field 3 can
				// alternate in one message, and all of them append.
				if (source.WireType != global::ProtoBuf.WireType.String) {
					int fieldNumber2 = source.FieldNumber;
					do {
						list2.Add(source.ReadInt32());
					} while (source.TryReadFieldHeader(fieldNumber2));
				} else {
					global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
						list2.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
				}
				continue;
			case 4:
				if (obj == null) {
					global::Cmd.SectionDat sectionDat4 = new global::Cmd.SectionDat();
					global::ProtoBuf.ProtoReader.NoteObject(sectionDat4, source);
					obj = sectionDat4;
				}
				System.Collections.Generic.List<int> list3 = obj.hardLevels;
				if (list3 == null) {
					list3 = new System.Collections.Generic.List<int>();
				}
				// Same handling again for hardLevels under field 4.
				if (source.WireType != global::ProtoBuf.WireType.String) {
					int fieldNumber3 = source.FieldNumber;
					do {
						list3.Add(source.ReadInt32());
					} while (source.TryReadFieldHeader(fieldNumber3));
				} else {
					global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
						list3.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
				}
				continue;
			}
			if (obj == null) {
				global::Cmd.SectionDat sectionDat5 = new global::Cmd.SectionDat();
				global::ProtoBuf.ProtoReader.NoteObject(sectionDat5, source);
				obj = sectionDat5;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.SectionDat sectionDat6 = new global::Cmd.SectionDat();
			global::ProtoBuf.ProtoReader.NoteObject(sectionDat6, source);
			obj = sectionDat6;
		}
		return obj;
	}
	/// <summary>
	/// Writes VIPLevel, LastSigninDay and LastSigninPos as varint fields 1 to 3, each written even
	/// when zero.
	/// </summary>
	static void Write(global::Cmd.SigninDate obj, global::ProtoBuf.ProtoWriter dest) {
		global::System.Type type = obj.GetType();
		if (type != typeof(global::Cmd.SigninDate)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Cmd.SigninDate), type);
		}
		int vIPLevel = obj.VIPLevel;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(vIPLevel, dest);
		int lastSigninDay = obj.LastSigninDay;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(lastSigninDay, dest);
		int lastSigninPos = obj.LastSigninPos;
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
		global::ProtoBuf.ProtoWriter.WriteInt32(lastSigninPos, dest);
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
	}
	/// <summary>
	/// Reads the three SigninDate fields; anything else becomes extension data.
	/// </summary>
	static global::Cmd.SigninDate Read(global::Cmd.SigninDate obj, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
			case 1:
				if (obj == null) {
					global::Cmd.SigninDate signinDate = new global::Cmd.SigninDate();
					global::ProtoBuf.ProtoReader.NoteObject(signinDate, source);
					obj = signinDate;
				}
				obj.VIPLevel = source.ReadInt32();
				continue;
			case 2:
				if (obj == null) {
					global::Cmd.SigninDate signinDate2 = new global::Cmd.SigninDate();
					global::ProtoBuf.ProtoReader.NoteObject(signinDate2, source);
					obj = signinDate2;
				}
				obj.LastSigninDay = source.ReadInt32();
				continue;
			case 3:
				if (obj == null) {
					global::Cmd.SigninDate signinDate3 = new global::Cmd.SigninDate();
					global::ProtoBuf.ProtoReader.NoteObject(signinDate3, source);
					obj = signinDate3;
				}
				obj.LastSigninPos = source.ReadInt32();
				continue;
			}
			if (obj == null) {
				global::Cmd.SigninDate signinDate4 = new global::Cmd.SigninDate();
				global::ProtoBuf.ProtoReader.NoteObject(signinDate4, source);
				obj = signinDate4;
			}
			source.AppendExtensionData(obj);
		}
		if (obj == null) {
			global::Cmd.SigninDate signinDate5 = new global::Cmd.SigninDate();
			global::ProtoBuf.ProtoReader.NoteObject(signinDate5, source);
			obj = signinDate5;
		}
		return obj;
	}
	/// <summary>
	/// Finds the type's position in the table. IList.IndexOf returns -1 for any type that is not
	/// listed, subclasses included.
	/// </summary>
	protected override int GetKeyImpl(global::System.Type type) {
		return ((System.Collections.IList)knownTypes).IndexOf(type);
	}
	/// <summary>
	/// Dispatches on the key from GetKeyImpl. The casts rely on the key having come from the same
	/// table, and a key outside 0 to 11 writes nothing.
	/// </summary>
	protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest) {
		switch (key) {
		case 0:
			Write((global::Cmd.AllLevelDat)value, dest);
			break;
		case 1:
			Write((global::Cmd.EquipBase)value, dest);
			break;
		case 2:
			Write((global::Cmd.guideInfo)value, dest);
			break;
		case 3:
			Write((global::Cmd.guideItem)value, dest);
			break;
		case 4:
			Write((global::Cmd.HeroAttrInfo)value, dest);
			break;
		case 5:
			Write((global::Cmd.heroJobSkillInfo)value, dest);
			break;
		case 6:
			Write((global::Cmd.heroSkillBaseAttr)value, dest);
			break;
		case 7:
			Write((global::Cmd.ItemBase)value, dest);
			break;
		case 8:
			Write((global::Cmd.PlayAttrInfo)value, dest);
			break;
		case 9:
			Write((global::Cmd.playerSkillInfo)value, dest);
			break;
		case 10:
			Write((global::Cmd.SectionDat)value, dest);
			break;
		case 11:
			Write((global::Cmd.SigninDate)value, dest);
			break;
		}
	}
	/// <summary>
	/// value is either null, which makes the Read overload create a new object, or an existing
	/// instance to merge fields into. The return value is the object that was filled. A key outside
	/// 0 to 11 returns null.
	/// </summary>
	protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source) {
		switch (key) {
		case 0:
			return Read((global::Cmd.AllLevelDat)value, source);
		case 1:
			return Read((global::Cmd.EquipBase)value, source);
		case 2:
			return Read((global::Cmd.guideInfo)value, source);
		case 3:
			return Read((global::Cmd.guideItem)value, source);
		case 4:
			return Read((global::Cmd.HeroAttrInfo)value, source);
		case 5:
			return Read((global::Cmd.heroJobSkillInfo)value, source);
		case 6:
			return Read((global::Cmd.heroSkillBaseAttr)value, source);
		case 7:
			return Read((global::Cmd.ItemBase)value, source);
		case 8:
			return Read((global::Cmd.PlayAttrInfo)value, source);
		case 9:
			return Read((global::Cmd.playerSkillInfo)value, source);
		case 10:
			return Read((global::Cmd.SectionDat)value, source);
		case 11:
			return Read((global::Cmd.SigninDate)value, source);
		}
		return null;
	}
	/// <summary>
	/// The order of this array defines the keys: AllLevelDat is 0 and SigninDate is 11, matching
	/// the cases in Serialize and Deserialize.
	/// </summary>
	public CmdSerializer() {
		knownTypes = new global::System.Type[]
		{
			typeof(global::Cmd.AllLevelDat),
			typeof(global::Cmd.EquipBase),
			typeof(global::Cmd.guideInfo),
			typeof(global::Cmd.guideItem),
			typeof(global::Cmd.HeroAttrInfo),
			typeof(global::Cmd.heroJobSkillInfo),
			typeof(global::Cmd.heroSkillBaseAttr),
			typeof(global::Cmd.ItemBase),
			typeof(global::Cmd.PlayAttrInfo),
			typeof(global::Cmd.playerSkillInfo),
			typeof(global::Cmd.SectionDat),
			typeof(global::Cmd.SigninDate)
		};
	}
}
