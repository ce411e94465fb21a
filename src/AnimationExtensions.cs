/*
 * Removes every clip from an Animation, collecting its states into a separate list first and then
 * removing each state's clip.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AnimationExtensions {

    public static void Clear( this Animation animation ) {
        List<AnimationState> removedClips = new List<AnimationState>();

        foreach ( AnimationState state in animation ) removedClips.Add( state );

        foreach ( AnimationState state in removedClips ) animation.RemoveClip( state.clip );
    }
}
