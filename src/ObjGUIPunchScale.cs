using UnityEngine;

/// <summary>
/// Punches the scale of a GUI element: it grows by m_punchScale and settles back over m_punchTime.
/// </summary>
public class ObjGUIPunchScale : MonoBehaviour
{
    public float m_punchScale = 0.5f;
    public float m_punchTime = 0.5f;
    private Vector3 m_startScale;
    private float m_timeLeft;

    void Awake()
    {
        m_startScale = transform.localScale;
    }

    void Update()
    {
        if (m_timeLeft > 0f)
        {
            m_timeLeft -= Time.deltaTime;
            transform.localScale = m_startScale * (1f + m_punchScale * Mathf.Max(m_timeLeft, 0f) / m_punchTime);
        }
    }

    public void EnablePunch()
    {
        m_timeLeft = m_punchTime;
    }
}
