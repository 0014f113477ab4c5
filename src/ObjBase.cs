using UnityEngine;

/// <summary>
/// Base of every pooled runner object. An inactive object is free in its pool.
/// </summary>
public class ObjBase : MonoBehaviour
{
    public bool IsObjActive
    {
        get { return gameObject.activeSelf; }
    }

    public virtual void EnableObj()
    {
        gameObject.SetActive(true);
    }

    public virtual void DisableObj()
    {
        gameObject.SetActive(false);
    }

    public void SetPosition(Vector3 a_pos)
    {
        transform.position = a_pos;
    }

    /// <summary>
    /// A plain object is an obstacle: touching it kills the player.
    /// </summary>
    public virtual bool CanTouch()
    {
        return false;
    }
}
