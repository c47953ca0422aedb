/*
 * Removes any collider tagged Enemy that enters this trigger, hiding it at once before
 * destruction.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            other.gameObject.SetActive(false); // 先讓敵人物件消失
            Destroy(other.gameObject); // 銷毀敵人物件
        }
    }
}
