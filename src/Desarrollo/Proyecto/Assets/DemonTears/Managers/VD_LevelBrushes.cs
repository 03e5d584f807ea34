using UnityEngine;

public class VD_LevelBrushes : MonoBehaviour
{
}
