/*
 * Keeps this object on a spline at a parameter found by a bounded search toward a target. Each
 * frame it places and orients the object at the current offset. It then shrinks an interval from
 * the spline's start and end, moving whichever bound lies farther from the target by diff. The
 * lower bound becomes next frame's offset.
 */
using UnityEngine;

[AddComponentMenu("SuperSplines/Animation/Closest Point Animator")]
public class SplineAnimatorClosestPoint : MonoBehaviour
{
	// Fields
	
	public Spline spline;
	public WrapMode wMode;
	public Transform target;
	public int iterations;
	public float diff;
	public float offset;

	// Methods

	private void Update()
	{
		if (this.spline != null && this.target != null)
		{
			this.offset = this.WrapValue(this.offset, this.spline.start, this.spline.end, this.wMode);
			base.transform.position = this.spline.GetPositionOnSpline(this.offset);
			base.transform.rotation = this.spline.GetOrientationOnSpline(this.offset);
			float lower = this.spline.start;
			float upper = this.spline.end;
			Vector3 position = this.target.position;
			Vector3 lowerPosition = this.target.position;
			Vector3 upperPosition = this.target.position;
			// The two bounds together move by iterations × diff; with start 0, end 1, diff 0.1 and
			// 5 iterations, their moves add up to 0.5.
			for (int i = 0; i < this.iterations; i++)
			{
				lowerPosition = this.spline.GetPositionOnSpline(lower);
				upperPosition = this.spline.GetPositionOnSpline(upper);
				if ((position - lowerPosition).magnitude < (position - upperPosition).magnitude)
				{
					upper -= this.diff;
				}
				else
				{
					lower += this.diff;
				}
			}
			this.offset = lower;
		}
	}

	private float WrapValue(float v, float start, float end, WrapMode wMode)
	{
		float result;
		switch (wMode)
		{
			case WrapMode.Once:
			{
				result = Mathf.Clamp(v, start, end);
				break;
			}
			case WrapMode.PingPong:
			{
				result = Mathf.PingPong(v - start, end - start) + start;
				break;
			}
			default:
			{
				result = Mathf.Repeat(v - start, end - start) + start;
				break;
			}
		}
		return result;
	}
}
