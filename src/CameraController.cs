/*
 * Turns this object with the mouse: horizontal movement adds to an unbounded yaw and vertical
 * movement to a pitch that stays within plus or minus verticalRotationLimit degrees.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float rotationSpeed = 5f; // 相機旋轉速度
    public float verticalRotationLimit = 80f; // 垂直旋轉限制角度

    private float horizontalRotation;
    private float verticalRotation;

    void Update()
    {
        // 獲取滑鼠移動的輸入
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");

        // 計算相機旋轉角度
        horizontalRotation += mouseX * rotationSpeed;
        // Subtracting means moving the mouse up lowers the pitch angle, which tilts the view
        // upward.
        verticalRotation -= mouseY * rotationSpeed;

        // 限制垂直旋轉角度
        verticalRotation = Mathf.Clamp(verticalRotation, -verticalRotationLimit, verticalRotationLimit);

        // 應用相機旋轉
        transform.localRotation = Quaternion.Euler(verticalRotation, horizontalRotation, 0f);
    }
}
