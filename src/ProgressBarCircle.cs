/*
 * Spinner that turns its mask image one degree about z on every physics step, from Start until
 * Remove clears the flag. The coroutine ends at its next check after Remove; nothing is hidden or
 * destroyed, so the image stays at its last angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarCircle : MonoBehaviour
{
    #region -- Variables ---------------------------
    [SerializeField] private Image m_MaskImage = null;

    bool m_bExecute = false;
	#endregion

	#region - Functions - from Unity -----------------
	void Start()
    {
        m_bExecute = true;
        StartCoroutine(DoItRotateCircle());
    }
    #endregion

    public void Remove()
    {
        m_bExecute = false;
    }

    IEnumerator DoItRotateCircle()
    {
        while (m_bExecute == true)
        {
            m_MaskImage.rectTransform.Rotate( new Vector3(0, 0, 1) );
            yield return new WaitForFixedUpdate();
        }
    }
}
