/*
 * Slides a UI element's anchored position along one axis from ValueFrom toward ValueTo. OnEnable
 * restores the values captured on the first enable and may start onStart. onStart places the
 * element at ValueFrom, waits WaitOnStart seconds, then sets isAnimating so Update eases the
 * coordinate each frame. Tranform instead sets the values from a string and starts moving at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

 public class MoveTo : MonoBehaviour
{
    public enum MovementPositions{X_Position,Y_Position}
    public MovementPositions MoveAngle;
    /// <summary>
    /// Position being animated. It must be set by onStart or Tranform before isAnimating turns
    /// true, because Update eases it and writes it back.
    /// </summary>
    Vector2 v2;
    public float ValueFrom;
    public float ValueTo;
    public bool isAnimating = false;
    public bool AnimateOnStart = false;
    public bool AnimateOnEnable = true;
    public float WaitOnStart = 0;
    public float TransformSpeed = 3;
    private bool Started;
    RectTransform rt;

    MovementPositions MoveAngleDefault;
    float ValueFromDefault;
    float ValueToDefault;
    float TransformSpeedDefault;
    /// <summary>
    /// Undoes any values set by Tranform, so each enable starts from the first-captured settings.
    /// </summary>
    void ResetToDefault()
    {
        MoveAngle = MoveAngleDefault;
        ValueFrom = ValueFromDefault;
        ValueTo = ValueToDefault;
        TransformSpeed = TransformSpeedDefault;
    }
    /// <summary>
    /// Expects "from:to:speed:axis": for example, "0:200:5:x" puts the element at x=0 and animates
    /// x to 200 at speed 5. The first three parts are parsed as integers. With an axis other than x
    /// or y, MoveAngle and v2 keep their previous values.
    /// </summary>
    public void Tranform(string args)
    {
        if (!rt)
        {
            rt = GetComponent<RectTransform>();
        }
        string[] parts = args.Split(':');
        TransformSpeed = int.Parse(parts[2]);
        ValueFrom = int.Parse(parts[0]);
        ValueTo = int.Parse(parts[1]);
        if (rt)
        {
            if (parts[3] == "x")
            { 
                MoveAngle = MovementPositions.X_Position;
                v2 = new Vector2(ValueFrom, rt.anchoredPosition.y);
                rt.anchoredPosition = v2;
            }
            else if (parts[3] == "y")
            { 
                MoveAngle = MovementPositions.Y_Position;
                v2 = new Vector2(rt.anchoredPosition.x,ValueFrom);
                rt.anchoredPosition = v2;
            }
            isAnimating = true;
        }
    }
    void OnEnable()
	{
        if (!rt)
        {
            rt = GetComponent<RectTransform>();
        }
        isAnimating = false;
        // A zero default speed means nothing has been captured yet, so only the first enable
        // records the inspector values.
        if (TransformSpeedDefault == 0)
        {
            TransformSpeedDefault = TransformSpeed;
            ValueFromDefault = ValueFrom;
            ValueToDefault = ValueTo;
            MoveAngleDefault = MoveAngle;
        }
        ResetToDefault();
        // The first run animates only if AnimateOnStart is set. Later enables animate only if
        // AnimateOnEnable is set, because onStart marks Started.
        if (!Started)
        {
            if (AnimateOnStart)
            {
                StartCoroutine(onStart());
            }
        }
        else
        {
            if (AnimateOnEnable)
            {
                StartCoroutine(onStart());
            }
        }
       
    }
    IEnumerator onStart()
    {
        isAnimating = false;
        Started = true;
        if (rt)
        {
            if (MoveAngle == MovementPositions.X_Position)
            {
                v2 = new Vector2(ValueFrom, rt.anchoredPosition.y);
                rt.anchoredPosition = v2;

            }
            else
            {
                v2 = new Vector2(rt.anchoredPosition.x, ValueFrom);
                rt.anchoredPosition = v2;
            }
            yield return new WaitForSeconds(WaitOnStart);
            isAnimating = true;
        }
    }
    void Update()
    {
        if (isAnimating==true)
        {
            
            if (MoveAngle == MovementPositions.X_Position)
            {
               
                // Lerp with factor TransformSpeed*deltaTime closes a fraction of the gap each
                // frame: speed 3 at 60 fps moves 5% of it. Within one unit, it snaps to ValueTo
                // and stops.
                if(Vector2.Distance(v2,(new Vector2(ValueTo,rt.anchoredPosition.y)))>=1)
                {
                    v2.x = Mathf.Lerp(v2.x, ValueTo,  TransformSpeed * Time.deltaTime);
                }
                else if (Vector2.Distance(v2, (new Vector2(ValueTo, rt.anchoredPosition.y))) < 1)
                {
                    isAnimating = false;
                    v2.x = ValueTo;
                   
                }
            }else 
            {
                if (Vector2.Distance(v2, (new Vector2(rt.anchoredPosition.x,ValueTo))) >= 1)
                {
                    v2.y = Mathf.Lerp(v2.y, ValueTo, TransformSpeed * Time.deltaTime);
                }
                else if (Vector2.Distance(v2, (new Vector2(rt.anchoredPosition.x, ValueTo))) < 1)
                {
                    isAnimating = false;
                    v2.y = ValueTo;
                }
            }
            // Also written on the stopping frame, so the element lands exactly on ValueTo.
            rt.anchoredPosition=v2;
        }
      
    }
}
