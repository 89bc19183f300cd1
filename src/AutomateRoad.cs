using UnityEngine;

public class AutomateRoad : MonoBehaviour
{
    /// <summary>
    /// Camera whose target decides whether Update does anything.
    /// </summary>
    [SerializeField] private RVP.CameraControl m_CameraControl;      // 타겟을 판단하기 위한 카메라

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        // 카메라의 타겟이 없으면 아무 작업도 하지 않는다.
        if( null == m_CameraControl )
            return;

        if (null == m_CameraControl.target)
            return;
        
    }
}
