/*
 * Plays sound effects from the static events of Kick, GoalKeeper and GoalDetermine: a shot, the
 * goalkeeper catching the ball, and the end of a shot. Handlers are added in Start and removed in
 * OnDestroy, because otherwise a static event keeps calling a destroyed component.
 */
using UnityEngine;

public class SimpleSoundLogic : MonoBehaviour {

    void Start() {
        Kick.EventShoot += OnShoot;
        GoalKeeper.EventBallHitGK += OnBallHitGK;
        GoalDetermine.EventFinishShoot += OnGoal;
    }

    void OnDestroy() {
        // Removing a method group detaches the handler, because delegates compare equal by target
        // and method.
        Kick.EventShoot -= OnShoot;
        GoalKeeper.EventBallHitGK -= OnBallHitGK;
        GoalDetermine.EventFinishShoot -= OnGoal;
    }
        
    void OnShoot() {
        SoundManager.share.playSoundSFX (SOUND_NAME.Shoot);
    }

    void OnBallHitGK() {
        SoundManager.share.playSoundSFX (SOUND_NAME.GoalKeeper_Catch);
    }

    void OnGoal (bool isGoal,Area area) {
        if (isGoal) {
            // A goal in the None or Normal area plays the plain hit sound, and any other area
            // plays the extra one. Every goal then adds the crowd cheer, while a miss plays
            // Crowd_Out instead.
            if (area == Area.None || area == Area.Normal) {
                SoundManager.share.playSoundSFX (SOUND_NAME.Ball_Hit_Goal);
            } else {
                SoundManager.share.playSoundSFX (SOUND_NAME.Ball_Hit_Goal_Extra);
            }
            SoundManager.share.playSoundSFX (SOUND_NAME.Crowd_Goal);
        } else {
            SoundManager.share.playSoundSFX (SOUND_NAME.Crowd_Out);
        }
    }
        
}
