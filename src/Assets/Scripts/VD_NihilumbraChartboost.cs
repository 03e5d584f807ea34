using UnityEngine;

public class VD_NihilumbraChartboost : MonoBehaviour 
{	
	#region unity functions
    // Use this for initialization
    void Start()
	{
	}
    
    // Update is called once per frame
    void Update()
	{
    }
	#endregion
}
