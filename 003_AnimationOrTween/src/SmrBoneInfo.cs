/*
 * Component holding serialized bone strings and a mount bone name for other code to read.
 */
using UnityEngine;

public class SmrBoneInfo : MonoBehaviour
{
    public string[] BoneInfo;
    public string MountBone;
}
