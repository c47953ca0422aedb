/*
 * Each physics step overwrites the Rigidbody velocity to move forward at a constant speed, and
 * spins every wheel model about its local X axis.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour
{
    public float speed = 10f; // 小汽車前進速度
    public WheelCollider[] wheelColliders; // 輪胎碰撞器陣列
    public Transform[] wheelModels; // 輪胎模型陣列
    private Rigidbody rb; // Rigidbody組件

    void Start()
    {
        // 獲取Rigidbody組件
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // 設置小汽車的Rigidbody速度
        rb.velocity = transform.forward * speed;

        // 旋轉輪胎模型以模擬轉輪效果
        foreach (Transform wheel in wheelModels)
        {
            // With speed 10 and the default 0.02 second step, each model turns 10 × 0.02 × 10 = 2
            // degrees per step.
            wheel.Rotate(Vector3.right * speed * Time.fixedDeltaTime * 10f);
        }
    }
}
