using UnityEngine;

/// <summary>
/// A spawn point inside a stage for one kind of pooled object. The spawned object is parented here
/// while the stage holds it.
/// </summary>
public class StageSpawnContainer : MonoBehaviour
{
    public Stage.ObjBaseTypes m_objType;
    private ObjBase m_spawnedObj;

    public void SetSpawnedObj(ObjBase a_obj)
    {
        m_spawnedObj = a_obj;
        a_obj.transform.parent = transform;
    }

    /// <summary>
    /// Returns the object to its pool, unless it has already been taken by another container.
    /// </summary>
    public void ReturnSpawnedObj()
    {
        if (m_spawnedObj && m_spawnedObj.transform.parent == transform)
        {
            m_spawnedObj.DisableObj();
        }

        m_spawnedObj = null;
    }
}
