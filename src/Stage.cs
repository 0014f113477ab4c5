using UnityEngine;

/// <summary>
/// A pooled stretch of track. When enabled it fills its spawn containers from Game's pools; once the
/// player is m_length past it, it goes back to the pool with what it spawned.
/// </summary>
public class Stage : ObjBase
{
    public enum ObjBaseTypes
    {
        CHARACTER_1,
        STAR
    }

    // -1 means no wait before (in) or after (out) this stage.
    public float m_minWaitDistIn = -1f;
    public float m_minWaitDistOut = -1f;
    public float m_length = 100f;

    void Update()
    {
        if (Player.Instance && Player.Instance.transform.position.z > transform.position.z + m_length)
        {
            DisableObj();
        }
    }

    public override void EnableObj()
    {
        base.EnableObj();

        if (Game.Instance)
        {
            foreach (StageSpawnContainer container in GetComponentsInChildren<StageSpawnContainer>())
            {
                Game.Instance.SpawnObjFromPool(container);
            }
        }
    }

    public override void DisableObj()
    {
        foreach (StageSpawnContainer container in GetComponentsInChildren<StageSpawnContainer>())
        {
            container.ReturnSpawnedObj();
        }

        base.DisableObj();
    }

    public override bool CanTouch()
    {
        return true;
    }
}
