/*
 * Places the thumb on a circle of radius: value 0 puts it at the top and 0.25 at the left.
 */
using UnityEngine;

public class CircleSliderThumb : MonoBehaviour {
    public float radius;

    public void OnSliderChange(float data)
    {
        float rad = data * 3.1415926f * 2;
        gameObject.transform.localPosition = new Vector3(-Mathf.Sin(rad) * radius, Mathf.Cos(rad) * radius, 0f);
    }
}
