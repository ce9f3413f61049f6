// Stand-in for the First Person AIO controller asset: only the switches the scripts set. The
// player is moved by the host. Not the real asset.
using UnityEngine;

public class FirstPersonAIO : MonoBehaviour
{
	public bool playerCanMove = true;
	public bool enableCameraMovement = true;
	public bool useHeadbob = true;
}
