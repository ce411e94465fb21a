using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class BaseExtensions {

    /// <summary>
    /// Returns true if the list contains the value
    /// </summary>
    public static bool Contains<T>( this IList<T> list, T value ) {
        // EqualityComparer<T>.Default handles null elements and value types; an empty list returns
        // false.
        for ( var i = 0; i < list.Count; i++ ) {
            if ( EqualityComparer<T>.Default.Equals( list[i], value ) ) {
                return true;
            }
        }
        return false;
    }
}
