using UnityEngine;

public class VD_MiniGameCrawlaggarLogic : VD_MiniGameController
{
}
