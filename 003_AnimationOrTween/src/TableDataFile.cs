/*
 * Unity asset base for table files, holding row IDs beside the subclasses' row lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableDataFile : ScriptableObject
{
    public List<int> IDs = new List<int>();

}
