/*
 * Pulses the attached Image's scale by sampling an animation curve over unscaled time, then
 * restores its original scale. A started flag lets only one pulse run at a time and is cleared
 * when it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ScableImage : MonoBehaviour
{
    [SerializeField] private AnimationCurve m_AnimCurve;
    [SerializeField, Range(0.25f, 5f)] private float m_ScaleSpeed = 0.25f;
    private Transform m_Tr;
    private float m_Step;
    private float m_Scale;
    private Image m_Image;
    private bool m_Started;

    private void Start()
    {
        m_Tr = GetComponent<Transform>();
        m_Image = GetComponent<Image>();
    }

    public void StartAnim(int duration)
    {
        if (!m_Started)
        {
            m_Started = true;
            StartCoroutine(OnDoItAnimation());
        }
    }

    private IEnumerator OnDoItAnimation()
    {
        float seconds = 0;
        // The run length is the time of the curve's last key.
        float duration = m_AnimCurve.keys[m_AnimCurve.length - 1].time;

        Vector3 baseScale = m_Image.transform.localScale;

        while (seconds <= duration)
        {
            // The step wraps at 1, so at speed 0.25 the curve's 0 to 1 range replays every 4
            // seconds until the run length passes.
            m_Step += m_ScaleSpeed * Time.unscaledDeltaTime;
            m_Scale = m_AnimCurve.Evaluate(m_Step);
            m_Image.transform.localScale = new Vector2(m_Scale, m_Scale);
            if (m_Step >= 1) m_Step = 0;
            seconds += Time.unscaledDeltaTime;
            yield return null;
        }

        m_Step = 0;
        m_Scale = 0;
        // The loop writes a Vector2, which sets z to 0, so this restores the full original vector.
        m_Image.transform.localScale = baseScale;
        m_Started = false;
    }
}
