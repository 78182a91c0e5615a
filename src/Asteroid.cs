using UnityEngine;

/// <summary>
/// Asteroid class.
/// </summary>
public class Asteroid : MonoBehaviour
{
	/// <summary>
	/// The tag the destination counts distinct asteroids by.
	/// </summary>
	public Vector3 myTag;
}
