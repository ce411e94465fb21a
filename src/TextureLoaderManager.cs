using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One queued request. fileName is also the key that pairs the download result with its callback.
/// </summary>
public class TextureRequestInfo
{
    public string path;
    public string fileName;
    public string version;
    public Texture2DLoaderManager.OnDownloadTextureFinished callback;

    public TextureRequestInfo( string path, string fileName, string version, Texture2DLoaderManager.OnDownloadTextureFinished callback )
    {
        this.path = path;
        this.fileName = fileName;
        this.version = version;
        this.callback = callback;
    }
}

/// <summary>
/// Basic Manager for loading images from network
/// It checks if the version has changed and load the updated version
/// Then saves it to cache directory
/// Requests are added to a queue and executed sequencially waiting for each download to be finished before requesting the next one
/// This way we don't have to those multiple downloads at the same time.
/// </summary>
public class Texture2DLoaderManager : SingletonGameObject<Texture2DLoaderManager> 
{
    public delegate void OnDownloadTextureFinished( bool error, Texture2D texture );

    private Queue<TextureRequestInfo> pendingTexturesQueue = new Queue<TextureRequestInfo>();
    private Dictionary<string, TextureRequestInfo> currentRequestedTexturesDict = new Dictionary<string,TextureRequestInfo>();

    /// <summary>
    /// Starts at most one queued request per frame.
    /// </summary>
    protected void Update()
    {
        if ( pendingTexturesQueue.Count > 0 )
        {
            TextureRequestInfo requestInfo = pendingTexturesQueue.Dequeue();

            string fileName = requestInfo.fileName;
            // A request whose fileName is already in flight goes back in the queue, to start once
            // that one has finished.
            if ( string.IsNullOrEmpty( fileName ) == false && currentRequestedTexturesDict.ContainsKey( fileName ) == false )
            {
                currentRequestedTexturesDict.Add( fileName, requestInfo );

                LoadTexture( requestInfo.path, requestInfo.fileName, requestInfo.version );
            }
            else if ( string.IsNullOrEmpty( fileName ) == false )
            {
                pendingTexturesQueue.Enqueue( requestInfo );
            }
        }
    }

    /// <summary>
    /// Requests a texture using the url
    /// </summary>
    public void GetTexture( string fullPath, string version, OnDownloadTextureFinished callback )
    {
        if ( string.IsNullOrEmpty( fullPath ) || string.IsNullOrEmpty( version ) || callback == null )
        {
            Debug.LogWarning( "[" + GetType().Name + "] Wrong call to GetTexture" );
        }

        string rootPath = PathUtils.GetUrlPath( fullPath );
        string fileName = PathUtils.GetFileName( fullPath );

        if ( string.IsNullOrEmpty( rootPath ) || string.IsNullOrEmpty( fileName ) )
        {
            Debug.LogWarning( "[" + GetType().Name + "] Wrong rootPath or fileName" );
        }

        TextureRequestInfo requestInfo = new TextureRequestInfo( rootPath, fileName, version, callback );

        pendingTexturesQueue.Enqueue( requestInfo );
    }

    private void LoadTexture( string rootPath, string fileName, string version )
    {
        // The flag key is fileName + "_" + version, for example "logo.png_3". A new version string
        // misses the flag and forces a server download.
        bool exists = PersistenceManager.GetBool( fileName + "_" + version );

        if ( exists )
        {
            DownloadTextureFromLocal( rootPath, fileName );
        }
        else
        {
            DownloadTextureFromServer( rootPath, fileName );
            PersistenceManager.SaveBool( fileName + "_" + version, true );
        }
    }

    private void DownloadTextureFromServer( string rootPath, string fileName )
    {
        // No local fallback on error: the callback gets a null texture.
        StartCoroutine( FileDownloader.DownloadTexture( rootPath, fileName, DownloadTextureFinished, false, true, false ) );
    }

    private void DownloadTextureFromLocal( string rootPath, string fileName )
    {
        // Reads the local copy first; a missing local copy falls through to the server.
        StartCoroutine( FileDownloader.DownloadTexture( rootPath, fileName, DownloadTextureFinished, true, true, false ) );
    }

    /// <summary>
    /// Results are matched back by fileName alone, because FileDownloader hands back no request
    /// object.
    /// </summary>
    private void DownloadTextureFinished( bool error, string fileName, string response, Texture2D texture, bool readedFromServer )
    {
        TextureRequestInfo requestInfo = GetAndRemoveTextureRequestInfo( fileName );

        if ( requestInfo != null && requestInfo.callback != null )
        {
            requestInfo.callback( error, texture );
        }
        else
        {
            Debug.LogWarning( "[" + GetType().Name + "] Texture requested not found." );
        }
    }

    private TextureRequestInfo GetAndRemoveTextureRequestInfo( string fileName )
    {
        TextureRequestInfo requestInfo = null;
        if ( currentRequestedTexturesDict.TryGetValue( fileName, out requestInfo ) )
        {
            currentRequestedTexturesDict.Remove( fileName );
        }
        return requestInfo;
    }
}
