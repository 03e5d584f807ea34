/*
 * Button that slides the level-select background between centre, left and right through
 * menuBackgroundController when released. With keyboard navigation, it also clicks itself through
 * DoClick(2) when it is selected and the last direction move matches: Left for a ToCenter button,
 * Right for a ToRightLevel button. ApplyHudElementEffects replaces the base version instead of
 * calling it, so a release here makes no game-state change.
 */
using UnityEngine;

public class VD_HudChangeSelectLevelWorld : VD_HudMenuButton
{        
    private VD_GameWorldManager gameWorldManager;

    public VD_HudMenuBackgroundController menuBackgroundController;
    public BackgroundMoveDirection moveDirection;
    /// <summary>
    /// Passed straight through to the background controller's move calls.
    /// </summary>
    public bool force = false;

    public int levelNumber;

    public override void Initialize()
    {
        gameWorldManager = VD_GameWorldManager.Instance;

        base.Initialize();
    }

    public override void SetSelected(bool selected)
    {
        base.SetSelected(selected);

        if(selected)
        {

            // Selection reached by a keyboard move triggers a click when the move direction
            // matches this button's direction. A ToLeftLevel button has no keyboard rule here.
            if(this.hudManager.GetKeyboardPressed(true))
            {
                if(moveDirection == BackgroundMoveDirection.ToCenter && hudManager.GetLastDirectionMove() == THudDirections.Left)
                {
                    this.DoClick(2);
                }
                if(moveDirection == BackgroundMoveDirection.ToRightLevel && hudManager.GetLastDirectionMove() == THudDirections.Right)
                {
                    this.DoClick(2);
                }
            }
        }
    }

    override public void OnTryToMoveFocus()
    {
        base.OnTryToMoveFocus();

        // Same keyboard rule as in SetSelected, applied when focus tries to move while this button
        // is already selected.
        if(isSelected && this.hudManager.GetKeyboardPressed(true))
        {
            if(moveDirection == BackgroundMoveDirection.ToCenter && hudManager.GetLastDirectionMove() == THudDirections.Left)
            {
                this.DoClick(2);
            }
            if(moveDirection == BackgroundMoveDirection.ToRightLevel && hudManager.GetLastDirectionMove() == THudDirections.Right)
            {
                this.DoClick(2);
            }
        }
    }

    public override void ApplyHudElementEffects()
    {
        if(this.isElementPressUpAndFingerReleased())
        {           
            // ToCenter always moves, using the controller's return-to-centre time. Left and right
            // moves only start while the background's current direction is ToCenter, so a side
            // move can't begin from the other side.
            switch(moveDirection)
            {
                case BackgroundMoveDirection.ToCenter:
                    menuBackgroundController.MoveToCenter(force, TransitionInfo.Complete, menuBackgroundController.CalculateTransitionTimeToReturnToCenter());
                    break;
                case BackgroundMoveDirection.ToLeftLevel:
                    if(menuBackgroundController.GetBackgroundMoveDirection() == BackgroundMoveDirection.ToCenter) menuBackgroundController.MoveToLeft(force, menuBackgroundController.defaultTransitionTime);
                    break;
                case BackgroundMoveDirection.ToRightLevel:
                    if(menuBackgroundController.GetBackgroundMoveDirection() == BackgroundMoveDirection.ToCenter) menuBackgroundController.MoveToRight(force, menuBackgroundController.defaultTransitionTime);
                    break;
            }
        }
    }

    private bool AllLockedWorld()
    {
        if(!gameWorldManager.isDemo)
            return false;

        if(this.levelNumber > 500)
        {
            for(int i = 0; i < this.gameWorldManager.demoLevels.Length; ++i)
            {
                if(this.gameWorldManager.demoLevels[i] / 100 == 5)
                    return false;
            }
        }
        else if(this.levelNumber > 400)
        {
            for(int i = 0; i < this.gameWorldManager.demoLevels.Length; ++i)
            {
                if(this.gameWorldManager.demoLevels[i] / 100 == 4)
                    return false;
            }
        }
        else if(this.levelNumber > 300)
        {
            for(int i = 0; i < this.gameWorldManager.demoLevels.Length; ++i)
            {
                if(this.gameWorldManager.demoLevels[i] / 100 == 3)
                    return false;
            }
        }
        else if(this.levelNumber > 200)
        {
            for(int i = 0; i < this.gameWorldManager.demoLevels.Length; ++i)
            {
                if(this.gameWorldManager.demoLevels[i] / 100 == 2)
                    return false;
            }
        }
        else if(this.levelNumber > 100)
        {
            for(int i = 0; i < this.gameWorldManager.demoLevels.Length; ++i)
            {
                if(this.gameWorldManager.demoLevels[i] / 100 == 1)
                    return false;
            }
        }

        return true;
    }
}
