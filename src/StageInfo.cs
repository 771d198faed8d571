/*
 * Holds one obstacle placement read from an XML element's attributes and orders such records by
 * sortValue. LoadSetData fills every field from a named attribute key in Global.Obstacle.
 * SortByObstacle supplies the comparison, with a shared Default instance for sorting.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ObstacleSetData : IDisposable
{
	#region public variable
	public int level, xPos, yPos;
	public string name,type;
	public int patternId;
	public int sortValue;
	public string sideType;
	public int[] extraDataIntArray;
	public float[] extraDataFloatArray;
	#endregion

	/// <summary>
	/// 세팅 데이터 불러오기
	/// </summary>
	/// <param name="jObject">설정 데이터</param>
	public void LoadSetData( XML.Parser jObject )
	{
		// Level, positions and sort value fall back to -1 when the attribute is absent.
		level =	jObject.GetAttributeToInt32( Global.Obstacle.LEVEL, -1 );
		xPos = jObject.GetAttributeToInt32( Global.Obstacle.XPOS, -1 );
		yPos = jObject.GetAttributeToInt32( Global.Obstacle.YPOS, -1 );
		name = jObject.GetAttribute( Global.Obstacle.NAME );
		type = jObject.GetAttribute( Global.Obstacle.TYPE );
		// No default is passed here, so the parser's own fallback applies.
		patternId = jObject.GetAttributeToInt32( Global.Obstacle.PATTERNID );
		sortValue = jObject.GetAttributeToInt32(Global.Obstacle.SORT, -1);
		sideType = jObject.GetAttribute(Global.Obstacle.SIDETYPE);
		extraDataIntArray = jObject. GetAttributeToIntArray( Global.Obstacle.EXTRA_INT );
		extraDataFloatArray = jObject.GetAttributeToFloatArray(Global.Obstacle.EXTRA_FLOAT);

	}

	void IDisposable.Dispose ()
	{
	}
}

internal sealed class SortByObstacle : IComparer<ObstacleSetData>
{
	public static readonly SortByObstacle Default = new SortByObstacle();
	
	/// <summary>
	/// Ascending by sortValue; equal values return 0. A null argument throws when its sortValue is
	/// read.
	/// </summary>
	public int Compare(ObstacleSetData a, ObstacleSetData b)
	{
		if(a.sortValue>b.sortValue)return 1;
		else if (a.sortValue<b.sortValue)return -1;
		return 0;
	}
}
