using UnityEngine;

public partial class ConveyorRunner : MonoBehaviour {

    public Spline spline;
    public WrapMode wrapMode;
    public float speed = 2;
    /// <summary>
    /// This is how far the runner trails the wrapped position, in the same node units.
    /// </summary>
    public float offSet = 0;
    public float passedTime = 0;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        //the wrap lenght is the amount of passed units
        //since the algoritm started
        float wrapLenght = spline.nodes.Count / 1.0f
           * passedTime * speed;
        // With 4 nodes, speed 2 and 1.5 seconds passed, the length is 12; Loop wraps it to 0 and
        // Once clamps it to 4.
        wrapLenght = WrapValue(wrapLenght, 0,
            spline.nodes.Count * 1f, wrapMode);
        // offSet is subtracted after wrapping, so the sampled value can fall below 0.
        transform.position = spline.GetPositionOnSpline(
            wrapLenght - offSet);

        // passedTime grows after sampling, so the first frame samples at 0.
        passedTime += Time.deltaTime;
    }

    /// <summary>
    /// Wraps a value between a min and max value for different wrapping modes
    /// </summary>
    /// <param name="v">Value to wrap</param>
    /// <param name="start">Minimum value of the wrap</param>
    /// <param name="end">Maximum value of the wrap</param>
    /// <param name="wMode">How to wrap the value around the start and end points</param>
    /// <returns>Returns a wrapped value</returns>
    float WrapValue(float v, float start, float end, WrapMode wMode)
    {
        float retVal = 0;
        switch (wMode)
        {
            case (WrapMode.Continue):
                {
                    retVal = WrapAround(v, start, end);
                    break;
                }
            case (WrapMode.Loop):
                {
                    // Loop and PingPong use end + start as the length, which equals end only while
                    // start is 0, as Update passes.
                    retVal = Mathf.Repeat(v, end+start);
                    break;
                }
            case (WrapMode.Once):
                {
                    retVal = Mathf.Clamp(v, start, end);
                    break;
                }
            case (WrapMode.PingPong):
                {
                    retVal = Mathf.PingPong(v, end+start);
                    break;
                }
            default:
                // Any other mode pins the runner to position 0.
                retVal = 0;
                break;
        }
        return retVal;
    }
}
