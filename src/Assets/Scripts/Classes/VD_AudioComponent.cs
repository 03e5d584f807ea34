/*
 * A clip named by string and its loop flag; VD_Text keeps these as voices.
 */
using UnityEngine;

public class VD_AudioComponent : MonoBehaviour
{
	public string clipName;
	public bool isLoop;
}
