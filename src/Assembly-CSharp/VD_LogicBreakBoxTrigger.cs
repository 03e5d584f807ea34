/*
 * Breaks boxes that enter the trigger. When a physics body whose parent holds a VD_LogicBox
 * enters, that box is sent KillIt with Dying.Normal. If boxesToBreak is empty any box breaks;
 * otherwise only the listed boxes do.
 */
using UnityEngine;

public class VD_LogicBreakBoxTrigger : VD_LogicTrigger {

    public VD_LogicBox[] boxesToBreak;

    protected override void PhysicsTriggerEnter(VD_Physics col) {
        base.PhysicsTriggerEnter(col);
    	if (col.transform.parent != null) {
    	    VD_LogicBox box = col.transform.parent.GetComponent<VD_LogicBox>();
    	    if (box != null) {
    	        if (boxesToBreak.Length == 0 || IsBoxToBreak(box)) {
                    box.SendMessageUpwards("KillIt", Dying.Normal, SendMessageOptions.DontRequireReceiver);
                }
    	    }
    	}
    }
    
    private bool IsBoxToBreak(VD_LogicBox box) {
        int i0 = 0;
	    bool result = false;
    	while(!result && i0 < boxesToBreak.Length) {
            result = boxesToBreak[i0].GetInstanceID() == box.GetInstanceID();
	        i0++;
    	}
    	return result;
	}
}
