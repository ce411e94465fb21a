/*
 * String helpers that split a URL-style path into its folder and file name, join the two with '/',
 * and prepend a protocol scheme.
 */
using System.IO;
using UnityEngine;

public static class PathUtils
{
    /// <summary>
    /// Any protocol value other than these four leaves the path unchanged.
    /// </summary>
    public static string AddProtocolPrefix( ProtocolType protocol, string _path )
    {
        string path = _path;

        switch ( protocol )
        {
            case ProtocolType.FILE:
                path = "file://" + path;
                break;
            case ProtocolType.FTP:
                path = "ftp://" + path;
                break;
            case ProtocolType.HTTP:
                path = "http://" + path;
                break;
            case ProtocolType.HTTPS:
                path = "https://" + path;
                break;
        }

        return path;
    }

    public static string GetUrlPath( string fullPath )
    {
        if ( string.IsNullOrEmpty( fullPath ) )
            return null;

        // A path with no '/' has an empty path part.
        return fullPath.Substring( 0, System.Math.Max( 0, fullPath.LastIndexOf( "/" ) ) );
    }

    public static string GetFileName( string fullPath )
    {
        if ( string.IsNullOrEmpty( fullPath ) )
            return null;

        return Path.GetFileName( fullPath );
    }

    /// <summary>
    /// Always inserts one '/', so a path1 that already ends in '/' produces a doubled slash.
    /// </summary>
    public static string CombineUrl( string path1, string path2 )
    {
        return path1 + "/" + path2;
    }
}
