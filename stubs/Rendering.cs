// Stand-in for the Unity engine: a camera that projects but draws nothing, textures kept
// as RGB bytes and coded as PNG through the Stb packages, and a sound source that prints its clip.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine;

public class Camera : Component
{
    public float fieldOfView = 60f;
    public RenderTexture targetTexture;

    // The renderer is not rebuilt: the target stays black.
    public void Render()
    {
    }

    // Pixels from the bottom left, with z the depth in front of the camera.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 local = Quaternion.Inverse(transform.localRotation) * (position - transform.position);
        float halfHeight = local.z * MathF.Tan(fieldOfView * MathF.PI / 360f);
        float halfWidth = halfHeight * Screen.width / Screen.height;
        return new Vector3((local.x / halfWidth + 1f) * Screen.width / 2f, (local.y / halfHeight + 1f) * Screen.height / 2f, local.z);
    }
}

public enum TextureFormat
{
    RGB24
}

public class Texture : Object
{
    public int width, height;
    internal byte[] data;

    internal Texture(int width, int height) => (this.width, this.height, data) = (width, height, new byte[width * height * 3]);
}

public class RenderTexture : Texture
{
    public static RenderTexture active;

    public RenderTexture(int width, int height, int depth) : base(width, height)
    {
    }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGB24, bool mipChain = false) : base(width, height)
    {
    }

    public void ReadPixels(Rect source, int destX, int destY)
    {
        Texture from = RenderTexture.active;
        for (int row = 0; row < (int)source.height; row++)
        {
            Array.Copy(from.data, (((int)source.y + row) * from.width + (int)source.x) * 3, data, ((destY + row) * width + destX) * 3, (int)source.width * 3);
        }
    }

    public void Apply()
    {
    }

    public byte[] EncodeToPNG()
    {
        MemoryStream stream = new MemoryStream();
        new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream);
        return stream.ToArray();
    }

    public bool LoadImage(byte[] bytes)
    {
        ImageResult image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlue);
        (width, height, data) = (image.Width, image.Height, image.Data);
        return true;
    }
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    // The sound device is not rebuilt: the clip's name is printed.
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
}
