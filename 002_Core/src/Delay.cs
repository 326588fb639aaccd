/*
 * Hides every child when enabled and shows them all again after delayTime seconds; disabling first
 * cancels the pending reveal.
 */
using UnityEngine;

/// <summary>
/// Delay轮换显示UI
/// </summary>
public class Delay : MonoBehaviour
{
    /// <summary>
    /// Seconds from enabling until the children are shown.
    /// </summary>
    public float delayTime = 1;
    void Start()
    {
	}
    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        //根据指定时间延迟函数DelayFunc倒计时结束之后执行
        Invoke("DelayFunc", delayTime);
    }

    void OnDisable()
    {
        if (IsInvoking("DelayFunc"))
        {
            CancelInvoke("DelayFunc");
        }
    }
    private void DelayFunc()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
