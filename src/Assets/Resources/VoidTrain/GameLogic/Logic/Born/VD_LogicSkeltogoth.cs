using UnityEngine;

public class VD_LogicSkeltogoth : VD_Logic
{
}
