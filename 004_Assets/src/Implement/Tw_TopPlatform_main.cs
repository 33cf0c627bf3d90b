/*
 * Moves the object up and down on its local Y axis between min and max at tweenSpeed units per
 * second. Update calls TweenUp or TweenDown according to tweenDir, and each of them flips tweenDir
 * once the bound is passed.
 */
using UnityEngine;

namespace Implement 
{
	public class Tw_TopPlatform_main : MonoBehaviour
	{
		public float tweenSpeed =0.03f;
		public float max = 0.42f;
		public float min = 0.35f;

		McTweenDir tweenDir;
		private Vector3 targetPosition;

		// Update is called once per frame
		private void Update () 
		{
			if (tweenDir == McTweenDir.Up)
			{
				TweenUp();
			}
			else
			{
				TweenDown();
			}
		}

		private void TweenUp()
		{
			if (transform.localPosition.y < this.max)
			{
				// For example, at y 0.419 with speed 0.03 and deltaTime 0.1, the new y is 0.422,
				// which is above max 0.42, so the direction turns to Down.
				float newPosition = this.transform.localPosition.y + Time.deltaTime * this.tweenSpeed;

				targetPosition = new Vector3(transform.localPosition.x, newPosition, transform.localPosition.z);
			}
			// Once y is at or above max, targetPosition keeps its last value, so the object holds
			// still until the direction flips.
			transform.localPosition = this.targetPosition;
			if (transform.localPosition.y > max)
			{
				this.tweenDir = McTweenDir.Down;
			}
		}

		private void TweenDown()
		{
			if (transform.localPosition.y >min)
			{
				float newPosition = transform.localPosition.y - Time.deltaTime * this.tweenSpeed;
				targetPosition = new Vector3(transform.localPosition.x, newPosition, transform.localPosition.z);
			}
			transform.localPosition = this.targetPosition;
			// The step can overshoot min by up to one frame's movement before the direction turns
			// back to Up.
			if (transform.localPosition.y <this.min)
			{
                this.tweenDir = McTweenDir.Up;
			}
		}
	}
}
