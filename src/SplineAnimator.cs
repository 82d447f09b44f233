using UnityEngine;

[AddComponentMenu("SuperSplines/Animation/Regular Animator")]
public class SplineAnimator : MonoBehaviour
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
			// The looping modes pre-wrap before the mode wrap; Once and PingPong wrap only the sampled
			// time, so they stop or bounce. Only beforeStart is cast to int. With start 0, end 1 and
			// passedTime -2.5, adding 1 × 3 gives 0.5.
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
			// offSet is added after wrapping, so the sampled parameter can fall outside [start,
			// end].
			base.transform.position = this.spline.GetPositionOnSpline(time + this.offSet);
			base.transform.rotation = this.spline.GetOrientationOnSpline(time + this.offSet);
			// Advances after sampling, so the first frame shows the initial value.
			this.passedTime += this.speed * Time.smoothDeltaTime;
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
				// With start 0 and end 1, a value of 1.3 bounces back to 0.7.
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
