// Stand-in for EasyTouch's ETCJoystick: while enabled, a horizontal drag turns the object it sits on.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
	float lastX;

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) lastX = Input.mousePosition.x;
		else if (Input.GetMouseButton(0))
		{
			transform.Rotate(0, (Input.mousePosition.x - lastX) * 0.5f, 0);
			lastX = Input.mousePosition.x;
		}
	}
}
