/*
 * Coroutine helpers that wait on an Animator state. Each polls once per frame until the layer's
 * current state has the given name, then waits for that state's length scaled by a multiplier.
 * Play also starts the state first and, afterwards, calls an optional callback.
 */
using UnityEngine;
using System.Collections;

public static class AnimatorExtensions {

    public static IEnumerator WhilePlaying( this Animator anim, string stateName, int layer = 0, float multiplier = 1f ) {
        AnimatorStateInfo animInfo = anim.GetCurrentAnimatorStateInfo( layer );

        while ( animInfo.IsName( stateName ) == false ) {
            yield return new WaitForEndOfFrame();
            animInfo = anim.GetCurrentAnimatorStateInfo( layer );
        }

        // With a 2-second state and a multiplier of 0.5, this waits 1 second.
        yield return new WaitForSeconds( animInfo.length * multiplier );
    }

    public static IEnumerator Play( this Animator anim, string animName, System.Action callback, int layer = 0, float normalizedTime = 0f, float multiplier = 1f ) {
        anim.Play( animName, layer, normalizedTime );

        AnimatorStateInfo animInfo = anim.GetCurrentAnimatorStateInfo( layer );

        while ( animInfo.IsName( animName ) == false ) {
            yield return new WaitForEndOfFrame();
            animInfo = anim.GetCurrentAnimatorStateInfo( layer );
        }

        yield return new WaitForSeconds( animInfo.length * multiplier );

        if ( callback != null )
            callback();
    }
}
