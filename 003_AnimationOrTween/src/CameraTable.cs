/*
 * Describes one row of the camera sheet: an ID, a float depth-of-field value, and position,
 * rotation and scale split into separate x, y and z floats. A static locator struct and a
 * list-holding data-file class go with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CameraTable : TableBaseData
{
    public int cameraID;                                                 
    public float depthOfField;                                             
    /// <summary>
    /// Position, rotation and scale each take three consecutive fields instead of a Vector3.
    /// </summary>
    public float xCoordinates;                                         
    public float yCoordinates;                                             
    public float zCoordinates;                                         
    public float xRotation;                                             
    public float yRotation;                                         
    public float zRotation;
    public float xScale;
    public float yScale;
    public float zScale;
}

public struct CameraTableStruct
{
    public static string SheetName = "镜头表"; //数据表名称
    public static string KeyWords = "镜头ID";//导出key标识
	public static string DataTablePath = "/Table/镜头表.xls";//数据表路径 
}

public class CameraTableDataFile : TableDataFile {

    public List<CameraTable> CameraTableList = new List<CameraTable>();
}
