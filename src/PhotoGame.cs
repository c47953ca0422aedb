/*
 * While the right button is held, the camera field of view eases toward a tenth of its starting
 * value, and it eases back when the button is released. A left click while zoomed takes a photo.
 * The photo counts the targets whose on-screen position lies inside the screen and whose view ray
 * first hits something other than a listed obstacle. It then shows a score of whole seconds left
 * times that count, with a rating. The countdown stops after the first photo.
 */
using UnityEngine;
using TMPro;

public class PhotoGame : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject[] targets;
    public GameObject[] obstacles;
    public TMP_Text countdownText;
    public TMP_Text scoreText;
    public TMP_Text ratingText;

    private float originalFOV;
    private float countdownTimer = 60f;
    private bool isZooming;
    private bool isPhotoTaken;
    private int targetsInPhoto;

    void Start()
    {
        originalFOV = mainCamera.fieldOfView;
    }

    void Update()
    {
        // Zoom in/out the camera
        if (Input.GetMouseButtonDown(1))
        {
            isZooming = true;
        }
        else if (Input.GetMouseButtonUp(1))
        {
            isZooming = false;
        }

        if (isZooming)
        {
            Zoom();
        }
        else
        {
            ResetZoom();
        }

        // Take photo with left button click
        if (isZooming && Input.GetMouseButtonDown(0))
        {
            TakePhoto();
        }

        // Update countdown timer
        if (!isPhotoTaken)
        {
            countdownTimer -= Time.deltaTime;

            if (countdownTimer <= 0f)
            {
                // Timer expired, keep it at zero
                countdownTimer = 0f;
            }

            countdownText.text = "Time: " + Mathf.FloorToInt(countdownTimer).ToString();
        }
    }

    void Zoom()
    {
        // The blend factor is deltaTime × 5. At 60 frames per second that is about 0.083, so each
        // frame closes roughly 8% of the remaining gap; from 60 degrees the target is 6.
        mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, originalFOV / 10, Time.deltaTime * 5);
    }

    void ResetZoom()
    {
        mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, originalFOV, Time.deltaTime * 5);
    }

    void TakePhoto()
    {
        targetsInPhoto = 0;

        // Check if any target is in the photo
        foreach (GameObject target in targets)
        {
            Vector3 screenPos = mainCamera.WorldToScreenPoint(target.transform.position);

            // The position is in pixels, with the origin at the bottom left, so this accepts
            // points from 0 to the screen width and from 0 to the screen height.
            if (screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height && !IsTargetBlocked(target))
            {
                targetsInPhoto++;
            }
        }

        isPhotoTaken = true;
        // For example, 42.7 seconds left and 3 visible targets give 42 × 3 = 126.
        int score = Mathf.FloorToInt(countdownTimer) * targetsInPhoto;
        scoreText.text = "Score: " + score.ToString();

        // Calculate evaluation based on score
        string evaluation = "";

        // A score that falls outside every listed range leaves the rating as the prefix alone.
        if (score >= 0 && score <= 1000)
        {
            evaluation = "I will never be your model again.";
        }
        else if (score > 1000 && score <= 3000)
        {
            evaluation = "Your photography is average.";
        }
        else if (score > 3000 && score <= 5000)
        {
            evaluation = "You captured me so naturally.";
        }
        else if (score > 5000 && score <= 6000)
        {
            evaluation = "Your photography skills are so great.";
        }

        ratingText.text = "Evaluate: " + evaluation;
    }

    bool IsTargetBlocked(GameObject target)
    {
        RaycastHit hit;
        // The ray runs from the camera toward the target's pivot, and only its first hit counts.
        Ray ray = new Ray(mainCamera.transform.position, target.transform.position - mainCamera.transform.position);

        foreach (GameObject obstacle in obstacles)
        {
            // The ray gives the same first hit on every pass, so this only checks whether that hit
            // belongs to one of the obstacles. With no obstacles or no hit, the target counts as
            // visible.
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == obstacle)
            {
                return true;
            }
        }

        return false;
    }
}
