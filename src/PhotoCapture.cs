/*
 * Takes a screenshot when the left button is clicked while the right button is held. It renders
 * the camera into a screen-sized RenderTexture, reads it into a texture and saves it as a PNG
 * under the persistent data path. A coroutine then reloads the file into the RawImage. isCapturing
 * blocks new captures until the coroutine finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class PhotoCapture : MonoBehaviour
{
    public Camera mainCamera;
    public RawImage photoDisplay;
    public float fadeOutDuration = 2f;

    private bool isCapturing;
    private bool isZooming;

    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            isZooming = true;
        }
        else if (Input.GetMouseButtonUp(1))
        {
            isZooming = false;
        }

        if (Input.GetMouseButtonDown(0) && !isCapturing && isZooming)
        {
            isCapturing = true;
            CapturePhoto();
        }
    }

    public void CapturePhoto()
    {
        RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
        mainCamera.targetTexture = renderTexture;
        mainCamera.Render();

        // ReadPixels copies from the active RenderTexture, so this must be set before the read.
        RenderTexture.active = renderTexture;
        Texture2D photo = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        photo.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        photo.Apply();

        byte[] bytes = photo.EncodeToPNG();
        // The same file name is used every time, so each capture replaces the previous file.
        string filePath = Path.Combine(Application.persistentDataPath, "screenshot.png");
        File.WriteAllBytes(filePath, bytes);

        // Clearing the target lets the camera draw to the screen again before the temporary
        // textures are freed.
        mainCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(renderTexture);
        Destroy(photo);
        Debug.Log("照片已保存：" + filePath);

        StartCoroutine(ShowPhotoAndEnable(filePath));
    }

    IEnumerator ShowPhotoAndEnable(string filePath)
    {
        yield return null;

        byte[] bytes = System.IO.File.ReadAllBytes(filePath);
        // The 2×2 size is only a placeholder; LoadImage resizes the texture to the PNG's
        // dimensions.
        Texture2D photo = new Texture2D(2, 2);
        photo.LoadImage(bytes);
        // This frees the previously shown texture before the new one replaces it.
        Destroy(photoDisplay.texture);
        photoDisplay.texture = photo;

        yield return new WaitForSeconds(fadeOutDuration);
        isCapturing = false;

        photoDisplay.gameObject.SetActive(true); // 啟用photoDisplay
    }
}
