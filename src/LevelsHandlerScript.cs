using UnityEngine;

/// <summary>
/// Keeps the diving point and places the player at its pose. The statics survive scene loads, so
/// Start begins the level again at point 0.
/// </summary>
public class LevelsHandlerScript : MonoBehaviour
{
	/// <summary>
	/// The diving point now, 0 to 8; 9 once the last is done.
	/// </summary>
	public static int point;

	public static Transform lastCheckPointPosition;

	/// <summary>
	/// The pose the player stands at for each point.
	/// </summary>
	public Transform[] PointPositions;

	private void Start ()
	{
		point = 0;
		EnableNextPoint ();
	}

	/// <summary>
	/// Records the pose of the point now and puts the player there. Past the last point there is no
	/// pose and nothing is placed.
	/// </summary>
	public void EnableNextPoint ()
	{
		if (point < PointPositions.Length) {
			lastCheckPointPosition = PointPositions [point];
			Transform player = characterManagerScript.SelectedCharcter.transform.parent;
			player.position = lastCheckPointPosition.position;
			player.rotation = lastCheckPointPosition.rotation;
		}
	}
}
