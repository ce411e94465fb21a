/*
 * Thin wrappers over System.IO, plus PNG and JPG saving and loading for Texture2D. Writes first
 * create a missing parent folder, and if the folder is still absent they return false instead of
 * writing. Reads check that the file exists and return null, an empty string or false when it does
 * not. IOUtilsTexture builds on these: SaveTexture encodes pixels and calls the byte overload of
 * WriteFile, and ReadTexture reads bytes and decodes them.
 */
using System.IO;
using System.Text;
using UnityEngine;

#region IO Utils
public static class IOUtils
{
    public static bool ExistFile( string filename )
    {
        return File.Exists( filename );
    }

    public static bool ExistDirectory( string path )
    {
        return Directory.Exists( path );
    }

    public static string GetDirectoryName( string path )
    {
        return Path.GetDirectoryName( path );
    }

    public static string GetFileName( string path )
    {
        return Path.GetFileName( path );
    }

    public static void CreateDirectory( string path )
    {
        if ( string.IsNullOrEmpty( path ) == false && ExistDirectory( path ) == false )
        {
            Directory.CreateDirectory( path );
        }
    }

    /// <summary>
    /// A bare name such as "a.png" has an empty directory part. Nothing is created, the existence
    /// check fails, and false is returned without writing.
    /// </summary>
    public static bool WriteFile( string filename, byte[] data )
    {
        if ( string.IsNullOrEmpty( filename ) == false )
        {
            string directory = GetDirectoryName( filename );
            CreateDirectory( directory );

            if ( ExistDirectory( directory ) )
            {
                File.WriteAllBytes( filename, data );
                return true;
            }
        }
        return false;
    }

    public static bool WriteFile( string filename, string data )
    {
        if ( string.IsNullOrEmpty( filename ) == false )
        {
            string directory = Path.GetDirectoryName( filename );
            CreateDirectory( directory );

            if ( ExistDirectory( directory ) )
            {
                File.WriteAllText( filename, data );
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null, not an empty array, when the name is empty or the file is missing.
    /// </summary>
    public static byte[] ReadBinaryFile( string filename )
    {
        if ( string.IsNullOrEmpty( filename ) == false && ExistFile( filename ) )
        {
            byte[] data = File.ReadAllBytes( filename );
            return data;
        }
        return null;
    }

    public static bool ReadTextFile( string filename, out string data )
    {
        // Assigned first so that the out value is an empty string on every false return.
        data = string.Empty;

        if ( string.IsNullOrEmpty( filename ) == false && ExistFile( filename ) )
        {
            // Decoded as UTF-8, as WriteFile( string, string ) writes it.
            data = File.ReadAllText( filename, Encoding.UTF8 );
            return true;
        }
        return false;
    }

    public static string CombinePath( string path1, string path2 )
    {
        return Path.Combine( path1, path2 );
    }

    public static void DeleteFile( string filename )
    {
        if ( ExistFile( filename ) )
        {
            File.Delete( filename );
        }
    }
}
#endregion

#region Texture IO Utils
public static class IOUtilsTexture
{
    /// <summary>
    /// Any encoding other than PNG or JPG logs a warning and falls back to PNG. The result is
    /// WriteFile's bool.
    /// </summary>
    public static bool SaveTexture( Texture2D texture, string texturePath, TextureEncoding encoding = TextureEncoding.PNG )
    {
        byte[] pixelsArray = null;

        if ( encoding == TextureEncoding.PNG )
        {
            pixelsArray = texture.EncodeToPNG();
        }
        else if ( encoding == TextureEncoding.JPG )
        {
            pixelsArray = texture.EncodeToJPG();
        }
        else
        {
            Debug.LogWarning( "fn:TextureManager.SaveTexture Invalid encoding " + encoding + " - using PNG" );
            pixelsArray = texture.EncodeToPNG();
        }

        return IOUtils.WriteFile( texturePath, pixelsArray );
    }
    public static bool ReadTexture( string texturePath, out Texture2D texture )
    {
        byte[] pixelsArray = IOUtils.ReadBinaryFile( texturePath );

        if (pixelsArray == null)
        {
            texture = null;    
            return false;
        }

        // 2x2 is only a starting size, because LoadImage resizes the texture to the decoded image.
        texture = new Texture2D( 2, 2, TextureFormat.ARGB32, false );
        texture.filterMode = FilterMode.Trilinear;
        texture.wrapMode = TextureWrapMode.Clamp;
        
        // The texture stays assigned even when LoadImage returns false, so a false result can come
        // with a non-null texture.
        return texture.LoadImage( pixelsArray );
    }
}
#endregion
