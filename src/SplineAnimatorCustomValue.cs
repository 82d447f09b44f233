/*
 * Drives a material's _Amplitude float from a spline's custom value, sampled at a time that
 * advances by speed × smoothDeltaTime and is wrapped into the spline's range as wrapMode dictates.
 */
using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(MeshRenderer))]
public class SplineAnimatorCustomValue : MonoBehaviour
{
	// Fields
	
	public Spline spline;
	public WrapMode wrapMode;
	public float speed;
	public float offSet;
	public float passedTime;

	// Methods

	private void Update()
	{
		if (this.spline != null)
		{
			// Same pre-wrap, in the looping modes only, as the regular animator. With start 0, end 1
			// and passedTime -2.5, the result is 0.5.
			bool loops = this.wrapMode != WrapMode.Once && this.wrapMode != WrapMode.PingPong;
			if (loops && this.passedTime > this.spline.end)
			{
				this.passedTime %= this.spline.end;
			}
			else if (loops && this.passedTime < this.spline.start)
			{
				float beforeStart = this.spline.start - this.passedTime;
				this.passedTime += this.spline.end * ((int)beforeStart / this.spline.end + 1);
			}
			float time = this.WrapValue(this.passedTime, this.spline.start, this.spline.end, this.wrapMode);
			// Only x is used, mapped linearly: x 0 gives 0.8 and x 1 gives 3.2.
			float value = this.spline.GetCustomValueOnSpline(time + this.offSet).x * 2.4f + 0.8f;
			base.GetComponent<MeshRenderer>().material.SetFloat("_Amplitude", value);
			this.passedTime += this.speed * Time.smoothDeltaTime;
		}
	}

	/// <summary>
	/// Once clamps, PingPong bounces and every other mode repeats; with start 0, end 2 and v 2.5
	/// they give 2, 1.5 and 0.5.
	/// </summary>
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
