/*
 * Keeps a row of ground pieces under the player without end. Update calls Loop as the player
 * passes the rearmost piece, and Loop moves that piece just ahead of the frontmost one. Element 0
 * starts as the rearmost and the last element as the frontmost, and both indices then advance as a
 * ring.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
    public static Ground Instance { get; set; }
    public Transform[] m_groundObjs;
    private int m_groundIndexStart;
    private int m_groundIndexEnd;

    void Awake()
    {
        if (Instance != null)
        { Destroy(this); return; }

        Instance = this;
        m_groundIndexEnd = m_groundObjs.Length - 1;
    }

    /// <summary>
    /// Loops once the player is a full piece length past the rearmost piece's centre.
    /// </summary>
    void Update()
    {
        Transform rearObj = m_groundObjs[m_groundIndexStart];
        if (Player.Instance && Player.Instance.transform.position.z > rearObj.position.z + rearObj.GetComponent<Renderer>().bounds.extents.z * 2)
        {
            Loop();
        }
    }

    public void Loop()
    {
        Transform nextObjToMoveUp = m_groundObjs[m_groundIndexStart];
        Transform currentObjToMoveDown = m_groundObjs[m_groundIndexEnd];

        // A piece's length is twice its renderer's z extent; with the front piece at z 40 and 20
        // long, the moved piece lands at 60.
        nextObjToMoveUp.transform.position = currentObjToMoveDown.transform.position +
                                             new Vector3(0f, 0f,
                                                         currentObjToMoveDown.GetComponent<Renderer>().bounds.extents.z * 2);

        m_groundIndexEnd = m_groundIndexStart;
        m_groundIndexStart++;
        if (m_groundIndexStart >= m_groundObjs.Length)
        {
            m_groundIndexStart = 0;
        }
    }
}
