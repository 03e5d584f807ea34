using UnityEngine;

public class VD_GraphicsComponent : MonoBehaviour
{
}
