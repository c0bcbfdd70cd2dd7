/*
 * Animates a coin. From Start it spins about the x axis every frame by RotateSpeed. GoUp sets the
 * stop flag, then moves the coin 10 units upward over half a second before destroying its
 * GameObject. The Bounce routine checks the stop flag on every frame and exits once GoUp has run.
 */
namespace FitIt3D 
{
	using System.Collections;
	using UnityEngine;

	public class CoinMovement : MonoBehaviour 
	{
		public float RotateSpeed { get; set; }
		private bool stop;

		protected virtual void Start()
		{
			StartCoroutine(Rotate());
		}

		public void GoUp()
		{
			stop = true;
			StartCoroutine(Up());
		}

		protected virtual IEnumerator Rotate()
		{
			while (true)
			{
				// RotateSpeed is in degrees per frame, because it is not multiplied by
				// Time.deltaTime.
				transform.Rotate(Vector3.left * RotateSpeed);
				yield return new WaitForEndOfFrame();
			}
		}

		protected virtual IEnumerator Bounce()
		{
			while (true)
			{
				var bounceTime = 1f; // seconds
				var startY = transform.position.y;
				var endY = startY + 0.5f;

				var t = 0f;
				// Each cycle rises 0.5 units in 0.5 s and falls back in 0.5 s. startY is re-read
				// from the current position at the start of every cycle.
				while (t < bounceTime / 2)
				{
					if (stop) yield break;

					t += Time.deltaTime;

					var fraction = t / (bounceTime / 2);
					var newY = Mathf.Lerp(startY, endY, fraction);

					var newPos = transform.position;
					newPos.y = newY;
					transform.position = newPos;

					yield return new WaitForEndOfFrame();
				}

				var r = 0f;
				while (r < bounceTime / 2)
				{
					if (stop) yield break;

					r += Time.deltaTime;

					var fraction = r / (bounceTime / 2);
					var newY = Mathf.Lerp(endY, startY, fraction);

					var newPos = transform.position;
					newPos.y = newY;
					transform.position = newPos;

					yield return new WaitForEndOfFrame();
				}
			}
		}

		protected virtual IEnumerator Up()
		{
			var time = 1f; // seconds
			var startY = transform.position.y;
			var endY = startY + 10;

			var t = 0f;
			while (t < time / 2)
			{
				t += Time.deltaTime;

				// The loop runs for time / 2 = 0.5 s. The fraction may pass 1 on the last frame,
				// but Mathf.Lerp clamps it, so the coin ends at startY + 10.
				var fraction = t / (time / 2);
				var newY = Mathf.Lerp(startY, endY, fraction);

				var newPos = transform.position;
				newPos.y = newY;
				transform.position = newPos;

				yield return new WaitForEndOfFrame();
			}
			// Destroying the GameObject also ends the Rotate coroutine, which stop does not
			// affect.
			Destroy(gameObject);
		}
	}
}
