/*
 * Moves the attached transform up and down between its starting height and a floor set
 * moveMaxLimit below it. Awake records the start and the floor. MoveStart fixes a start and a
 * target moveHeight lower, and Move then places the transform between them using a caller-supplied
 * progress value on moveCurve. SlideMove shifts it directly, and ReturnZero and DieMove start
 * coroutines that ease it over time with returnCurve.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour
{
	public float moveHeight;
	public float moveMaxLimit;
	public float dieMoveTime;
	public AnimationCurve moveCurve;
	public AnimationCurve returnCurve;

	private Vector3 startPos;
	private Vector3 currentPos;
	private Vector3 destPos;
	private Transform thisTransform;

	private Vector3 tempPos;
	
	void Awake()
	{
		thisTransform = this.gameObject.transform;
		startPos = thisTransform.position;
		currentPos = startPos;
		// Floor position; x and z are fixed at 0 and -10, and MoveStart copies all three when it
		// clamps.
		destPos = new Vector3( 0, startPos.y-moveMaxLimit, -10.0f);
	}

	public void Init()
	{
		thisTransform.position = startPos;
		// Stops, by name, a Return coroutine that ReturnZero started, so it no longer pulls the
		// camera away from the start position.
		StopCoroutine("Return");
	}

	public void MoveStart()
	{
		currentPos = thisTransform.position;
		tempPos = currentPos;
		tempPos.y -= moveHeight;
		// Example: start y 0 and moveMaxLimit 5 give a floor of -5; from y -4 with moveHeight 2
		// the target -6 is replaced by destPos.
		if(tempPos.y < destPos.y)
		{
			tempPos = destPos;
		}
	}
	
	public void Move(float value, bool isOver)
	{
		thisTransform.position = Vector3.Lerp(currentPos, tempPos, moveCurve.Evaluate(value));
	}

	public bool SlideMove(float value)
	{
		tempPos = this.gameObject.transform.position;
		tempPos.y += value;

		tempPos.y = Mathf.Clamp( tempPos.y, destPos.y, startPos.y );

		thisTransform.position = tempPos;

		// True once the slide has brought the camera back to the start height, within 0.001.
		if( Mathf.Abs(tempPos.y - startPos.y ) <= 0.001f )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void ReturnZero()
	{
		Vector3 curPos;
		curPos = thisTransform.position;
		curPos.y = 0;
		StartCoroutine("Return", curPos);
	}

	public void DieMove()
	{
		StartCoroutine( "DieMoving" );
	}

	IEnumerator DieMoving()
	{
		float addTime = 0;
		Vector3 curPos;
		Vector3 movePos;
		curPos = thisTransform.position;
		movePos = curPos;
		// Sinks twice moveHeight over dieMoveTime seconds.
		movePos.y -= ( moveHeight * 2 );
		while( true )
		{
			addTime += Time.deltaTime;
			float curValue = addTime / dieMoveTime;
			Vector3 pos = Vector3.Lerp(curPos, movePos, returnCurve.Evaluate(curValue));
			thisTransform.position = pos;
			// The position for this frame is already set before the loop ends on the first frame
			// past 1.
			if( curValue > 1 )
			{
				break;
			}
			yield return null;
		}
	}

	IEnumerator Return(Vector3 returnPos)
	{
		float addTime = 0;
		Vector3 curPos;
		curPos = thisTransform.position;
		
		while( true )
		{
			addTime += Time.deltaTime;
			// Fixed two-second duration, independent of dieMoveTime.
			float curValue = addTime / 2;
			Vector3 pos = Vector3.Lerp(curPos,returnPos, returnCurve.Evaluate(curValue));
			thisTransform.position = pos;
			if( curValue > 1 )
			{
				break;
			}
			yield return null;
		}
	}
}
