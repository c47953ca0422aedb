// Stand-in for the Unity engine: bodies that move at their velocity, and axis-aligned box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class WheelCollider : Component
{
}

public class Collider : Component
{
    public bool isTrigger;
}

// A box of the given size centred on its transform; it does not turn with it.
public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1f, 1f, 1f);

    internal bool Overlaps(BoxCollider other)
    {
        Vector3 gap = transform.position - other.transform.position;
        return Enumerable.Range(0, 3).All(i => Math.Abs(gap[i]) < (size[i] + other.size[i]) / 2f);
    }

    // The distance along the ray to where it enters the box, or infinity when it misses.
    internal float Hit(Ray ray)
    {
        float near = 0f;
        float far = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
            float low = (transform.position[i] - size[i] / 2f - ray.origin[i]) / ray.direction[i];
            float high = (transform.position[i] + size[i] / 2f - ray.origin[i]) / ray.direction[i];
            near = Math.Max(near, Math.Min(low, high));
            far = Math.Min(far, Math.Max(low, high));
        }
        return near <= far ? near : float.PositiveInfinity;
    }
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = new RaycastHit { collider = Engine.Active<BoxCollider>().Where(c => c.Hit(ray) < float.PositiveInfinity).MinBy(c => c.Hit(ray)) };
        return hitInfo.collider != null;
    }

    // Moves each body by its velocity, then tells each trigger of the colliders that begin to overlap it.
    internal static void Step()
    {
        Engine.Active<Rigidbody>().ForEach(body => body.transform.position += body.velocity * Time.fixedDeltaTime);
        List<BoxCollider> colliders = Engine.Active<BoxCollider>();
        foreach (BoxCollider trigger in colliders.Where(c => c.isTrigger))
        {
            foreach (BoxCollider other in colliders.Where(c => c != trigger && c.gameObject.activeSelf))
            {
                if (!trigger.Overlaps(other))
                {
                    touching.Remove((trigger, other));
                }
                else if (touching.Add((trigger, other)))
                {
                    trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, "OnTriggerEnter", other));
                }
            }
        }
    }
}
