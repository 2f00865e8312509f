using DG.Tweening;
using UnityEngine;

public class Zendeno_AutoScroll : MonoBehaviour
{
    public Transform m_startPoint;
    public Transform m_endPoint;
    public int duration=100;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = m_startPoint.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            OnButtonTap();
        }
    }

    public void OnButtonTap()
    {
        // Stop any running tween first so repeated taps restart from the start point instead of
        // stacking moves.
        transform.DOKill();
        transform.position = m_startPoint.position;
        transform.DOMove(m_endPoint.position, duration).SetEase(Ease.Linear);
    }

}
