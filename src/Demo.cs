/*
 * Collects four mouse clicks as world-space points and passes them to the BezierLines component as
 * one red-to-blue curve, then starts collecting the next curve.
 */
using UnityEngine;

public class Demo : MonoBehaviour
{
    [SerializeField] private BezierLines lines;

    private int _curveCount = 0;

    private Vector3[] _curvePoints;

    private void Awake()
    {
        // Minus one means no point stored yet; Update increments before writing, so the first
        // click fills index 0.
        _curveCount = -1;
        _curvePoints = new Vector3[4];
        lines = GetComponent<BezierLines>();
    }

    public void RemoveCurves()
    {
        lines.RemoveCurves();
        _curveCount = -1;
    }

    // detect our input
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Puts every point on this object's depth plane.
            mousePosition.z = transform.position.z;

            _curveCount++;
            _curvePoints[_curveCount] = mousePosition;

            // The fourth click fills index 3, which completes the curve.
            if (_curveCount == 3)
            {
                _curveCount = -1;

                lines.AddCurve(_curvePoints, Color.red, Color.blue, .2f, 0.02f);
            }
        }
    }
}
