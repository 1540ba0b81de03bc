/*
 * Holds a story's data: a StoryData asset gives the scene name, a centre position and rotation,
 * and an ordered list of dialogs, each with text, timings, speaker RoleID and animation lists run
 * before and after it. The three Copy methods build a deep copy with fresh lists and a copied
 * entry for each dialog and animation, so edits to the copy never reach the stored asset. Strings
 * are shared because they are immutable, and Vector3 values are copied as structs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoryData : ScriptableObject
{
    public int StoryID;
    public string SceneName;
    public Vector3 CenterPosition=Vector3.zero;
    public Vector3 CenterRotation=Vector3.zero;
    public List<StoryDialogAttr> Dialogs=new List<StoryDialogAttr>();

    public StoryData()
    { 
        
    }

    public StoryData Copy()
    {
        StoryData data = new StoryData();
        data.StoryID = StoryID;
        data.SceneName = SceneName;
        data.CenterPosition = CenterPosition;
        data.CenterRotation = CenterRotation;
        // Each dialog is copied through StoryDialogAttr.Copy, which in turn copies its BeforeAnims
        // and AfterAnims in their original order.
        for (int i = 0; i < Dialogs.Count; i++)
        {
            data.Dialogs.Add(Dialogs[i].Copy());
        }
        return data;
    }
}
[Serializable]
public class StoryDialogAttr
{
    public string Context;
    public float DelayTime;
    public float KeepTime;
    public float NextTime;
    public int RoleID;
    public bool IsDialog=true;
    public int HeadDirection=1;
    public List<StoryAnimAttr> BeforeAnims = new List<StoryAnimAttr>();
    public List<StoryAnimAttr> AfterAnims = new List<StoryAnimAttr>();

    public StoryDialogAttr()
    { 
        
    }

    public StoryDialogAttr Copy()
    {
        StoryDialogAttr dialogAttr = new StoryDialogAttr();
        dialogAttr.Context = Context;
        dialogAttr.IsDialog = IsDialog;
        dialogAttr.DelayTime = DelayTime;
        dialogAttr.KeepTime = KeepTime;
        dialogAttr.NextTime = NextTime;
        dialogAttr.RoleID = RoleID;
        dialogAttr.HeadDirection = HeadDirection;
        for (int i = 0; i < BeforeAnims.Count; i++)
        {
            dialogAttr.BeforeAnims.Add(BeforeAnims[i].Copy());
        }
        for (int i = 0; i < AfterAnims.Count; i++)
        {
            dialogAttr.AfterAnims.Add(AfterAnims[i].Copy());
        }
        return dialogAttr;
    }
}
[Serializable]
public class StoryAnimAttr
{
    public float DelayTime;
    public int AnimID;
    public string AnimName;
    public bool IsLoop;
    public string NextAnimName;

    public StoryAnimAttr()
    { 
        
    }

    public StoryAnimAttr Copy()
    {
        // Every field is a value type or a string, so this member-wise copy is already independent
        // of the source.
        return new StoryAnimAttr()
        {
            DelayTime = DelayTime,
            AnimID = AnimID,
            AnimName = AnimName,
            IsLoop = IsLoop,
            NextAnimName = NextAnimName,
        };
    }
}
