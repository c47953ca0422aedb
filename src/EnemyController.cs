/*
 * Moves the object in its local space at 5 units per second along the direction last given to
 * SetMoveDirection; it stays still until one is set.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Vector3 moveDirection;
    private float moveSpeed = 5f;
    public void SetMoveDirection(Vector3 direction)
    {
        // 設定物件的移動方向
        moveDirection = direction.normalized;
    }
    void Update()
    {
        // 根據設定的方向移動物件
        transform.Translate(moveDirection * moveSpeed * Time.deltaTime);
    }
}
