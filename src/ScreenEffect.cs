/*
 * A left click while the right button is held plays a shutter sound and runs a two-part overlay
 * animation. FadeIn blends the RawImage from white to clear over fadeDuration, then starts
 * FadeOut, which blends it back to white. isFading is set at the start of FadeIn and cleared only
 * at the end of FadeOut, so clicks are ignored for about twice fadeDuration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ScreenEffect : MonoBehaviour
{
    public RawImage screenOverlay; // 覆盖屏幕的RawImage组件
    public float fadeDuration = 0.5f; // 渐变持续时间
    public AudioClip shutterSound; // 拍照的音效
    private AudioSource audioSource; // 用于播放音效的AudioSource
    private bool isFading;
    private bool isZooming;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        // 初始化AudioSource
        if (audioSource == null)
        {
            // A source is added when none exists, so PlayOneShot always has one to play through.
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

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

        // 检测鼠标左键点击事件
        if (Input.GetMouseButtonDown(0) && !isFading && isZooming)
        {
            PlayShutterSound(); // 播放拍照的音效
            StartCoroutine(FadeIn());
        }
    }

    void PlayShutterSound()
    {
        if (shutterSound != null)
        {
            audioSource.PlayOneShot(shutterSound); // 播放拍照的音效
        }
    }

    IEnumerator FadeIn()
    {
        isFading = true;
        Color startColor = Color.white;
        Color endColor = Color.clear;
        float elapsedTime = 0f;

        while (elapsedTime < fadeDuration)
        {
            // With the default 0.5 seconds and 0.25 seconds elapsed, t is 0.5, giving a
            // half-transparent overlay.
            float t = elapsedTime / fadeDuration;
            screenOverlay.color = Color.Lerp(startColor, endColor, t);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // The loop ends before t reaches 1, so the end color is set directly. If fadeDuration is
        // zero or less, the loop is skipped and the color jumps straight to this value.
        screenOverlay.color = endColor; // 确保alpha值为0
        StartCoroutine(FadeOut()); // 开始渐出效果
    }

    IEnumerator FadeOut()
    {
        Color startColor = Color.clear;
        Color endColor = Color.white;
        float elapsedTime = 0f;

        while (elapsedTime < fadeDuration)
        {
            float t = elapsedTime / fadeDuration;
            screenOverlay.color = Color.Lerp(startColor, endColor, t);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        screenOverlay.color = endColor; // 确保alpha值为1
        isFading = false;
    }
}
