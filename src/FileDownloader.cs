/*
 * Fetches a text file or a texture over WWW inside a Unity coroutine, gives up after ten seconds
 * of frame time, and can read or refresh a copy under Application.persistentDataPath. A request
 * can read the local copy first, goes to the server if nothing was found, and then either saves
 * the fresh result or falls back to the local copy. Each request ends in one callback call. Local
 * copies are keyed only by file name, so the server folder is not part of the cache key. Results
 * reach the caller only through the callback, since the coroutines yield nothing meaningful.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Downloads files and textures from a server with a time-out,
/// optionally reading from and saving to the local persistent data path
/// </summary>
public static class FileDownloader
{
    /// <summary>
    /// error is true on failure, and response then holds the error text or an error code.
    /// readedFromServer tells whether the last source tried was the network.
    /// </summary>
    public delegate void OnDownloadFileFinished( bool error, string fileName, string response, bool readedFromServer );
    public delegate void OnDownloadTextureFinished( bool error, string fileName, string response, Texture2D texture, bool readedFromServer );

    /// <summary>
    /// Compared against summed Time.deltaTime, so it counts scaled frame time in seconds rather
    /// than wall-clock time.
    /// </summary>
    private const float TIME_OUT = 10f;
    /// <summary>
    /// Sent as the response when no source produced anything, or when rootPath or fileName is
    /// empty.
    /// </summary>
    private const string ERROR_EMPTY_RESPONSE = "EMPTY_RESPONSE";
    private const string ERROR_EMPTY_REQUEST = "EMPTY_REQUEST";

    public static IEnumerator DownloadFile( string fullPath, OnDownloadFileFinished callback, bool readFromLocalBeforeServer = false, bool saveInLocalAfterDownloadFromServer = true, bool readFromLocalIfError = true )
    {
        string rootPath = PathUtils.GetUrlPath( fullPath );
        string fileName = PathUtils.GetFileName( fullPath );

        return DownloadFile( rootPath, fileName, callback, readFromLocalBeforeServer, saveInLocalAfterDownloadFromServer, readFromLocalIfError );
    }

    public static IEnumerator DownloadFile( string rootPath, string fileName, OnDownloadFileFinished callback, bool readFromLocalBeforeServer = false, bool saveInLocalAfterDownloadFromServer = true, bool readFromLocalIfError = true )
    {
        // With a null callback nothing runs and nothing is reported. An empty root or name reports
        // ERROR_EMPTY_REQUEST without touching the network or the disk.
        if ( string.IsNullOrEmpty( rootPath ) == false && string.IsNullOrEmpty( fileName ) == false && callback != null )
        {
            string response = string.Empty;
            bool error = false;
            bool readedFromServer = false;

            if ( readFromLocalBeforeServer )
            {
                response = ReadFileLocal( fileName );
                readedFromServer = false;
            }

            // An empty local read, or no local read at all, falls through to the server.
            if ( string.IsNullOrEmpty( response ) )
            {
                string path = PathUtils.CombineUrl( rootPath, fileName );
                // Putting the current file time in the query makes every URL distinct, so HTTP
                // caches cannot return an older copy.
                string url = string.Format( "{0}?NoCache={1}", path, DateTime.Now.ToFileTime() );

                WWW www = new WWW( url );

                float elapsedTime = 0f;
                // Polled once per frame. On time-out the loop exits with the request unfinished,
                // and the next check treats that as an error.
                while ( www.isDone == false )
                {
                    elapsedTime += Time.deltaTime;
                    if ( elapsedTime > TIME_OUT )
                        break;

                    yield return null;
                }

                if ( www.isDone == false || string.IsNullOrEmpty( www.error ) == false )
                {
                    Debug.LogWarning( string.Format( "[FileDownloader] {0}", www.error ) );
                    error = true;
                    response = www.error;
                }
                else
                {
                    error = false;
                    response = www.text;
                }

                www.Dispose();
                // Marks the server as the source even when the download failed. Only the fallback
                // local read below resets it.
                readedFromServer = true;
            }

            if ( error == false && string.IsNullOrEmpty( response ) == false )
            {
                if ( saveInLocalAfterDownloadFromServer )
                {
                    WriteFileLocal( fileName, response );
                }
            }
            else if ( readFromLocalIfError )
            {
                // A fallback read replaces the server error text and clears the error. If the
                // local file is also missing, the response is empty and is reported below.
                response = ReadFileLocal( fileName );
                readedFromServer = false;
                error = false;
            }

            if ( string.IsNullOrEmpty( response ) )
            {
                error = true;
                response = ERROR_EMPTY_RESPONSE;
            }

            callback( error, fileName, response, readedFromServer );
        }
        else if ( callback != null )
        {
            callback( true, fileName, ERROR_EMPTY_REQUEST, false );
        }
    }

    public static IEnumerator DownloadTexture( string fullPath, OnDownloadTextureFinished callback, bool readFromLocalBeforeServer = false, bool saveInLocalAfterDownloadFromServer = true, bool readFromLocalIfError = true )
    {
        string rootPath = PathUtils.GetUrlPath( fullPath );
        string fileName = PathUtils.GetFileName( fullPath );

        return DownloadTexture( rootPath, fileName, callback, readFromLocalBeforeServer, saveInLocalAfterDownloadFromServer, readFromLocalIfError );
    }

    public static IEnumerator DownloadTexture( string rootPath, string fileName, OnDownloadTextureFinished callback, bool readFromLocalBeforeServer = false, bool saveInLocalAfterDownloadFromServer = true, bool readFromLocalIfError = true )
    {
        if ( string.IsNullOrEmpty( rootPath ) == false && string.IsNullOrEmpty( fileName ) == false && callback != null )
        {
            Texture2D texture = null;
            string response = string.Empty;
            bool error = false;
            bool readedFromServer = false;

            if ( readFromLocalBeforeServer )
            {
                texture = ReadTextureLocal( fileName );
                readedFromServer = false;
            }

            // A texture found locally first skips the network entirely.
            if ( texture == null )
            {
                string path = PathUtils.CombineUrl( rootPath, fileName );
                string url = string.Format( "{0}?NoCache={1}", path, DateTime.Now.ToFileTime() );

                WWW www = new WWW( url );

                float elapsedTime = 0f;
                while ( www.isDone == false )
                {
                    elapsedTime += Time.deltaTime;
                    if ( elapsedTime > TIME_OUT )
                        break;

                    yield return null;
                }

                if ( www.isDone == false || string.IsNullOrEmpty( www.error ) == false )
                {
                    Debug.LogWarning( string.Format( "[FileDownloader] {0}", www.error ) );
                    error = true;
                    response = www.error;
                }
                else
                {
                    error = false;
                    response = www.text;
                    // The texture is built from the image bytes, while response still carries the
                    // body as text.
                    texture = GenerateTextureFromWWW( www );
                }

                www.Dispose();
                readedFromServer = true;
            }

            if ( error == false && texture != null )
            {
                if ( saveInLocalAfterDownloadFromServer )
                {
                    WriteTextureLocal( fileName, texture );
                }
            }
            else if ( readFromLocalIfError )
            {
                // error keeps its value here, so a texture recovered locally after a failed
                // download arrives with error still true.
                texture = ReadTextureLocal( fileName );
                readedFromServer = false;
            }

            // Whenever no source produced a texture, ERROR_EMPTY_RESPONSE replaces whatever
            // response held.
            if ( texture == null )
            {
                error = true;
                response = ERROR_EMPTY_RESPONSE;
            }

            callback( error, fileName, response, texture, readedFromServer );
        }
        else if ( callback != null )
        {
            callback( true, fileName, ERROR_EMPTY_REQUEST, null, false );
        }
    }

    /// <summary>
    /// Overwrites persistentDataPath/fileName. Subfolders inside fileName are created by
    /// IOUtils.WriteFile.
    /// </summary>
    public static void WriteFileLocal( string fileName, string response )
    {
        string filePath = IOUtils.CombinePath( Application.persistentDataPath, fileName );
        IOUtils.WriteFile( filePath, response );
    }

    /// <summary>
    /// A missing file yields an empty string plus a warning, which callers treat the same as having
    /// no local copy.
    /// </summary>
    public static string ReadFileLocal( string fileName )
    {
        string response = null;
        string filePath = IOUtils.CombinePath( Application.persistentDataPath, fileName );
        bool success = IOUtils.ReadTextFile( filePath, out response );

        if ( success == false )
        {
            Debug.LogWarning( "[FileDownloader] Can't read local file: " + fileName );
        }

        return response;
    }

    /// <summary>
    /// Always stored as PNG, whatever the server's format or the file extension.
    /// </summary>
    public static void WriteTextureLocal( string fileName, Texture2D texture )
    {
        string filePath = IOUtils.CombinePath( Application.persistentDataPath, fileName );
        IOUtilsTexture.SaveTexture( texture, filePath, TextureEncoding.PNG );
    }

    /// <summary>
    /// Null when the file is missing. A warning is logged whenever ReadTexture reports failure.
    /// </summary>
    public static Texture2D ReadTextureLocal( string fileName )
    {
        Texture2D texture = null;
        string filePath = IOUtils.CombinePath( Application.persistentDataPath, fileName );
        bool success = IOUtilsTexture.ReadTexture( filePath, out texture );

        if ( success == false )
        {
            Debug.LogWarning( "[FileDownloader] Can't read local file: " + fileName );
        }

        return texture;
    }

    private static Texture2D GenerateTextureFromWWW( WWW www )
    {
        // Each read of www.texture makes a new texture, so it is read once and destroyed here.
        Texture2D downloaded = www == null ? null : www.texture;
        if ( downloaded == null )
            return null;

        // The returned texture is a new ARGB32 one, sized from the download and without a mip
        // chain.
        Texture2D texture = new Texture2D( downloaded.width, downloaded.height, TextureFormat.ARGB32, false );
        UnityEngine.Object.Destroy( downloaded );
        texture.filterMode = FilterMode.Trilinear;
        texture.wrapMode = TextureWrapMode.Clamp;

        // Decodes the downloaded bytes into the new texture. Apply(false) then uploads the pixels
        // without recomputing mipmaps.
        www.LoadImageIntoTexture( texture );
        texture.Apply( false );

        return texture;
    }
}
