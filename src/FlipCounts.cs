/*
 * Static flip counters: Start zeroes both; each flipsssss call adds one and copies the total into
 * tempFlipCount.
 */
using UnityEngine;

public class FlipCounts : MonoBehaviour
{
	public static int flipCount;

	public static int tempFlipCount;

	private void Start ()
	{
		flipCount = tempFlipCount = 0;
	}

	public void flipsssss ()
	{
		FlipCounts.flipCount++;
		FlipCounts.tempFlipCount = FlipCounts.flipCount;
		print ("Total Flips" + FlipCounts.flipCount);
	}
}
