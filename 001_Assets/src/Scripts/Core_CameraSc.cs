using UnityEngine;

// The main camera sits on a pivot; PivotSwitchSmooth blends there until endTime, then it follows the pivot.
public class Core_CameraSc : MonoBehaviour
{
    Transform Pivot;
    float EndTime;

    public void PivotSwitch(Transform pivot)
    {
        Pivot = pivot;
        EndTime = 0;
        Update();
    }

    public void PivotSwitchSmooth(Transform pivot, float endTime)
    {
        Pivot = pivot;
        EndTime = endTime;
    }

    void Update()
    {
        if (!Pivot) return;
        float left = EndTime - Time.time;
        float t = left > Time.deltaTime ? Time.deltaTime / left : 1;
        transform.position = transform.position + (Pivot.position - transform.position) * t;
        Vector3 a = transform.eulerAngles, b = Pivot.eulerAngles;
        transform.eulerAngles = new Vector3(Mathf.LerpAngle(a.x, b.x, t), Mathf.LerpAngle(a.y, b.y, t), Mathf.LerpAngle(a.z, b.z, t));
    }
}
